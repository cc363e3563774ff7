/*
 * Tests drive the app's CloudServer client against StubServers, each signing in a new user whose
 * password is "pw". They cover the client's authentication results, uploads with listing,
 * download, rename and removal, sharing, the send action, versions kept on overwrite, and
 * cancelling a slowed download. Results are checked through the client and also straight on the
 * user's home folder on disk or, for send, in the server's outbox.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelroNia.WebDAV;
using WelroNia.WebDAV.Models;
using Xunit;

namespace WelroNia.Tests
{
    public class CloudServerTests
    {
        /// <summary>
        /// Returns the signed-in client together with the user's home folder on the server's disk,
        /// so a test can check its files directly; the fast server is used unless another is given.
        /// </summary>
        static (CloudServer, string) SignIn(string server = StubServers.Fast)
        {
            var (user, _) = StubServers.NewUser();
            var cloud = new CloudServer(StubServers.Domain(server));
            Assert.True(cloud.Authenticate(user, "pw"));
            return (cloud, StubServers.HomeOf(server, user));
        }

        static MemoryStream Text(string text)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(text));
        }

        static string Download(CloudServer cloud, string path)
        {
            var target = new MemoryStream();
            // Progress reports are ignored; only the downloaded bytes matter here.
            cloud.DownloadFile(target, path, p => { });
            return Encoding.UTF8.GetString(target.ToArray());
        }

        [Fact]
        public void AuthenticateTellsRefusedFromUnreachable()
        {
            var (user, _) = StubServers.NewUser();
            // Authenticate has three outcomes: true when accepted, false when the server refuses
            // the password, and null when the server cannot be reached.
            Assert.False(new CloudServer(StubServers.Domain(StubServers.Fast)).Authenticate(user, "wrong"));
            Assert.Null(new CloudServer(StubServers.Domain(StubServers.Unreachable)).Authenticate(user, "pw"));
        }

        [Fact]
        public void FilesMakeARoundTrip()
        {
            var (cloud, home) = SignIn();
            Assert.True(cloud.CreateFolder("/", "docs"));
            // The server answers MKCOL on an existing folder with 405, which the client gives back
            // as false.
            Assert.False(cloud.CreateFolder("/", "docs"));
            var progress = new System.Collections.Generic.List<int>();
            cloud.UploadFile("/docs/", "a b.txt", Text("hello"), progress.Add);
            // The last progress report of a finished upload is 100.
            Assert.Equal(100, progress.Last());

            var docs = Assert.Single(cloud.GetFolderContent("/"));
            Assert.True(docs.IsFolder);
            var file = Assert.Single(cloud.GetFolderContent("/docs/"));
            Assert.Equal(("a b.txt", false, 5L), (file.Name, file.IsFolder, file.Size));
            // The name with a space makes the round trip, and the download path has no leading
            // slash.
            Assert.Equal("hello", Download(cloud, "docs/a b.txt"));

            Assert.True(cloud.RenameEntry("a b.txt", "/docs/", "c.txt"));
            Assert.Equal("hello", File.ReadAllText(Path.Combine(home, "docs", "c.txt")));
            Assert.True(cloud.RemoveEntry("c.txt", "/docs/"));
            // A second DELETE of the same file gets 404 from the server, which the client gives
            // back as false.
            Assert.False(cloud.RemoveEntry("c.txt", "/docs/"));
            Assert.Empty(cloud.GetFolderContent("/docs/"));
        }

        [Fact]
        public void SharesAreAddedListedAndRemoved()
        {
            var (cloud, _) = SignIn();
            var (friend, _) = StubServers.NewUser();
            cloud.CreateFolder("/", "team");

            // ShareAdd returns the entry's share list after the change, so the friend's mail,
            // taken from the users file, is read straight from it.
            var shares = cloud.ShareAdd(null, "/", "team", friend, false);
            Assert.Equal(friend + "@example.com", Assert.Single(shares).Mail);
            Assert.True(Assert.Single(cloud.GetFolderContent("/")).IsShared);
            // The server answers a user it does not know with 404 "no such user", and the client
            // turns that into an exception.
            Assert.ThrowsAny<Exception>(() => cloud.ShareAdd(null, "/", "team", "nobody", false));

            // Removing the only share returns an empty list and clears the folder's shared flag.
            Assert.Empty(cloud.ShareRemove(null, "/", "team", friend));
            Assert.False(Assert.Single(cloud.GetFolderContent("/")).IsShared);
        }

        [Fact]
        public void SendWritesTheMailToTheOutbox()
        {
            var (cloud, _) = SignIn();
            cloud.UploadFile("/", "report.txt", Text("r"), p => { });

            cloud.Send(SendEntryPeriod.Week, "carol@example.com", "Have a look", true, null, "/", "report.txt");

            // Other tests write to the same outbox, so this test's mail is picked out by its To
            // line.
            var mail = Directory.GetFiles(StubServers.Outbox(StubServers.Fast)).Select(File.ReadAllText)
                .Single(m => m.Contains("To: carol@example.com"));
            Assert.Contains("Have a look", mail);
            // The period is written into the mail as its enum name.
            Assert.Contains("Valid: Week", mail);
            Assert.Contains("Link: https://", mail);
        }

        [Fact]
        public void AnOverwriteKeepsAVersionThatRestoresAndIsRemoved()
        {
            var (cloud, home) = SignIn();
            cloud.UploadFile("/", "n.txt", Text("first"), p => { });
            cloud.UploadFile("/", "n.txt", Text("second"), p => { });
            // The second upload overwrites "first", so the server keeps that content as the single
            // version, id 1.
            var version = Assert.Single(Assert.Single(cloud.GetFolderContent("/")).Versions);

            // Restoring id 1 first keeps the current "second" as version 2, then copies id 1 back
            // over the file and drops id 1, which leaves only version 2.
            var versions = cloud.RestoreVersion(null, "/", "n.txt", version);
            Assert.Equal("first", File.ReadAllText(Path.Combine(home, "n.txt")));
            var kept = Assert.Single(versions);
            // The version left has a new id, 2, as against the restored version's id, 1.
            Assert.NotEqual(version.Id, kept.Id);

            // Removing the last version returns an empty list and clears HasVersions.
            Assert.Empty(cloud.RemoveVersion(null, "/", "n.txt", kept));
            Assert.False(Assert.Single(cloud.GetFolderContent("/")).HasVersions);
        }

        [Fact]
        public void CancelAbortsATransferUnderWay()
        {
            var (cloud, home) = SignIn(StubServers.Slow);
            // 2 << 20 is 2,097,152 bytes; on the rate-limited server, a download this size is
            // still running when the cancel comes.
            File.WriteAllBytes(Path.Combine(home, "big.bin"), new byte[2 << 20]);
            var started = new ManualResetEventSlim();
            var download = Task.Run(() => cloud.DownloadFile(new MemoryStream(), "big.bin", p => started.Set()));

            // The first progress report shows that the download has begun; the test waits at most
            // 10 seconds for it.
            Assert.True(started.Wait(10000));
            cloud.CancelDownload();

            // The cancelled download ends with OperationCanceledException or a type derived from
            // it.
            Assert.ThrowsAny<OperationCanceledException>(() => download.GetAwaiter().GetResult());
        }
    }
}
