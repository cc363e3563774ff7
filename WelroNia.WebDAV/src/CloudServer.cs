/*
 * Talks WebDAV over HTTPS to one account's server through a single HttpClient whose base address
 * is the account's host. Authenticate sets the Basic credentials on the client's default headers,
 * so later requests carry them only after it has run. Each call builds its request from a
 * slash-trimmed path escaped segment by segment and blocks on the async send. It then returns
 * success as a bool, throws, or parses the XML answer into models. Downloads and uploads share one
 * cancellation source, replaced for each new transfer, and stream through a common copy loop that
 * reports progress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using WelroNia.WebDAV.Models;

namespace WelroNia.WebDAV
{
	/// <summary>
	/// WebDAV client of one storage account: https://{domain}/ with Basic authentication.
	/// Listings are PROPFIND, transfers GET and PUT, folders MKCOL, renames MOVE, removals DELETE.
	/// Sending a link, sharing and versions are the server's extensions: a POST to the entry with
	/// "?action=..." and a form body, answered with the entry's shares or versions in the
	/// "urn:welronia" elements that listings carry too (see stubs/WebDavServer for the wire form).
	/// </summary>
	public class CloudServer
	{
		public const string ExtensionNamespace = "urn:welronia";

		private const string CameraRollsFolder = "/Camera Rolls";
		private const int BufferSize = 64 * 1024;

		private static readonly XNamespace Dav = "DAV:";
		private static readonly XNamespace Ext = ExtensionNamespace;

		private readonly DomainEntry _domain;
		private readonly HttpClient _client;
		/// <summary>
		/// NewTransfer replaces this at the start of each transfer, and CancelDownload cancels the
		/// one that is current.
		/// </summary>
		private CancellationTokenSource _transfer = new CancellationTokenSource();

		public CloudServer(DomainEntry domain)
		{
			_domain = domain;
			// An infinite timeout lets long transfers run until they finish, fail or are
			// cancelled.
			_client = new HttpClient { BaseAddress = new Uri(string.Format("https://{0}/", domain.Domain)), Timeout = Timeout.InfiniteTimeSpan };
		}

		/// <summary>
		/// True when the server accepts the credentials, false when it refuses them, null when it
		/// can't be reached.
		/// </summary>
		public bool? Authenticate(string userName, string password)
		{
			// Basic credentials are the Base64 of "user:password" in UTF-8.
			var token = Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + password));
			_client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", token);
			try
			{
				using (var response = Send(Request("PROPFIND", "/", "0")))
				{
					if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
					{
						return false;
					}
					// Other failures, such as 404 or 500, give null, as an unreachable server
					// does.
					return response.IsSuccessStatusCode ? true : (bool?)null;
				}
			}
			catch (HttpRequestException)
			{
				return null;
			}
		}

		public List<FileSystemEntry> GetFolderContent(string relativePath)
		{
			using (var response = Send(Request("PROPFIND", relativePath, "1")))
			{
				response.EnsureSuccessStatusCode();
				// A depth-1 PROPFIND also lists the folder itself. It is dropped by comparing each
				// unescaped, slash-trimmed href with the requested path: for "docs/", both sides
				// become "/docs".
				var self = "/" + Path(relativePath, null).Trim('/');
				return XDocument.Parse(response.Content.ReadAsStringAsync().GetAwaiter().GetResult()).Root.Elements(Dav + "response")
					.Where(r => "/" + Uri.UnescapeDataString(r.Element(Dav + "href").Value).Trim('/') != self)
					.Select(ToEntry)
					.ToList();
			}
		}

		public bool CreateFolder(string relativePath, string folderName)
		{
			using (var response = Send(Request("MKCOL", Path(relativePath, folderName))))
			{
				return response.IsSuccessStatusCode;
			}
		}

		/// <summary>
		/// Downloads into target, reporting each whole percent; CancelDownload aborts it with an
		/// OperationCanceledException.
		/// </summary>
		public void DownloadFile(Stream target, string relativePath, Action<int> progressHandler)
		{
			var cancel = NewTransfer();
			// ResponseHeadersRead returns once the headers arrive, so the body streams into target
			// instead of being buffered whole.
			using (var response = _client.SendAsync(Request("GET", relativePath), HttpCompletionOption.ResponseHeadersRead, cancel).GetAwaiter().GetResult())
			{
				response.EnsureSuccessStatusCode();
				using (var source = response.Content.ReadAsStream(cancel))
				{
					// Without a Content-Length, a length of 0 makes Copy report 0 until the end
					// and then 100.
					Copy(source, target, response.Content.Headers.ContentLength ?? 0, progressHandler, cancel);
				}
			}
		}

		public void UploadFile(string relativePath, string fileName, Stream source, Action<int> progressHandler)
		{
			var cancel = NewTransfer();
			var request = Request("PUT", Path(relativePath, fileName));
			request.Content = new ProgressContent(source, progressHandler, cancel);
			using (var response = _client.SendAsync(request, cancel).GetAwaiter().GetResult())
			{
				response.EnsureSuccessStatusCode();
			}
		}

		public void UploadPhoto(string name, Stream source, Action<int> progressHandler)
		{
			UploadFile(CameraRollsFolder, name, source, progressHandler);
		}

		/// <summary>
		/// Aborts the transfer under way, download or upload.
		/// </summary>
		public void CancelDownload()
		{
			_transfer.Cancel();
		}

		public bool RenameEntry(string fileName, string relativePath, string newFileName)
		{
			var request = Request("MOVE", Path(relativePath, fileName));
			// Destination must be an absolute URI. With Overwrite set to F, the server refuses a
			// move onto an existing name instead of replacing it.
			request.Headers.Add("Destination", new Uri(_client.BaseAddress, Escape(Path(relativePath, newFileName))).AbsoluteUri);
			request.Headers.Add("Overwrite", "F");
			using (var response = Send(request))
			{
				return response.IsSuccessStatusCode;
			}
		}

		public bool RemoveEntry(string fileName, string relativePath)
		{
			using (var response = Send(Request("DELETE", Path(relativePath, fileName))))
			{
				return response.IsSuccessStatusCode;
			}
		}

		public void Send(SendEntryPeriod period, string mail, string message, bool sendNotification, DomainEntry domain, string relativePath, string fileName)
		{
			// The period's enum name and the flag as "True" or "False" go into the form unchanged.
			Extension("send", relativePath, fileName, "mail", mail, "message", message ?? string.Empty,
				"period", period.ToString(), "notify", sendNotification.ToString());
		}

		public SharingInfo[] ShareAdd(DomainEntry domain, string relativePath, string fileName, string userName, bool sendNotification)
		{
			return ToShares(Extension("share-add", relativePath, fileName, "user", userName, "notify", sendNotification.ToString()));
		}

		public SharingInfo[] ShareRemove(DomainEntry domain, string relativePath, string fileName, string userName)
		{
			return ToShares(Extension("share-remove", relativePath, fileName, "user", userName));
		}

		public VersionInfo[] RestoreVersion(DomainEntry domain, string relativePath, string fileName, VersionInfo version)
		{
			return ToVersions(Extension("version-restore", relativePath, fileName, "id", version.Id));
		}

		public VersionInfo[] RemoveVersion(DomainEntry domain, string relativePath, string fileName, VersionInfo version)
		{
			return ToVersions(Extension("version-remove", relativePath, fileName, "id", version.Id));
		}

		private CancellationToken NewTransfer()
		{
			// A fresh source, so an earlier cancelled transfer does not cancel this one.
			_transfer = new CancellationTokenSource();
			return _transfer.Token;
		}

		/// <summary>
		/// "/" + the folder and the name, each part without its outer slashes.
		/// </summary>
		private static string Path(string relativePath, string name)
		{
			// ("/docs/", "a.txt") gives "/docs/a.txt"; (null, null) and ("/", null) both give "/".
			var parts = new[] { relativePath, name }.Where(p => !string.IsNullOrEmpty(p)).Select(p => p.Trim('/')).Where(p => p.Length > 0);
			return "/" + string.Join("/", parts);
		}

		private static string Escape(string path)
		{
			// Escapes each segment but keeps the slashes, so "/my docs/a b.txt" becomes
			// "/my%20docs/a%20b.txt".
			return string.Join("/", path.Split('/').Select(Uri.EscapeDataString));
		}

		private HttpRequestMessage Request(string method, string path, string depth = null)
		{
			// The path is relative to the base address; passing it through Path again normalises
			// its slashes.
			var request = new HttpRequestMessage(new HttpMethod(method), Escape(Path(path, null)));
			if (depth != null)
			{
				request.Headers.Add("Depth", depth);
			}
			return request;
		}

		private HttpResponseMessage Send(HttpRequestMessage request)
		{
			return _client.SendAsync(request).GetAwaiter().GetResult();
		}

		private XElement Extension(string action, string relativePath, string fileName, params string[] fields)
		{
			var request = Request("POST", Path(relativePath, fileName));
			// The query is appended to the already escaped path.
			request.RequestUri = new Uri(request.RequestUri.OriginalString + "?action=" + action, UriKind.Relative);
			var form = new List<KeyValuePair<string, string>>();
			// Fields alternate name and value, so their count must be even.
			for (var i = 0; i < fields.Length; i += 2)
			{
				form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
			}
			request.Content = new FormUrlEncodedContent(form);
			using (var response = Send(request))
			{
				var body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode)
				{
					// The exception message carries the numeric status and the trimmed body.
					throw new HttpRequestException(string.Format("{0}: {1}", (int)response.StatusCode, body.Trim()));
				}
				// An empty success body gives null, which ToShares and ToVersions turn into empty
				// arrays.
				return body.Length == 0 ? null : XElement.Parse(body);
			}
		}

		private static void Copy(Stream source, Stream target, long length, Action<int> progressHandler, CancellationToken cancel)
		{
			var buffer = new byte[BufferSize];
			long done = 0;
			var reported = -1;
			int read;
			while ((read = source.ReadAsync(buffer, 0, buffer.Length, cancel).GetAwaiter().GetResult()) > 0)
			{
				target.Write(buffer, 0, read);
				done += read;
				// With length 200000, after 65536 bytes this gives 32, since 6553600 / 200000 is
				// truncated. The handler runs only when the whole percent changes.
				var percent = length > 0 ? (int)(done * 100 / length) : 0;
				if (percent != reported && progressHandler != null)
				{
					reported = percent;
					progressHandler(percent);
				}
			}
			// Ensures a final 100 when the length was unknown or the last step rounded below it.
			if (reported != 100 && progressHandler != null)
			{
				progressHandler(100);
			}
		}

		private static DateTime ParseDate(string value)
		{
			// Dates are parsed with the invariant culture; a missing value gives
			// DateTime.MinValue.
			return value == null ? DateTime.MinValue : DateTime.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
		}

		private static FileSystemEntry ToEntry(XElement response)
		{
			var prop = response.Descendants(Dav + "prop").First();
			// The name is the last non-empty segment of the href, so a folder's trailing slash is
			// ignored.
			var name = Uri.UnescapeDataString(response.Element(Dav + "href").Value.TrimEnd('/').Split('/').Last());
			// A missing length gives 0, a missing date gives DateTime.MinValue, and missing
			// extension elements give empty arrays.
			return new FileSystemEntry
			{
				Name = name,
				IsFolder = prop.Element(Dav + "resourcetype")?.Element(Dav + "collection") != null,
				Size = (long?)prop.Element(Dav + "getcontentlength") ?? 0,
				CreationDate = ParseDate((string)prop.Element(Dav + "creationdate")),
				Sharing = ToShares(prop.Element(Ext + "shares")),
				Versions = ToVersions(prop.Element(Ext + "versions"))
			};
		}

		private static SharingInfo[] ToShares(XElement shares)
		{
			return (shares == null ? Enumerable.Empty<XElement>() : shares.Elements(Ext + "share")).Select(s => new SharingInfo
			{
				UserName = (string)s.Attribute("user"),
				FullName = (string)s.Attribute("fullname"),
				Mail = (string)s.Attribute("mail"),
				InvitedOn = ParseDate((string)s.Attribute("invited")),
				Rights = (string)s.Attribute("rights")
			}).ToArray();
		}

		private static VersionInfo[] ToVersions(XElement versions)
		{
			// Each version must carry a size attribute, because the cast to a non-nullable long
			// throws when it is absent.
			return (versions == null ? Enumerable.Empty<XElement>() : versions.Elements(Ext + "version")).Select(v => new VersionInfo
			{
				Id = (string)v.Attribute("id"),
				Name = (string)v.Attribute("name"),
				Size = (long)v.Attribute("size"),
				CreationDate = ParseDate((string)v.Attribute("date"))
			}).ToArray();
		}

		/// <summary>
		/// A request body read from a stream, reporting each whole percent sent.
		/// </summary>
		private class ProgressContent : HttpContent
		{
			private readonly Stream _source;
			private readonly Action<int> _progressHandler;
			private readonly CancellationToken _cancel;

			public ProgressContent(Stream source, Action<int> progressHandler, CancellationToken cancel)
			{
				_source = source;
				_progressHandler = progressHandler;
				_cancel = cancel;
			}

			protected override Task SerializeToStreamAsync(Stream stream, TransportContext context)
			{
				// Runs the copy loop on a worker thread; progress can measure against a length
				// only when the source is seekable.
				return Task.Run(() => Copy(_source, stream, _source.CanSeek ? _source.Length : 0, _progressHandler, _cancel));
			}

			protected override bool TryComputeLength(out long length)
			{
				// A seekable source lets HttpClient send a Content-Length; otherwise the length
				// stays unknown.
				length = _source.CanSeek ? _source.Length : -1;
				return _source.CanSeek;
			}
		}
	}
}
