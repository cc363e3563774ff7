/*
 * Drives the launcher through DeviceSession as a user would, checking local storage and the
 * photo-upload service against the stub servers' home folders on disk. Camera drops photos into
 * the device folder, and the static helpers chain the settings screen, the service's start and
 * stop and the upload notification into states that several tests share, such as a run stopped at
 * the Wi-Fi warning or one still sending a large photo to the slow server. Each test takes a new
 * user from StubServers.NewUser, so its uploads land in that user's own Camera Rolls folder.
 * Assertions read both the screen text returned by the waits and the files on either side.
 */
using System;
using System.IO;
using Xunit;

namespace WelroNia.Tests
{
    public class LocalStorageAndPhotoTests
    {
        /// <summary>
        /// Writes a zero-filled file of size bytes (8 unless given) into the device folder's
        /// DCIM/Camera, creating the folder if needed, and returns its full path.
        /// </summary>
        static string Camera(DeviceSession device, string name, int size = 8)
        {
            // File times come from a coarse clock, a tick behind the app's last check time.
            System.Threading.Thread.Sleep(50);
            var folder = Path.Combine(device.Dir, "DCIM", "Camera");
            Directory.CreateDirectory(folder);
            var photo = Path.Combine(folder, name);
            // The content is never read back; the tests look at names and counts on the server,
            // and size only sets how long an upload to the slow server takes.
            File.WriteAllBytes(photo, new byte[size]);
            return photo;
        }

        /// <summary>
        /// The folder under the user's home on the given stub server where photo uploads land;
        /// tests count or probe the files in it.
        /// </summary>
        static string CameraRolls(string server, string user)
        {
            return Path.Combine(StubServers.HomeOf(server, user), "Camera Rolls");
        }

        /// <summary>Chooses every server listed in the photo settings, saves, and waits for the
        /// service's notification of the new photos.</summary>
        static void ChooseAllServers(DeviceSession device, int servers = 1)
        {
            // Waiting for SaveButton makes sure the settings screen is shown before any checkbox
            // is toggled.
            device.Do("menu Photo upload", "SaveButton");
            // Each check toggles one row, so this turns servers on only while they are off, as on
            // a fresh list or after StopService.
            for (var i = 0; i < servers; i++) device.Send("check cbDomainUploadEnable " + i);
            // WaitFor does not move the mark, so this wait and the two after it all search from
            // the screen shown when Save was sent.
            device.Do("click SaveButton", "[service] started PhotoUploadAgentService");
            device.WaitFor("DomainListActivity");
            device.WaitFor("[notification] New photos");
        }

        /// <summary>Clears the server in the photo settings and saves, so the service stops.</summary>
        static void StopService(DeviceSession device)
        {
            device.Do("menu Photo upload", "SaveButton");
            // The bare check undoes the single row that ChooseAllServers turned on; saving then
            // stops the service.
            device.Send("check cbDomainUploadEnable").Do("click SaveButton", "[service] stopped PhotoUploadAgentService");
            device.WaitFor("DomainListActivity");
        }

        /// <summary>A first launch whose upload run, on a cellular network, meets the Wi-Fi
        /// warning before any photo is sent; if asked, after a first run has completed.</summary>
        static DeviceSession WifiWarning(string user, bool afterACompleteRun = false)
        {
            var device = DeviceSession.FirstLaunch();
            device.AddServer(user);
            Camera(device, "p1.jpg");
            ChooseAllServers(device);
            // The complete run sends p1 and closes its dialog, then p2 is taken and the service
            // restarted, so the warning run below meets p2 after a finished run.
            if (afterACompleteRun)
            {
                device.Do("notify", "Upload complete");
                device.Do("dialog OK", "DomainListActivity");
                Camera(device, "p2.jpg");
                StopService(device);
                ChooseAllServers(device);
            }
            // Wi-Fi only is checked by default, so switching to cell before opening the
            // notification stops the run at the warning.
            device.Send("network cell").Do("notify", "tvw_photo_uploading_warning TextView \"Wi-Fi is not available");
            return device;
        }

        /// <summary>A first launch whose upload run is sending large.jpg to the slow server.</summary>
        static DeviceSession SendingALargePhoto(string user, int size)
        {
            var device = DeviceSession.FirstLaunch();
            // The slow server keeps the upload going long enough for a test to act while large.jpg
            // is still being sent.
            device.AddServer(user, StubServers.Slow);
            Camera(device, "large.jpg", size);
            ChooseAllServers(device);
            // Opening the notification starts the run; the wait returns once large.jpg is named on
            // the uploading screen.
            device.Send("notify").WaitFor("tvw_photo_uploading_photo_name TextView \"large.jpg\"");
            return device;
        }

        [Fact]
        public void LocalStorageIsBrowsedOpenedRenamedAndDeleted()
        {
            var (user, _) = StubServers.NewUser();
            using (var device = DeviceSession.SignedIn(user))
            {
                // The app's local storage is files/storage under the device folder, so files
                // written here directly show up in its list.
                var storage = Path.Combine(device.Dir, "files", "storage");
                Directory.CreateDirectory(Path.Combine(storage, "album"));
                File.WriteAllText(Path.Combine(storage, "album", "inner.txt"), "i");
                File.WriteAllText(Path.Combine(storage, "note.txt"), "n");

                // album is row 0 and note.txt row 1, which the later item and hold commands rely
                // on.
                device.Do("menu Show local storage", "[1] note.txt");
                device.Do("item lvFolders 0", "[0] inner.txt");
                device.Do("back", "[1] note.txt");
                // Opening a file hands it to the viewer with its full path and MIME type.
                device.Do("item lvFolders 1", "[viewer] " + Path.Combine(storage, "note.txt") + " (text/plain)");
                device.Do("back", "LocalFolderContentActivity");

                device.Send("hold lvFolders 1").Do("menu Rename", "editTextNewName EditText \"note.txt\"");
                // A slash is refused and the dialog stays open, so the next type edits the same
                // field.
                device.Send("type editTextNewName a/b").Do("click btnOk", "The name holds characters that are not allowed.");
                device.Send("type editTextNewName kept.txt").Do("click btnOk", "[1] kept.txt");
                Assert.True(File.Exists(Path.Combine(storage, "kept.txt")));

                device.Send("hold lvFolders 1").Do("menu Delete", "Delete kept.txt?");
                // The list ending right after album shows the deleted row is gone from the screen,
                // not only from disk.
                device.Do("dialog OK", "lvFolders ListView\n    [0] album\n====");
                Assert.False(File.Exists(Path.Combine(storage, "kept.txt")));
            }
        }

        [Fact]
        public void PhotoSettingsAreSavedAndStartOrStopTheService()
        {
            var (user, _) = StubServers.NewUser();
            using (var device = DeviceSession.FirstLaunch())
            {
                // With no servers the settings screen shows its empty text and no Save button.
                Assert.DoesNotContain("SaveButton", device.Do("menu Photo upload", "TvwEmpty TextView \"No servers yet.\""));
                device.Do("back", "DomainListActivity");

                device.AddServer(user);
                // Returns once the unchecked server row is shown; the same screen shows Wi-Fi only
                // checked by default.
                var shown = device.Do("menu Photo upload", "cbDomainUploadEnable CheckBox \"\" [ ]");
                Assert.Contains("CbUseWifiOnlyToUploadPictures CheckBox \"Upload over Wi-Fi only\" [x]", shown);
                // Both checks flip state: the server on, Wi-Fi only off.
                device.Send("check cbDomainUploadEnable").Send("check CbUseWifiOnlyToUploadPictures");
                device.Do("click SaveButton", "[service] started PhotoUploadAgentService");
                device.WaitFor("DomainListActivity");
                // Reopening the screen shows the saved values, so they were stored and not just
                // left on screen.
                shown = device.Do("menu Photo upload", "SettingsActivity");
                Assert.Contains("cbDomainUploadEnable CheckBox \"\" [x]", shown);
                Assert.Contains("CbUseWifiOnlyToUploadPictures CheckBox \"Upload over Wi-Fi only\" [ ]", shown);

                // Unchecking the only server and saving stops the service.
                device.Send("check cbDomainUploadEnable").Do("click SaveButton", "[service] stopped PhotoUploadAgentService");
            }
        }

        [Fact]
        public void NewPhotosAreNotifiedAndUploadedOnce()
        {
            var (user, _) = StubServers.NewUser();
            // The device folder is kept so the later sessions relaunch on the same data.
            string dir;
            using (var device = DeviceSession.FirstLaunch())
            {
                dir = device.Dir;
                device.AddServer(user);
                Camera(device, "p1.jpg");
                Camera(device, "p2.jpg");
                ChooseAllServers(device);
                // Opening the notification starts the run, which names p1 and then p2 on the
                // uploading screen.
                device.Do("notify", "tvw_photo_uploading_photo_name TextView \"p1.jpg\"");
                device.WaitFor("tvw_photo_uploading_photo_name TextView \"p2.jpg\"");
                device.WaitFor("Upload complete");
                device.Do("dialog OK", "DomainListActivity");
                Assert.Equal(2, Directory.GetFiles(CameraRolls(StubServers.Fast, user)).Length);
                // Deleting p1 on the server and taking p3 checks that the next run sends only
                // photos it has not sent before, not whatever the server lacks.
                File.Delete(Path.Combine(CameraRolls(StubServers.Fast, user), "p1.jpg"));
                Camera(device, "p3.jpg");
            }

            // The relaunch is expected to land on FolderContentActivity rather than the server
            // list.
            using (var device = DeviceSession.Relaunch(dir, "FolderContentActivity"))
            {
                // The service notifies again after the relaunch with no settings touched, since
                // they were saved before.
                device.WaitFor("[notification] New photos");
                // p1 is not sent again although the server no longer has it.
                Assert.DoesNotContain("p1.jpg", device.Do("notify", "Upload complete"));
                var uploaded = Array.ConvertAll(Directory.GetFiles(CameraRolls(StubServers.Fast, user)), Path.GetFileName);
                // Sorting makes the comparison independent of the order the directory lists files
                // in.
                Array.Sort(uploaded);
                Assert.Equal(new[] { "p2.jpg", "p3.jpg" }, uploaded);
                Camera(device, "p4.jpg");
            }

            using (var device = DeviceSession.Relaunch(dir, "FolderContentActivity"))
            {
                device.WaitFor("[notification] New photos");
                // On cell with Wi-Fi only still on, this run stops at the warning.
                device.Send("network cell").Do("notify", "tvw_photo_uploading_warning TextView \"Wi-Fi is not available");
                // Settled gives the app 700 ms to name p4 if it were going to; the server must
                // lack it too.
                Assert.DoesNotContain("p4.jpg", device.Settled());
                Assert.False(File.Exists(Path.Combine(CameraRolls(StubServers.Fast, user), "p4.jpg")));
            }
        }

        [Fact]
        public void WithoutWifiOnlyPhotosUploadOverCellAndAnOfflineRunLeavesTheAppRunning()
        {
            var (user, _) = StubServers.NewUser();
            using (var device = DeviceSession.FirstLaunch())
            {
                device.AddServer(user);
                Camera(device, "p1.jpg");
                device.Do("menu Photo upload", "SaveButton");
                // Turns the server on and Wi-Fi only off.
                device.Send("check cbDomainUploadEnable").Send("check CbUseWifiOnlyToUploadPictures");
                // Waits straight for the notification, which comes after the service start and the
                // return to the list in the same output.
                device.Do("click SaveButton", "[notification] New photos");
                device.Send("network cell");
                // With Wi-Fi only off, the run over cell completes and shows no warning.
                Assert.DoesNotContain("Wi-Fi is not available", device.Do("notify", "Upload complete"));
                Assert.True(File.Exists(Path.Combine(CameraRolls(StubServers.Fast, user), "p1.jpg")));

                device.Do("dialog OK", "DomainListActivity");
                Camera(device, "p2.jpg");
                // Back on Wi-Fi before the restart, so only the network switch below takes the app
                // offline.
                device.Send("network wifi");
                StopService(device);
                device.Do("menu Photo upload", "SaveButton");
                // This save turns the server on again; Wi-Fi only stays off as saved before.
                device.Send("check cbDomainUploadEnable").Do("click SaveButton", "[notification] New photos");
                // With the network off the run opens the uploading screen; the app must then
                // neither crash nor send p2.
                device.Send("network off").Do("notify", "PhotoUploadingActivity");
                Assert.DoesNotContain("Unhandled exception", device.Settled());
                device.Do("back", "DomainListActivity");
                Assert.False(File.Exists(Path.Combine(CameraRolls(StubServers.Fast, user), "p2.jpg")));
            }
        }

        [Fact]
        public void AnEarlierFileUploadsScreenStaysClosedDuringAPhotoRun()
        {
            var (user, _) = StubServers.NewUser();
            // The file name carries the user, so tests running side by side do not share it.
            var file = Path.Combine(Path.GetTempPath(), "file-" + user + ".txt");
            File.WriteAllText(file, "a file");
            using (var device = DeviceSession.SignedIn(user))
            {
                // An ordinary file upload first, so an earlier FileUploadActivity exists before
                // the photo run.
                device.Do("menu Add file", "chooser: waiting for pick");
                device.Do("pick " + file, "[0] file-" + user + ".txt");
                // menu Connections returns to the server list.
                device.Do("menu Connections", "DomainListActivity");
                Camera(device, "p1.jpg");
                ChooseAllServers(device);
                // The photo run must complete without bringing back the earlier
                // FileUploadActivity.
                Assert.DoesNotContain("FileUploadActivity", device.Do("notify", "Upload complete"));
            }
        }

        [Fact]
        public void BackLeavesTheWifiWarningAndTheNextRunUploads()
        {
            var (user, _) = StubServers.NewUser();
            using (var device = WifiWarning(user))
            {
                // Back leaves the warning and returns to the server list with p1 still unsent.
                device.Do("back", "DomainListActivity");
                TheNextRunOnWifiShowsNoWarning(device);
            }
        }

        /// <summary>
        /// Restarts the service on Wi-Fi; the photo not sent before is offered again and the run
        /// must complete with no warning.
        /// </summary>
        static void TheNextRunOnWifiShowsNoWarning(DeviceSession device)
        {
            device.Send("network wifi");
            StopService(device);
            ChooseAllServers(device);
            Assert.DoesNotContain("Wi-Fi is not available", device.Do("notify", "Upload complete"));
        }

        /// <summary>Cancel on the Wi-Fi warning leaves to the background; back shows the server list.</summary>
        static void CancelTheWarning(DeviceSession device)
        {
            device.Do("click btn_photo_uploading_cancel", "(app in background)");
            device.Do("back", "DomainListActivity");
        }

        [Fact]
        public void CancelLeavesTheWifiWarningWithNothingSentAndTheNextRunUploads()
        {
            var (user, _) = StubServers.NewUser();
            using (var device = WifiWarning(user))
            {
                CancelTheWarning(device);
                TheNextRunOnWifiShowsNoWarning(device);
            }
        }

        [Fact]
        public void CancelOnAWifiWarningAfterACompleteRunLeavesAFailedDownloadReported()
        {
            // The home is needed to put a file on the server.
            var (user, home) = StubServers.NewUser();
            using (var device = WifiWarning(user, afterACompleteRun: true))
            {
                CancelTheWarning(device);
                device.Send("network wifi");
                // The first run created Camera Rolls in the root, which lists ahead of gone.txt,
                // so the file is row 1.
                RemoteFilesTests.OpeningAFileGoneFromTheServerFails(device, home, 1);
            }
        }

        [Fact]
        public void APhotoTakenDuringAnUploadIsNotifiedNext()
        {
            var (user, _) = StubServers.NewUser();
            // 1 << 20 is 1,048,576 bytes, enough that later.jpg is taken while large.jpg is still
            // being sent.
            using (var device = SendingALargePhoto(user, 1 << 20))
            {
                Camera(device, "later.jpg");
                device.WaitFor("Upload complete");
                device.Do("dialog OK", "DomainListActivity");
                StopService(device);
                ChooseAllServers(device);
                // The photo taken mid-upload is the one the next run offers.
                device.Do("notify", "tvw_photo_uploading_photo_name TextView \"later.jpg\"");
            }
        }

        [Fact]
        public void AFailedUploadStopsOnlyThatServersRun()
        {
            var (broken, brokenHome) = StubServers.NewUser();
            var (user, _) = StubServers.NewUser();
            // A plain file where the Camera Rolls folder would be makes uploads to this account
            // fail.
            File.WriteAllText(Path.Combine(brokenHome, "Camera Rolls"), "a file, not a folder");
            using (var device = DeviceSession.FirstLaunch())
            {
                device.AddServer(broken, StubServers.Fast, "Broken");
                device.AddServer(user, StubServers.Fast, "Good");
                Camera(device, "p1.jpg");
                // Both server rows are turned on, the broken one first.
                ChooseAllServers(device, 2);
                device.Send("notify").WaitFor("Upload complete");
                // The run still finishes and the good server gets the photo.
                Assert.True(File.Exists(Path.Combine(CameraRolls(StubServers.Fast, user), "p1.jpg")));
            }
        }

        [Fact]
        public void CancelStopsAPhotoUpload()
        {
            var (user, _) = StubServers.NewUser();
            // 2 << 20 is 2,097,152 bytes, twice the size used for the photo-taken-mid-upload test.
            using (var device = SendingALargePhoto(user, 2 << 20))
            {
                var rolls = CameraRolls(StubServers.Slow, user);
                // Cancelling only once the server holds the photo makes the cancel hit a transfer
                // in progress.
                DeviceSession.Eventually(() => Directory.Exists(rolls) && Directory.GetFiles(rolls).Length == 1, "the server receives the photo");
                device.Do("click btn_photo_uploading_cancel", "(app in background)");
                // After the cancel the server side drops the partial photo.
                DeviceSession.Eventually(() => Directory.GetFiles(rolls).Length == 0, "the server drops the photo");
                // The cancelled run ends with no dialog, and its photo is offered again.
                device.Do("back", "DomainListActivity");
                Assert.DoesNotContain("Upload complete", device.Settled());
                StopService(device);
                ChooseAllServers(device);
                // Camera Rolls, made by the cancelled run, lists first, so gone.txt is row 1.
                RemoteFilesTests.OpeningAFileGoneFromTheServerFails(device, StubServers.HomeOf(StubServers.Slow, user), 1);
            }
        }
    }
}
