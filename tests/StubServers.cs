using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using WelroNia.WebDAV.Models;

namespace WelroNia.Tests
{
    /// <summary>
    /// The stub storage servers of the whole test run: a fast one and one slowed to 256 KB/s for
    /// cancels, each with users u1 … u30 (password "pw"); a test takes a user of its own.
    /// </summary>
    public static class StubServers
    {
        public const string Root = "/tmp/welronia-tests";
        public const string Fast = "127.0.0.3";
        public const string Slow = "127.0.0.4";
        public const string Unreachable = "127.0.0.2";

        static int _lastUser;
        static readonly Lazy<bool> Started = new Lazy<bool>(Start);

        public static string CertificateFile
        {
            get { return Path.Combine(Root, "stub-servers.pem"); }
        }

        /// <summary>A user of its own on both servers: (name, its home folder on the fast one).</summary>
        public static (string User, string Home) NewUser()
        {
            _ = Started.Value;
            var user = "u" + Interlocked.Increment(ref _lastUser);
            return (user, HomeOf(Fast, user));
        }

        public static string HomeOf(string server, string user)
        {
            var home = Path.Combine(Root, server, "home", user);
            Directory.CreateDirectory(home);
            return home;
        }

        public static string Outbox(string server)
        {
            // The server makes it with the first mail; a test may look before that.
            return Directory.CreateDirectory(Path.Combine(Root, server, ".outbox")).FullName;
        }

        public static DomainEntry Domain(string server)
        {
            return new DomainEntry { Id = Guid.NewGuid(), Title = "Stub", Domain = server };
        }

        static bool Start()
        {
            if (Directory.Exists(Root)) Directory.Delete(Root, true);
            Directory.CreateDirectory(Root);
            var users = Path.Combine(Root, "users.txt");
            File.WriteAllLines(users, Enumerable.Range(1, 30).Select(i => $"u{i}:pw:User {i}:u{i}@example.com"));
            var pems = new[] { (Fast, "0"), (Slow, "256") }.Select(server => Launch(server.Item1, server.Item2, users)).ToList();
            File.WriteAllText(CertificateFile, string.Concat(pems.Select(File.ReadAllText)));
            return true;
        }

        static string Launch(string address, string rate, string users)
        {
            var cert = Path.Combine(Root, address + ".pem");
            var server = Process.Start(new ProcessStartInfo("dotnet")
            {
                ArgumentList = { Path.Combine(AppContext.BaseDirectory, "WebDavServer.dll"), "--data", Path.Combine(Root, address),
                    "--users", users, "--listen", address, "--cert", cert, "--rate", rate },
                RedirectStandardOutput = true
            });
            AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill();
            var line = server.StandardOutput.ReadLine();
            if (line == null || !line.StartsWith("listening")) throw new InvalidOperationException("stub server did not start: " + line);
            return cert;
        }
    }
}
