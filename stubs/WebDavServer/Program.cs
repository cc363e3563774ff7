// Stand-in for the WelroNia storage server: a small WebDAV server over HTTPS for the users of a
// users file, each with a home folder under the data folder. It makes a self-signed certificate for
// the addresses it listens on and writes it as PEM, for clients to trust (SSL_CERT_FILE).
//
//   WebDavServer --data DIR --users FILE [--listen 127.0.0.1,::1] [--port 443] [--cert FILE]
//                [--outbox DIR] [--rate KBPS]
//
// users file: one "user:password:Full Name:mail" a line. Requests use Basic authentication.
// --rate slows every transfer to that many KB a second, like a slow link.
//
// WebDAV: PROPFIND (Depth 0 or 1), GET, PUT, MKCOL, MOVE (Destination, Overwrite), DELETE.
// A listing's prop holds, besides DAV's displayname, resourcetype, getcontentlength and
// creationdate, the extension elements of namespace "urn:welronia":
//   <w:shares><w:share user="" fullname="" mail="" invited="ISO date" rights="read"/>...</w:shares>
//   <w:versions><w:version id="" name="" size="" date="ISO date"/>...</w:versions>
// Extensions: POST to an entry with ?action=NAME and a form body; the answer is the entry's
// <w:shares> or <w:versions> element (send answers nothing):
//   send             mail, message, period, notify: writes the mail with the link to --outbox
//   share-add        user, notify: shares the entry with a known user (404 for an unknown one)
//   share-remove     user
//   version-restore  id: the file takes the version's content; its current content becomes a version
//   version-remove   id
// A PUT over an existing file keeps the former content as a version.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

var options = new Dictionary<string, string>();
for (var i = 0; i + 1 < args.Length; i += 2) options[args[i].TrimStart('-')] = args[i + 1];
string Option(string name, string fallback) => options.TryGetValue(name, out var value) ? value : fallback;

var data = Path.GetFullPath(Option("data", "webdav-data"));
var outbox = Path.GetFullPath(Option("outbox", Path.Combine(data, ".outbox")));
var rate = int.Parse(Option("rate", "0")) * 1024;
var addresses = Option("listen", "127.0.0.1,::1").Split(',').Select(IPAddress.Parse).ToArray();
var port = int.Parse(Option("port", "443"));
var users = File.ReadAllLines(Option("users", "users.txt")).Where(l => l.Contains(':'))
    .Select(l => l.Split(':')).ToDictionary(u => u[0], u => u);
var store = new Store(data);

var certificate = MakeCertificate(addresses);
var certFile = Path.GetFullPath(Option("cert", Path.Combine(data, "server.pem")));
Directory.CreateDirectory(Path.GetDirectoryName(certFile));
File.WriteAllText(certFile, certificate.ExportCertificatePem() + "\n");

var builder = WebApplication.CreateBuilder();
builder.Logging.ClearProviders();
builder.WebHost.ConfigureKestrel(kestrel =>
{
    foreach (var address in addresses) kestrel.Listen(address, port, listen => listen.UseHttps(certificate));
});
var app = builder.Build();
app.Run(Handle);
await app.StartAsync();
Console.WriteLine("listening on " + string.Join(", ", addresses.Select(a => a + ":" + port)) + "; certificate " + certFile);
await app.WaitForShutdownAsync();

async Task Handle(HttpContext context)
{
    var request = context.Request;
    var response = context.Response;
    var user = Authenticate(request.Headers.Authorization.ToString());
    if (user == null)
    {
        response.StatusCode = 401;
        response.Headers.WWWAuthenticate = "Basic realm=\"WelroNia\"";
        return;
    }
    var path = Store.Normalize(Uri.UnescapeDataString(request.Path.Value ?? "/"));
    var full = store.Full(user, path);
    try
    {
        switch (request.Method)
        {
            case "PROPFIND":
                if (!Exists(full)) { response.StatusCode = 404; return; }
                var multistatus = new XElement(Store.Dav + "multistatus",
                    new XAttribute(XNamespace.Xmlns + "D", Store.Dav), new XAttribute(XNamespace.Xmlns + "w", Store.Ext),
                    store.Describe(user, path));
                // Any Depth but "0", including "infinity" or a missing header, lists only the
                // direct children here; WebDAV treats a missing Depth as infinity, which covers
                // the whole tree.
                if (request.Headers["Depth"] != "0" && Directory.Exists(full))
                {
                    var children = Directory.GetDirectories(full).Concat(Directory.GetFiles(full)).Select(Path.GetFileName).OrderBy(n => n);
                    multistatus.Add(children.Select(n => store.Describe(user, Store.Normalize(path + "/" + n))));
                }
                await Reply(response, 207, multistatus);
                return;
            case "GET":
                if (!File.Exists(full)) { response.StatusCode = 404; return; }
                response.ContentLength = new FileInfo(full).Length;
                using (var file = File.OpenRead(full)) await Copy(file, response.Body, context.RequestAborted);
                return;
            case "PUT":
                if (!Directory.Exists(Path.GetDirectoryName(full))) { response.StatusCode = 409; return; }
                var temp = full + ".upload-" + Guid.NewGuid().ToString("N");
                try
                {
                    using (var file = File.Create(temp)) await Copy(request.Body, file, context.RequestAborted);
                    var existed = File.Exists(full);
                    if (existed) store.KeepVersion(user, path);
                    File.Move(temp, full, true);
                    response.StatusCode = existed ? 204 : 201;
                }
                finally
                {
                    File.Delete(temp);
                }
                return;
            case "MKCOL":
                if (Exists(full)) { response.StatusCode = 405; return; }
                if (!Directory.Exists(Path.GetDirectoryName(full))) { response.StatusCode = 409; return; }
                Directory.CreateDirectory(full);
                response.StatusCode = 201;
                return;
            case "MOVE":
                var target = Store.Normalize(Uri.UnescapeDataString(new Uri(request.Headers["Destination"].ToString()).AbsolutePath));
                var targetFull = store.Full(user, target);
                if (!Exists(full)) { response.StatusCode = 404; return; }
                // An existing destination gives 412 whatever the Overwrite header says; under
                // WebDAV, Overwrite T or absent makes the server replace the destination.
                if (Exists(targetFull)) { response.StatusCode = 412; return; }
                if (Directory.Exists(full)) Directory.Move(full, targetFull); else File.Move(full, targetFull);
                store.Move(user, path, target);
                response.StatusCode = 201;
                return;
            case "DELETE":
                if (Directory.Exists(full)) Directory.Delete(full, true);
                else if (File.Exists(full)) File.Delete(full);
                else { response.StatusCode = 404; return; }
                store.Move(user, path, null);
                response.StatusCode = 204;
                return;
            case "POST":
                if (!Exists(full)) { response.StatusCode = 404; return; }
                var form = await request.ReadFormAsync();
                await Extension(response, user, path, request.Query["action"], form);
                return;
            default:
                response.StatusCode = 405;
                return;
        }
    }
    catch (OperationCanceledException)
    {
    }
}

async Task Extension(HttpResponse response, string user, string path, string action, IFormCollection form)
{
    var entry = store.Meta(user, path);
    switch (action)
    {
        case "send":
            Directory.CreateDirectory(outbox);
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(8)).ToLowerInvariant();
            var link = "https://" + addresses[0] + "/links/" + token;
            var mail = new StringBuilder()
                .AppendLine("From: " + users[user][3])
                .AppendLine("To: " + form["mail"])
                .AppendLine("Subject: " + users[user][2] + " sent you " + Path.GetFileName(path))
                .AppendLine()
                .AppendLine(form["message"].ToString())
                .AppendLine()
                .AppendLine("Link: " + link)
                .AppendLine("Valid: " + form["period"])
                .AppendLine("Notify on download: " + form["notify"]);
            File.WriteAllText(Path.Combine(outbox, DateTime.UtcNow.ToString("yyyyMMddHHmmssfff") + "-" + token + ".eml"), mail.ToString());
            response.StatusCode = 200;
            return;
        case "share-add":
            if (!users.TryGetValue(form["user"].ToString(), out var shared)) { await Reply(response, 404, "no such user"); return; }
            entry.Shares.RemoveAll(s => s.User == shared[0]);
            entry.Shares.Add(new Share { User = shared[0], FullName = shared[2], Mail = shared[3], Invited = DateTime.UtcNow, Rights = "read" });
            break;
        case "share-remove":
            entry.Shares.RemoveAll(s => s.User == form["user"]);
            break;
        case "version-restore":
        case "version-remove":
            var version = entry.Versions.FirstOrDefault(v => v.Id == form["id"]);
            if (version == null) { await Reply(response, 404, "no such version"); return; }
            if (action == "version-restore")
            {
                store.KeepVersion(user, path);
                entry = store.Meta(user, path);
                File.Copy(store.VersionFile(version), store.Full(user, path), true);
            }
            entry.Versions.RemoveAll(v => v.Id == version.Id);
            File.Delete(store.VersionFile(version));
            break;
        default:
            response.StatusCode = 400;
            return;
    }
    store.Save(user, path, entry);
    var element = action.StartsWith("share") ? Store.SharesElement(entry) : Store.VersionsElement(entry);
    await Reply(response, 200, element);
}

static bool Exists(string full) => File.Exists(full) || Directory.Exists(full);

string Authenticate(string header)
{
    if (!header.StartsWith("Basic ")) return null;
    var pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(':', 2);
    return pair.Length == 2 && users.TryGetValue(pair[0], out var known) && known[1] == pair[1] ? pair[0] : null;
}

async Task Reply(HttpResponse response, int status, object body)
{
    response.StatusCode = status;
    response.ContentType = body is XElement ? "application/xml; charset=utf-8" : "text/plain; charset=utf-8";
    await response.WriteAsync(body.ToString());
}

/// Copies a transfer's bytes, at most --rate bytes a second when one is set.
async Task Copy(Stream source, Stream target, CancellationToken cancel)
{
    var buffer = new byte[rate > 0 ? Math.Min(rate / 10 + 1, 65536) : 65536];
    int read;
    while ((read = await source.ReadAsync(buffer, cancel)) > 0)
    {
        await target.WriteAsync(buffer.AsMemory(0, read), cancel);
        if (rate > 0) await Task.Delay(TimeSpan.FromSeconds((double)read / rate), cancel);
    }
}

static X509Certificate2 MakeCertificate(IPAddress[] addresses)
{
    using var key = RSA.Create(2048);
    var request = new CertificateRequest("CN=WelroNia stub server " + addresses[0], key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
    var names = new SubjectAlternativeNameBuilder();
    names.AddDnsName("localhost");
    foreach (var address in addresses) names.AddIpAddress(address);
    request.CertificateExtensions.Add(names.Build());
    request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
    var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
    return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
}

class Share
{
    public string User { get; set; }
    public string FullName { get; set; }
    public string Mail { get; set; }
    public DateTime Invited { get; set; }
    public string Rights { get; set; }
}

class Version
{
    public string Id { get; set; }
    public long Size { get; set; }
    public DateTime Date { get; set; }
    public string File { get; set; }
}

class Entry
{
    public List<Share> Shares { get; set; } = new List<Share>();
    public List<Version> Versions { get; set; } = new List<Version>();
}

/// The users' home folders under the data folder, and each entry's shares and versions, kept per
/// user in DATA/.meta/USER.json keyed by path; versions' contents in DATA/.meta/versions.
class Store
{
    public static readonly XNamespace Dav = "DAV:";
    public static readonly XNamespace Ext = "urn:welronia";

    readonly string _data;
    readonly object _lock = new object();

    public Store(string data)
    {
        _data = data;
        Directory.CreateDirectory(Path.Combine(data, ".meta", "versions"));
    }

    public static string Normalize(string path)
    {
        return "/" + string.Join("/", path.Split('/', StringSplitOptions.RemoveEmptyEntries).Where(p => p != "." && p != ".."));
    }

    public string Full(string user, string path)
    {
        var home = Path.Combine(_data, "home", user);
        Directory.CreateDirectory(home);
        return Path.Combine(home, path.TrimStart('/'));
    }

    public string VersionFile(Version version)
    {
        return Path.Combine(_data, ".meta", "versions", version.File);
    }

    Dictionary<string, Entry> Load(string user)
    {
        var file = Path.Combine(_data, ".meta", user + ".json");
        return File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, Entry>>(File.ReadAllText(file)) : new Dictionary<string, Entry>();
    }

    void Write(string user, Dictionary<string, Entry> all)
    {
        File.WriteAllText(Path.Combine(_data, ".meta", user + ".json"), JsonSerializer.Serialize(all));
    }

    public Entry Meta(string user, string path)
    {
        lock (_lock) return Load(user).TryGetValue(path, out var entry) ? entry : new Entry();
    }

    public void Save(string user, string path, Entry entry)
    {
        lock (_lock)
        {
            var all = Load(user);
            all[path] = entry;
            Write(user, all);
        }
    }

    /// Moves the records of path and everything below it to target; a null target drops them.
    public void Move(string user, string path, string target)
    {
        lock (_lock)
        {
            var all = Load(user);
            foreach (var key in all.Keys.Where(k => k == path || k.StartsWith(path + "/")).ToList())
            {
                if (target != null) all[target + key.Substring(path.Length)] = all[key];
                else all[key].Versions.ForEach(v => File.Delete(VersionFile(v)));
                all.Remove(key);
            }
            Write(user, all);
        }
    }

    /// Keeps the file's current content as a new version.
    public void KeepVersion(string user, string path)
    {
        var entry = Meta(user, path);
        var full = Full(user, path);
        var id = (entry.Versions.Select(v => int.Parse(v.Id)).DefaultIfEmpty(0).Max() + 1).ToString();
        var version = new Version { Id = id, Size = new FileInfo(full).Length, Date = File.GetLastWriteTimeUtc(full), File = Guid.NewGuid().ToString("N") };
        File.Copy(full, VersionFile(version));
        entry.Versions.Add(version);
        Save(user, path, entry);
    }

    public static XElement SharesElement(Entry entry)
    {
        return new XElement(Ext + "shares", new XAttribute(XNamespace.Xmlns + "w", Ext), entry.Shares.Select(s => new XElement(Ext + "share",
            new XAttribute("user", s.User), new XAttribute("fullname", s.FullName), new XAttribute("mail", s.Mail),
            new XAttribute("invited", s.Invited.ToString("o")), new XAttribute("rights", s.Rights))));
    }

    public static XElement VersionsElement(Entry entry)
    {
        return new XElement(Ext + "versions", new XAttribute(XNamespace.Xmlns + "w", Ext), entry.Versions.Select(v => new XElement(Ext + "version",
            new XAttribute("id", v.Id), new XAttribute("name", "v" + v.Id), new XAttribute("size", v.Size), new XAttribute("date", v.Date.ToString("o")))));
    }

    public XElement Describe(string user, string path)
    {
        var full = Full(user, path);
        var folder = Directory.Exists(full);
        var entry = Meta(user, path);
        var href = string.Join("/", path.Split('/').Select(Uri.EscapeDataString)) + (folder && path != "/" ? "/" : "");
        var prop = new XElement(Dav + "prop",
            new XElement(Dav + "displayname", Path.GetFileName(path)),
            new XElement(Dav + "resourcetype", folder ? new XElement(Dav + "collection") : null),
            new XElement(Dav + "creationdate", (folder ? Directory.GetLastWriteTimeUtc(full) : File.GetLastWriteTimeUtc(full)).ToString("o")),
            SharesElement(entry), VersionsElement(entry));
        if (!folder) prop.Add(new XElement(Dav + "getcontentlength", new FileInfo(full).Length));
        return new XElement(Dav + "response", new XElement(Dav + "href", href == "" ? "/" : href),
            new XElement(Dav + "propstat", prop, new XElement(Dav + "status", "HTTP/1.1 200 OK")));
    }
}
