/*
 * Checks SecureStorage against an in-memory file system and a real SignalDispatcher, with PIN
 * prompts answered by a listener instead of a screen. StoreWithOneDomain writes a store under one
 * PIN and keeps only the files. Each test then opens a fresh storage over the same bytes, so it
 * sees only what survives the round trip. The prompt listener records each prompt's message and
 * hands out queued PINs in order, which lets the tests check how often the PIN is asked and which
 * attempt message is shown.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Mobile.Signaling;
using Mobile.Signaling.Interfaces;
using WelroNia.Core;
using WelroNia.Core.Models;
using WelroNia.Core.Security;
using WelroNia.Core.Signals;
using WelroNia.WebDAV.Models;
using Xunit;

namespace WelroNia.Tests
{
    public class SecureStorageTests
    {
        /// <summary>
        /// Runs UI work at once on the calling thread, so listener stages routed through the UI
        /// manager need no UI loop.
        /// </summary>
        class InlineUi : IUIManager
        {
            public void Sync(Action action) { action(); }
            public TResult Sync<TResult>(Func<TResult> action) { return action(); }
        }

        class Keys : ILocalizationResourceProvider, IInitializationVectorProvider
        {
            public string GetString(string key) { return key; }
            /// <summary>
            /// GetString returns the key itself, so the tests compare prompt messages against
            /// resource keys such as IncorrectPinAttemptsLeft2. The vector is a fixed string, the
            /// same for every storage these tests open.
            /// </summary>
            public string GetInitializationVector() { return "device-1"; }
        }

        /// <summary>Files kept in memory; only what SecureStorage calls is there.</summary>
        class MemoryFiles : IFileSystem
        {
            /// <summary>
            /// Keyed by the relative path SecureStorage passes in; tests read it directly to
            /// inspect the raw stored bytes.
            /// </summary>
            public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();

            class Saving : MemoryStream
            {
                readonly Action<byte[]> _save;
                public Saving(Action<byte[]> save) { _save = save; }
                /// <summary>
                /// Bytes are committed only when the stream is disposed, so a write shows in Files
                /// only after the writer closes its stream.
                /// </summary>
                protected override void Dispose(bool disposing) { _save(ToArray()); base.Dispose(disposing); }
            }

            public bool FileExists(string relativeFilePath) { return Files.ContainsKey(relativeFilePath); }

            public Stream OpenFile(string relativePath, FileMode fileMode)
            {
                // FileMode.Open reads the stored bytes and throws KeyNotFoundException for a
                // missing path; any other mode starts an empty stream that replaces the entry on
                // dispose.
                return fileMode == FileMode.Open
                    ? new MemoryStream(Files[relativePath])
                    : new Saving(bytes => Files[relativePath] = bytes);
            }

            /// <summary>
            /// The remaining members throw NotSupportedException, so a storage path that reaches
            /// them fails the test instead of acting on nothing.
            /// </summary>
            public string GetFullPath(string relativePath, string root = null) { throw new NotSupportedException(); }
            public List<FileSystemEntry> GetLocalStorageFiles(string relativeFolderPath) { throw new NotSupportedException(); }
            public void RenameFile(string relativePath, string oldName, string newName) { throw new NotSupportedException(); }
            public void RemoveFile(string relativePath, string fileName) { throw new NotSupportedException(); }
            public void RenameFolder(string relativePath, string oldName, string newName) { throw new NotSupportedException(); }
            public void RemoveFolder(string relativePath, string folderName) { throw new NotSupportedException(); }
            public void Clear() { throw new NotSupportedException(); }
            public Stream CreateTemporaryDownloadStream(string fileName) { throw new NotSupportedException(); }
            public Stream CreateDownloadStream(string relativeFilePath) { throw new NotSupportedException(); }
            public IList<Photo> GetPhotos() { throw new NotSupportedException(); }
            public Stream GetPhoto(Photo photo) { throw new NotSupportedException(); }
            public string GetNewVideoFilePath() { throw new NotSupportedException(); }
            public string GetVideoFolderFullPath() { throw new NotSupportedException(); }
            public string GetNewPhotoFilePath() { throw new NotSupportedException(); }
            public Stream GetVideoFile(string relativeFilePath) { throw new NotSupportedException(); }
            public void ExecuteFile(string fileName, bool isPersistent) { throw new NotSupportedException(); }
        }

        /// <summary>
        /// A storage whose PIN requests are answered from a queue, as the PIN screen would.
        /// </summary>
        static (SecureStorage, List<string>, ManualResetEvent) Open(MemoryFiles files, params string[] pins)
        {
            // Each call builds its own dispatcher and answer queue, so storages opened in one test
            // share only the files.
            var dispatcher = new SignalDispatcher(new InlineUi());
            var answers = new ConcurrentQueue<string>(pins);
            var prompts = new List<string>();
            var locked = new ManualResetEvent(false);
            dispatcher.RegisterListener<PinCodeRequired>(null, s =>
            {
                prompts.Add(s.Message);
                // Once the queue runs out, TryDequeue leaves pin null, so an extra prompt is
                // answered with a null PIN rather than left waiting.
                answers.TryDequeue(out var pin);
                s.Pin = pin;
                // Pin is filled before the event is set, so a waiter released by the event finds
                // the answer in place.
                s.WaitEvent.Set();
            }, ExecutionStage.OnSignal);
            // ApplicationLocked only trips the event that the lock-out test waits on.
            dispatcher.RegisterListener<ApplicationLocked>(null, s => locked.Set(), ExecutionStage.OnSignal);
            return (new SecureStorage(files, new SecurityManager(dispatcher), new Keys(), new Keys()), prompts, locked);
        }

        static MemoryFiles StoreWithOneDomain(DomainEntry domain)
        {
            var files = new MemoryFiles();
            // Queues the same PIN that creates the store, in case writing the domain info asks for
            // it.
            var (storage, _, _) = Open(files, "12345");
            storage.CreateEmptyDomains("12345");
            storage.SetDomainInfo(domain, new DomainInfo { UserName = "ann", Password = "pw" });
            // Only the files are returned; the storage that wrote them is dropped.
            return files;
        }

        [Fact]
        public void AStoreWrittenUnderAPinReadsBackWithIt()
        {
            var domain = new DomainEntry { Id = Guid.NewGuid(), Title = "Home", Domain = "dav.example" };
            var files = StoreWithOneDomain(domain);
            // The domain name must not appear in the file's bytes read as UTF-8, showing that the
            // settings are not stored as plain text.
            Assert.DoesNotContain("dav.example", System.Text.Encoding.UTF8.GetString(files.Files[SecureStorage.DomainSettingsFileName]));

            var (storage, prompts, _) = Open(files, "12345");
            var read = Assert.Single(storage.ReadDomains());
            Assert.Equal("dav.example", read.Domain);
            Assert.Equal("pw", storage.GetDomainInfo(read).Password);
            // A single prompt with a null message across ReadDomains and GetDomainInfo: the first
            // ask carries no error text, and a correct PIN is not asked for again on the second
            // read.
            Assert.Equal(new string[] { null }, prompts);
        }

        [Fact]
        public void AWrongPinPromptsWithTheAttemptsLeftAndTheLastOneLocks()
        {
            var files = StoreWithOneDomain(new DomainEntry { Id = Guid.NewGuid(), Domain = "d" });

            var (storage, prompts, _) = Open(files, "00000", "12345");
            Assert.Single(storage.ReadDomains());
            // One wrong PIN gives a second prompt whose message is the attempts-left key with 2,
            // and then the correct PIN succeeds.
            Assert.Equal(new[] { null, "IncorrectPinAttemptsLeft2" }, prompts);

            var (lockedStorage, lockedPrompts, locked) = Open(files, "00000", "11111", "22222");
            // Three wrong PINs in a fresh storage make ReadDomains throw; the prompts count down
            // from 2 to 1, and the third failure brings no further prompt.
            Assert.Throws<ApplicationException>(() => lockedStorage.ReadDomains());
            Assert.Equal(new[] { null, "IncorrectPinAttemptsLeft2", "IncorrectPinAttemptsLeft1" }, lockedPrompts);
            // ApplicationLocked is awaited with a timeout because listeners may finish after the
            // throw, just as the dispatcher tests wait for their stages.
            Assert.True(locked.WaitOne(5000));
        }
    }
}
