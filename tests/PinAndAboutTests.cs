/*
 * Checks the launcher's PIN gate: a five-digit PIN typed twice on first launch, unlocking on later
 * launches, and a wipe after three wrong PINs in one launch, plus the About screen. Later launches
 * reuse the first session's device folder, so the settings files written on first launch carry
 * over until the wipe removes them.
 */
using System.IO;
using Xunit;

namespace WelroNia.Tests
{
    public class PinAndAboutTests
    {
        [Fact]
        public void FirstLaunchSetsAFiveDigitPinTwice()
        {
            // A plain session rather than FirstLaunch, so the PIN form is driven by hand.
            using (var device = new DeviceSession())
            {
                device.WaitFor("confirmPin");
                device.Send("type enterPin 123").Send("type confirmPin 123").Do("click btnPinEnter", "The PIN must have 5 digits.");
                // The mismatch is reported as soon as the confirm field is typed, before any
                // click.
                device.Send("type enterPin 12345").Do("type confirmPin 12346", "The PINs do not match.");
                device.Send("type confirmPin 12345").Do("click btnPinEnter", "DomainListActivity");
                Assert.Contains("domainList ListView", device.WaitFor("domainList"));
                // Setting the PIN writes both settings files under files/.
                Assert.True(File.Exists(Path.Combine(device.Dir, "files", "domains.settings")));
                Assert.True(File.Exists(Path.Combine(device.Dir, "files", "sync.settings")));
            }
        }

        [Fact]
        public void LaterLaunchUnlocksWithThePinAndTheThirdWrongOneWipesTheApp()
        {
            string dir;
            // Only the folder is kept; disposing quits the app.
            using (var device = DeviceSession.FirstLaunch()) dir = device.Dir;

            using (var device = new DeviceSession(dir))
            {
                Assert.DoesNotContain("confirmPin", device.WaitFor("enterPin"));
                // A right PIN after one miss unlocks, and the next launch again starts from 2
                // attempts left after a miss.
                device.Send("type enterPin 11111").Do("click btnPinEnter", "2 attempts left");
                device.Send("type enterPin " + DeviceSession.Pin).Do("click btnPinEnter", "DomainListActivity");
            }

            using (var device = new DeviceSession(dir))
            {
                device.WaitFor("enterPin");
                device.Send("type enterPin 11111").Do("click btnPinEnter", "2 attempts left");
                device.Send("type enterPin 22222").Do("click btnPinEnter", "1 attempt left");
                // The third miss sends the app to the background and deletes domains.settings.
                device.Send("type enterPin 33333").Do("click btnPinEnter", "(app in background)");
                Assert.False(File.Exists(Path.Combine(dir, "files", "domains.settings")));
            }

            using (var device = new DeviceSession(dir))
            {
                // The wiped app asks for a new PIN again.
                device.WaitFor("confirmPin");
            }
        }

        [Fact]
        public void AboutShowsTheVersionAndBackReturnsToTheServers()
        {
            using (var device = DeviceSession.FirstLaunch())
            {
                device.Do("menu About", "tvAboutAppVersion TextView \"Version 1.0\"");
                device.Do("back", "DomainListActivity");
            }
        }
    }
}
