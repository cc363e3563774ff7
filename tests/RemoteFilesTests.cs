/*
 * Exercises server files through the launcher: opening and downloading, cancelled downloads and
 * uploads, file, photo and video uploads, and folder create, rename and remove. Files are placed
 * in or read from a new user's home on a stub server directly on disk, then compared with what the
 * app shows and keeps under its device folder. OpeningAFileGoneFromTheServerFails is shared with
 * the photo tests, which call it after their own cancelled runs.
 */
using System.IO;
using Xunit;

namespace WelroNia.Tests
{
    public class RemoteFilesTests
    {
        /// <summary>
        /// Joins any depth of parts under the app's local storage, e.g. the server's name and then
        /// note.txt.
        /// </summary>
        static string Local(DeviceSession device, params string[] path)
        {
            return Path.Combine(device.Dir, "files", "storage", Path.Combine(path));
        }

        [Fact]
        public void AFileOpensInTheViewerAndDownloadsToLocalStorage()
        {
            var (user, home) = StubServers.NewUser();
            File.WriteAllText(Path.Combine(home, "note.txt"), "hello");
            using (var device = DeviceSession.SignedIn(user))
            {
                // Opening puts the file at the storage root and hands it to the viewer.
                var shown = device.Do("item entriesListView 0", "[viewer] " + Local(device, "note.txt") + " (text/plain)");
                Assert.Contains("downloadFileTitle TextView \"note.txt\"", shown);
                device.Do("back", "entriesListView ListView\n");

                // Download keeps the file in a subfolder named by StubServers.Fast instead and
                // opens the local folder screen.
                device.Send("hold entriesListView 0").Do("menu Download", "LocalFolderContentActivity");
                Assert.Equal("hello", File.ReadAllText(Local(device, StubServers.Fast, "note.txt")));
            }
        }

        [Fact]
        public void CancelStopsALargeDownloadAndRemovesThePartialFile()
        {
            var (user, _) = StubServers.NewUser();
            // docs is the root's only entry, so row 0 opens it, and big.bin is row 0 inside.
            var folder = Directory.CreateDirectory(Path.Combine(StubServers.HomeOf(StubServers.Slow, user), "docs")).FullName;
            // 2 << 20 is 2,097,152 bytes, large enough for the download to be cancelled part way.
            File.WriteAllBytes(Path.Combine(folder, "big.bin"), new byte[2 << 20]);
            using (var device = DeviceSession.SignedIn(user, StubServers.Slow))
            {
                device.Do("item entriesListView 0", "[0] big.bin");
                // 1% to 19%: well under way, far from done at 256 KB/s.
                device.Do("item entriesListView 0", "downloadProgressBar ProgressBar 1");
                // downloadButtonOk returns to the folder while the download is running; the
                // partial local file must then be removed.
                device.Do("click downloadButtonOk", "FolderContentActivity");
                DeviceSession.Eventually(() => !File.Exists(Local(device, "big.bin")), "the partial file is removed");
            }
        }

        [Fact]
        public void FilesPhotosAndVideosAreUploaded()
        {
            var (user, home) = StubServers.NewUser();
            var file = Path.Combine(Path.GetTempPath(), "upload-" + user + ".txt");
            File.WriteAllText(file, "uploaded!");
            using (var device = DeviceSession.SignedIn(user))
            {
                device.Do("menu Add file", "chooser: waiting for pick");
                // The upload screen names the picked file, and the listing then shows it with its
                // 9-byte size, the length of the text written.
                device.Do("pick " + file, "txtFileName TextView \"upload-" + user + ".txt\"");
                device.WaitFor("[0] upload-" + user + ".txt Text  | 9 B");

                // After a camera upload the app both refreshes the folder and re-sends the listing it
                // held, so either may be shown last; the server and the camera folder tell the result.
                device.Do("menu Add photo", "camera: waiting for pick");
                // The picked file comes back from the camera pick; the server is expected to hold
                // it as IMG_*.jpg.
                device.Do("pick " + file, "FileUploadActivity");
                DeviceSession.Eventually(() => Directory.GetFiles(home, "IMG_*.jpg").Length == 1, "the photo is uploaded");
                DeviceSession.Eventually(() => Directory.GetFiles(Path.Combine(device.Dir, "Pictures")).Length == 0, "the camera's photo is removed");
                device.WaitFor("entriesListView ListView\n");
                // Settled lets the second listing arrive before the next command moves the mark.
                device.Settled();

                device.Do("menu Add video", "camera: waiting for pick");
                device.Do("pick " + file, "FileUploadActivity");
                // The video keeps the picked file's .txt extension under a VID_ name.
                DeviceSession.Eventually(() => Directory.GetFiles(home, "VID_*.txt").Length == 1, "the video is uploaded");
                // The upload reads and removes the app's copy; the recording itself stays.
                DeviceSession.Eventually(() => Directory.GetFiles(Path.Combine(device.Dir, "Movies")).Length == 0, "the video's copy is removed");
                // The one file left in DCIM/Camera is the recording.
                Assert.Single(Directory.GetFiles(Path.Combine(device.Dir, "DCIM", "Camera")));
                // The home ends with three files: the uploaded text file, the photo and the video.
                Assert.Equal(3, Directory.GetFiles(home).Length);
            }
        }

        [Fact]
        public void CancelStopsALargeUploadAndALaterFailedDownloadIsReported()
        {
            var (user, _) = StubServers.NewUser();
            var file = Path.Combine(Path.GetTempPath(), "large-" + user + ".bin");
            File.WriteAllBytes(file, new byte[2 << 20]);
            using (var device = DeviceSession.SignedIn(user, StubServers.Slow))
            {
                device.Do("menu Add file", "chooser: waiting for pick");
                device.Do("pick " + file, "progressBarUploading ProgressBar");
                var home = StubServers.HomeOf(StubServers.Slow, user);
                // Cancelling only once the server holds the file makes the cancel hit a transfer
                // in progress.
                DeviceSession.Eventually(() => Directory.GetFiles(home).Length == 1, "the server receives the upload");
                // Back from the upload screen opens the parent of the upload's folder: from the
                // root, the server list.
                device.Do("click btnCancelRename", "DomainListActivity");
                DeviceSession.Eventually(() => Directory.GetFiles(home).Length == 0, "the server drops the upload");
                // The dropped upload leaves the root empty, so gone.txt is row 0.
                OpeningAFileGoneFromTheServerFails(device, home, 0);
            }
        }

        /// <summary>From the server list, after a cancelled transfer: a file listed in the root and
        /// then gone from the server fails to download with the error, as with no cancel before.</summary>
        internal static void OpeningAFileGoneFromTheServerFails(DeviceSession device, string home, int row)
        {
            // Writing before the listing and deleting after makes the app list a file the server
            // no longer has.
            File.WriteAllText(Path.Combine(home, "gone.txt"), "gone");
            device.Do("item domainList 0", "] gone.txt");
            File.Delete(Path.Combine(home, "gone.txt"));
            // The caller's row is where gone.txt lands in the root listing.
            device.Do("item entriesListView " + row, "The file transfer failed.");
        }

        [Fact]
        public void FoldersAreCreatedRenamedAndRemoved()
        {
            var (user, home) = StubServers.NewUser();
            using (var device = DeviceSession.SignedIn(user))
            {
                // A name with a slash is refused before a valid one is typed in the same dialog.
                device.Send("menu New folder").Send("type editTextNewName a/b");
                device.Do("click btnOk", "The name holds characters that are not allowed.");
                device.Send("type editTextNewName fresh").Do("click btnOk", "[0] fresh");
                Assert.True(Directory.Exists(Path.Combine(home, "fresh")));

                device.Send("hold entriesListView 0").Do("menu Rename", "editTextNewName EditText \"fresh\"");
                device.Send("type editTextNewName renamed").Do("click btnOk", "[0] renamed");
                Assert.True(Directory.Exists(Path.Combine(home, "renamed")));

                device.Send("hold entriesListView 0").Do("menu Remove", "Remove renamed?");
                // The list ending right after its header shows the root is empty again.
                device.Do("dialog OK", "entriesListView ListView\n====");
                Assert.False(Directory.Exists(Path.Combine(home, "renamed")));
            }
        }
    }
}
