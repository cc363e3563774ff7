/*
 * Two device sessions run the app against servers from StubServers. The first adds a server
 * through the form, checks the empty-field message and a refused password, then edits the server
 * and removes it. The second seeds a new user's home folder on disk. It then checks the listing, a
 * relaunch into the folder view, a refresh, a folder deleted behind the app's back, and the offer
 * of local storage when the network is off.
 */
using System.IO;
using Xunit;

namespace WelroNia.Tests
{
    public class AccountsAndBrowsingTests
    {
        [Fact]
        public void AServerIsAddedEditedAndRemoved()
        {
            var (user, _) = StubServers.NewUser();
            using (var device = DeviceSession.FirstLaunch())
            {
                device.Do("menu Add server", "txtDomain");
                // With every field empty, the fill-in message shows and no loading text appears
                // before it.
                Assert.DoesNotContain("Loading", device.Do("click btnAdd", "Please fill in all the fields."));

                device.Send("type txtTitle Home").Send("type txtDomain " + StubServers.Fast).Send("type txtUserName " + user).Send("type txtPassword nope");
                // New users get the password "pw", so "nope" is refused and registration fails.
                device.Do("click btnAdd", "could not be registered");
                // The loading dialog closes just after the message shows; the form takes input again then.
                device.Do("dialog OK", "btnCancelRename Button \"Cancel\"\n====");
                device.Send("type txtPassword pw");
                // With the right password, the server is saved and listed as row 0 under the title
                // typed.
                device.Do("click btnAdd", "[0] Home " + StubServers.Fast);

                device.Do("hold domainList 0", "[Edit] [Remove]");
                var form = device.Do("menu Edit", "DomainEditActivity");
                Assert.Contains("txtUserName EditText \"" + user + "\"", form);
                Assert.Contains("txtPassword EditText \"pw\"", form);
                // A scheme typed with the server is dropped; the host is kept.
                device.Send("type txtTitle Office").Send("type txtDomain HTTP://" + StubServers.Fast);
                var list = device.Do("click btnAdd", "[0] Office " + StubServers.Fast);
                // Only the output after the last listing of "[0] Office" is searched, so a
                // leftover row 1 would mean the edit added a server instead of replacing it.
                Assert.DoesNotContain("[1]", list.Substring(list.LastIndexOf("[0] Office")));

                device.Send("hold domainList 0").Do("menu Remove", "Remove the server " + StubServers.Fast + "?");
                // After the removal is confirmed, the list's line is followed directly by the
                // separator, so no row is left.
                Assert.EndsWith("domainList ListView\n====", device.Do("dialog OK", "domainList ListView\n====").Trim());
            }
        }

        [Fact]
        public void AServerIsBrowsedAndOpensByItselfWhenItIsTheOnlyOne()
        {
            var (user, home) = StubServers.NewUser();
            Directory.CreateDirectory(Path.Combine(home, "docs"));
            File.WriteAllText(Path.Combine(home, "docs", "a.txt"), "hello");
            File.WriteAllText(Path.Combine(home, "top.txt"), "top");
            string dir;
            using (var device = DeviceSession.SignedIn(user))
            {
                dir = device.Dir;
                // The folder is listed before the file, and "top" is 3 bytes, hence "3 B" on row
                // 1.
                Assert.Contains("[1] top.txt Text  | 3 B", device.WaitFor("[0] docs"));
            }

            // The same device folder is relaunched, and the folder view opens without the server
            // list, because only one server is saved.
            using (var device = DeviceSession.Relaunch(dir, "FolderContentActivity"))
            {
                device.WaitFor("[1] top.txt");
                // "hello" is 5 bytes, hence "5 B".
                device.Do("item entriesListView 0", "[0] a.txt Text  | 5 B");
                device.Do("back", "[1] top.txt");
                File.WriteAllText(Path.Combine(home, "new.txt"), "n");
                // A file written straight into the home folder shows only after Refresh.
                device.Do("menu Refresh", "[1] new.txt");
                device.Do("menu Connections", "DomainListActivity");

                // A folder gone from the server: the error shows over the server list.
                device.Do("item domainList 0", "[1] new.txt");
                Directory.Delete(Path.Combine(home, "docs"), true);
                // The folder is deleted on disk while its row is still listed, so opening it fails
                // and the app falls back to the server list.
                Assert.Contains("DomainListActivity", device.Do("item entriesListView 0", "The folder could not be loaded."));
                device.Do("dialog OK", StubServers.Fast + "\n====");

                // With the network off, opening the server offers local storage, and accepting
                // opens the local folder view.
                device.Send("network off").Do("item domainList 0", "Open the local storage instead?");
                device.Do("dialog OK", "LocalFolderContentActivity");
            }
        }
    }
}
