/*
 * Drives a signed-in device session against the stub servers and checks the results on the server
 * side: the mail left in the outbox, the share list, and the contents of the home folder. Each
 * test takes its own user from StubServers.NewUser, so files and mails do not mix between tests.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace WelroNia.Tests
{
    public class SendShareVersionsTests
    {
        [Fact]
        public void ALinkIsSentByMailToAValidAddress()
        {
            var (user, home) = StubServers.NewUser();
            File.WriteAllText(Path.Combine(home, "report.txt"), "r");
            Directory.CreateDirectory(Path.Combine(home, "team"));
            var mail = "carol." + user + "@example.com";
            using (var device = DeviceSession.SignedIn(user))
            {
                File.WriteAllText(Path.Combine(device.Dir, "contacts.txt"), "Carol Day <" + mail + ">\n");
                // Holding entry 1 gives the folder and entry 0 the file, as the dialog header
                // names the kind; cancel returns to the folder list.
                device.Send("hold entriesListView 1").Do("menu Send", "TvwHeader TextView \"Send a link to the folder\"");
                device.Do("click CancelButton", "FolderContentActivity");

                device.Send("hold entriesListView 0").Do("menu Send", "TvwHeader TextView \"Send a link to the file\"");
                // An empty user name and then a name without an address form are refused, before
                // the contacts picker fills in a full address from contacts.txt.
                device.Do("click SendButton", "Please enter a user name.");
                device.Send("type EdtShareUser carol").Do("click SendButton", "Please enter a valid e-mail address.");
                device.Do("click BrowseContactsButton", "contacts: waiting for pick");
                device.Do("pick Carol Day", "EdtShareUser EditText \"" + mail + "\"");
                // Spinner entry 2 turns up in the mail as "Valid: Week"; the message and the
                // notification flag are checked the same way.
                device.Send("select SendPeriodsSpinner 2").Send("type TxtSendMessage Have a look").Send("check CbSendNotification");
                device.Do("click SendButton", "FolderContentActivity");

                string sent = null;
                // The mail reaches the outbox after the screen returns, so the outbox is polled.
                // Matching on the recipient, which holds the user name, skips mails from other
                // tests.
                DeviceSession.Eventually(() => (sent = Directory.GetFiles(StubServers.Outbox(StubServers.Fast))
                    .Select(File.ReadAllText).FirstOrDefault(m => m.Contains("To: " + mail))) != null, "the mail is in the outbox");
                Assert.Contains("Have a look", sent);
                Assert.Contains("Valid: Week", sent);
                Assert.Contains("Notify on download: True", sent);
            }
        }

        [Fact]
        public void ARootFolderIsSharedWithAKnownUserAndTheShareIsRemoved()
        {
            var (user, home) = StubServers.NewUser();
            var (friend, _) = StubServers.NewUser();
            Directory.CreateDirectory(Path.Combine(home, "team"));
            using (var device = DeviceSession.SignedIn(user))
            {
                device.Send("hold entriesListView 0").Do("menu Share", "TvwFileName TextView \"team\"");
                device.Do("click AddUserButton", "ShareItemActivity");
                device.Do("click SendButton", "Please enter a user name.");
                var shares = "(" + friend + ")";
                // Once the share is made, the share list shows the friend's name in parentheses.
                device.Send("type EdtShareUser " + friend).Do("click SendButton", shares);

                device.Do("click AddUserButton", "ShareItemActivity");
                // Types a name that is not in users.txt; the check below finds only the friend in
                // the list.
                device.Send("type EdtShareUser nobody").Send("click SendButton");
                Assert.Contains("[0] " + "User " + friend.Substring(1) + " <" + friend + "@example.com> " + shares, device.WaitFor("SharingActivity"));

                device.Do("item SharingInfosList 0", "Stop sharing with this user?");
                // Confirming leaves the list empty, with only the add button after it.
                device.Do("dialog Yes", "SharingInfosList ListView\n  AddUserButton");
            }
        }

        [Fact]
        public void AnOverwrittenFileHasVersionsThatRestoreAndAreRemoved()
        {
            var (user, home) = StubServers.NewUser();
            File.WriteAllText(Path.Combine(home, "n.txt"), "first");
            var local = Path.Combine(Directory.CreateTempSubdirectory().FullName, "n.txt");
            // The server file holds "first" (5 B) and the local one "second" (6 B), so the sizes
            // tell the versions apart.
            File.WriteAllText(local, "second");
            using (var device = DeviceSession.SignedIn(user))
            {
                device.Do("menu Add file", "chooser: waiting for pick");
                // Adding the local file overwrites the server one, which the list shows at 6 B.
                device.Do("pick " + local, "[0] n.txt Text  | 6 B");

                device.Send("hold entriesListView 0").Do("menu Versions", "[0] v1 5 B");
                // Restoring v1 brings back "first" on the server and keeps the overwritten content
                // as v2 at 6 B.
                device.Send("hold List 0").Do("menu Restore", "[0] v2 6 B");
                Assert.Equal("first", File.ReadAllText(Path.Combine(home, "n.txt")));

                device.Send("hold List 0").Do("menu Delete", "List ListView\n====");
                // After the last version is deleted, the list ends with its header, and the
                // settled screen after it shows no Loading text.
                Assert.DoesNotContain("Loading", device.Settled().Split("List ListView\n====").Last());
            }
        }
    }
}
