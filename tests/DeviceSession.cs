using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace WelroNia.Tests
{
    /// <summary>
    /// The launcher on the console device, driven as a user drives it: commands in, screens out.
    /// </summary>
    public sealed class DeviceSession : IDisposable
    {
        public const string Pin = "24680";

        readonly Process _process;
        readonly StringBuilder _output = new StringBuilder();
        int _mark;

        public DeviceSession(string dir = null)
        {
            Dir = dir ?? Directory.CreateTempSubdirectory("welronia-device-").FullName;
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "WelroNia.Launcher.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = AppContext.BaseDirectory
            };
            start.Environment["WELRONIA_DEVICE_DIR"] = Dir;
            start.Environment["SSL_CERT_FILE"] = StubServers.CertificateFile;
            _process = Process.Start(start);
            _process.OutputDataReceived += (s, e) => { lock (_output) _output.AppendLine(e.Data); };
            _process.ErrorDataReceived += (s, e) => { lock (_output) _output.AppendLine(e.Data); };
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
        }

        public string Dir { get; private set; }

        /// <summary>Sends a command; the next waits look from the screen shown when it was sent.</summary>
        public DeviceSession Send(string command)
        {
            lock (_output)
            {
                var text = _output.ToString();
                _mark = Math.Max(0, text.LastIndexOf("==== ", StringComparison.Ordinal));
            }
            _process.StandardInput.WriteLine(command);
            return this;
        }

        /// <summary>Waits until the output since the mark holds the text; returns that output.</summary>
        public string WaitFor(string text, int seconds = 20)
        {
            var until = DateTime.UtcNow.AddSeconds(seconds);
            while (true)
            {
                string since;
                lock (_output) since = _output.ToString().Substring(_mark);
                if (since.Contains(text)) return since;
                if (DateTime.UtcNow > until || _process.HasExited)
                    throw new TimeoutException("no \"" + text + "\" in:\n" + since.Substring(Math.Max(0, since.Length - 3000)));
                Thread.Sleep(50);
            }
        }

        /// <summary>Sends the command and waits for the text.</summary>
        public string Do(string command, string text)
        {
            return Send(command).WaitFor(text);
        }

        /// <summary>The output since the mark, after a short settle.</summary>
        public string Settled()
        {
            Thread.Sleep(700);
            lock (_output) return _output.ToString().Substring(_mark);
        }

        /// <summary>A first launch: the PIN set, the server list shown.</summary>
        public static DeviceSession FirstLaunch()
        {
            var device = new DeviceSession();
            device.WaitFor("confirmPin");
            device.Send("type enterPin " + Pin).Send("type confirmPin " + Pin).Do("click btnPinEnter", "DomainListActivity");
            return device;
        }

        /// <summary>A later launch on the same device folder, unlocked with the PIN.</summary>
        public static DeviceSession Relaunch(string dir, string expect = "DomainListActivity")
        {
            var device = new DeviceSession(dir);
            device.WaitFor("enterPin");
            device.Send("type enterPin " + Pin).Do("click btnPinEnter", expect);
            return device;
        }

        /// <summary>Adds a server account through the form; the list then shows it.</summary>
        public void AddServer(string user, string server = StubServers.Fast, string title = "Home")
        {
            Do("menu Add server", "txtDomain");
            Send("type txtTitle " + title).Send("type txtDomain " + server).Send("type txtUserName " + user).Send("type txtPassword pw");
            Do("click btnAdd", "] " + title + " " + server);
        }

        /// <summary>A first launch with one server account added, its root folder open.</summary>
        public static DeviceSession SignedIn(string user, string server = StubServers.Fast)
        {
            var device = FirstLaunch();
            device.AddServer(user, server);
            device.Do("item domainList 0", "currentPath TextView \"/\"");
            return device;
        }

        /// <summary>Waits until the condition holds, as a file appears or goes.</summary>
        public static void Eventually(Func<bool> condition, string what)
        {
            var until = DateTime.UtcNow.AddSeconds(20);
            while (!condition())
            {
                if (DateTime.UtcNow > until) throw new TimeoutException(what);
                Thread.Sleep(100);
            }
        }

        public void Quit()
        {
            if (!_process.HasExited)
            {
                _process.StandardInput.WriteLine("quit");
                _process.WaitForExit(5000);
            }
        }

        public void Dispose()
        {
            Quit();
            if (!_process.HasExited) _process.Kill();
        }
    }
}
