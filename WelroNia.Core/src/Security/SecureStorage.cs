/*
 * Keeps the app's settings as AES-encrypted XML files: a list of domains, one info file per domain
 * named after its Id, and the sync settings. All reads and writes go through ReadFile and
 * WriteFile. These derive a 32-byte key from the PIN and a 16-byte IV from the
 * initialization-vector provider's value, so a file opens only with the PIN it was written with. A
 * failed decryption asks for the PIN again, and after three failures the app is locked. Changing a
 * domain rewrites the domain list and then that domain's own file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using WelroNia.Core.Models;
using WelroNia.WebDAV.Models;

namespace WelroNia.Core.Security
{
	public sealed class SecureStorage
	{
		public const string SyncSettingsFileName = "sync.settings";

		public const string DomainSettingsFileName = "domains.settings";

		private readonly SecurityManager _SecurityManager;
		private readonly IFileSystem _FileSystem;
		private readonly string _deviceId;
		private readonly ILocalizationResourceProvider _localizationResourceProvider;

		public SecureStorage(IFileSystem fileSystem, SecurityManager securityManager, IInitializationVectorProvider initializationVectorProvider, ILocalizationResourceProvider localizationResourceProvider)
		{
			_FileSystem = fileSystem;
			_SecurityManager = securityManager;
			_localizationResourceProvider = localizationResourceProvider;
			_deviceId = initializationVectorProvider.GetInitializationVector();
		}

		#region Encryption

		/// <summary>
		/// Gives the 32-byte SHA-256 digest that BuildKeyFromString appends to stretch short input.
		/// </summary>
		private static byte[] GetHash(byte[] source)
		{
			byte[] hash;
			using (var hasher = new SHA256Managed())
			{
				hasher.Initialize();
				hash = hasher.ComputeHash(source);
			}
			return hash;
		}

		/// <summary>
		/// Brings the UTF-8 bytes of str to exactly size bytes. While the bytes are too short, the
		/// SHA-256 of all bytes so far is appended, and the result is then cut to size. For
		/// example, a 4-character PIN with size 32 gives 4 bytes, plus 32 hash bytes makes 36, and
		/// the first 32 are kept. A longer string keeps only its first size bytes.
		/// </summary>
		private static byte[] BuildKeyFromString(string str, int size)
		{
			var bytes = Encoding.UTF8.GetBytes(str);

			while (bytes.Length < size)
			{
				var hash = GetHash(bytes);

				var newBytes = new byte[bytes.Length + hash.Length];
				bytes.CopyTo(newBytes, 0);
				hash.CopyTo(newBytes, bytes.Length);
				bytes = newBytes;
			}

			if (bytes.Length != size)
			{
				var newBytes = new byte[size];

				for (int i = 0; i < size; i++)
				{
					newBytes[i] = bytes[i];
				}

				bytes = newBytes;
			}

			return bytes;
		}

		#endregion

		/// <summary>
		/// Returns default(TData), which is null for the classes used here, when the file is
		/// absent. The first try may use the cached PIN, while each retry and every forcePin call
		/// ask for a new one.
		/// </summary>
		private TData ReadFile<TData>(string relativePath, bool forcePin = false)
		{
			if (!_FileSystem.FileExists(relativePath))
			{
				return default(TData);
			}

			var attemptsCount = 0;
			// The limit works out to 3. Math.PI rounds to 3, and Millisecond is at most 999, so
			// dividing by 10000 gives less than 0.1, which rounds to 0 and makes the factor 1.
			while (attemptsCount < Convert.ToInt32(Math.Round(Math.PI) * (Math.Round(DateTime.Now.Millisecond / 10000f) + 1)))
			{
				string message = null;

				if (attemptsCount > 0)
				{
					var pi = Convert.ToInt32(Math.Round(Math.PI));
					var factor = Math.Round(DateTime.Now.Millisecond / 10000f) + 1;
					var attemptsLeft = Convert.ToInt32(pi * factor) - attemptsCount;
					// After the first failure attemptsLeft is 3 - 1 = 2, which gives the resource
					// key IncorrectPinAttemptsLeft2.
					message = GetPinMessageForAttemptsCount(attemptsLeft);
				}

				var pin = _SecurityManager.GetPin(attemptsCount > 0 || forcePin, message);
				var key = BuildKeyFromString(pin, 32);
				var iv = BuildKeyFromString(_deviceId, 16);
				try
				{
					using (var rawStream = _FileSystem.OpenFile(relativePath, FileMode.Open))
					using (var aes = new AesManaged {Key = key, IV = iv})
					using (var decryptor = aes.CreateDecryptor())
					using (var stream = new CryptoStream(rawStream, decryptor, CryptoStreamMode.Read))
					using (var memory = new MemoryStream())
					{
						// Reading to the end first makes the final-block padding check run before
						// any XML is parsed.
						stream.CopyTo(memory);
						memory.Position = 0;
						var serializer = new XmlSerializer(typeof(TData));
						var data = (TData)serializer.Deserialize(memory);
						return data;
					}
				}
				// A wrong key fails the padding check or, rarely, yields text that is not the
				// expected XML; any other failure, such as a locked file, is not a wrong PIN.
				catch (Exception e) when (e is CryptographicException || e is InvalidOperationException)
				{
					attemptsCount++;
				}
			}

			_SecurityManager.LockApplication();
			throw new ApplicationException("Security");
		}

		private string GetPinMessageForAttemptsCount(int attemptsCount)
		{
			var key = string.Format("IncorrectPinAttemptsLeft{0}", attemptsCount);
			var message = string.Format(_localizationResourceProvider.GetString(key));
			return message;
		}

		private void WriteFile<TData>(string relativePath, TData data, string pin = null)
		{
			if (pin == null)
			{
				pin = _SecurityManager.GetPin();
			}

			// The read proves the PIN opens any existing file. If every attempt fails it throws
			// before FileMode.Create can truncate that file.
			ReadFile<TData>(relativePath);

			var key = BuildKeyFromString(pin, 32);
			var iv = BuildKeyFromString(_deviceId, 16);

			// Disposing the CryptoStream writes the final padded block. The IV matches the one
			// ReadFile derives.
			using (var rawStream = _FileSystem.OpenFile(relativePath, FileMode.Create))
			using (var aes = new AesManaged {Key = key, IV = iv})
			using (var encryptor = aes.CreateEncryptor())
			using (var stream = new CryptoStream(rawStream, encryptor, CryptoStreamMode.Write))
			{
				var serializer = new XmlSerializer(typeof(TData));
				serializer.Serialize(stream, data);
			}
		}

		private List<DomainEntry> DoReadDomains(bool forcePin = false)
		{
			var domains = ReadFile<List<DomainEntry>>(DomainSettingsFileName, forcePin);
			return domains;
		}

		public bool IsClearLaunch()
		{
			var isClearLaunch = !_FileSystem.FileExists(DomainSettingsFileName);
			return isClearLaunch;
		}

		public IEnumerable<DomainEntry> ReadDomains(bool forcePin = false)
		{
			var domains = DoReadDomains(forcePin);
			return domains;
		}

		/// <summary>
		/// If more than five minutes have passed since the PIN was last used, reading the domain
		/// list makes GetPin prompt again. Nothing prompts when that file is absent.
		/// </summary>
		public void CheckPinTimeout()
		{
			if (_SecurityManager.CheckTimeOut())
			{
				ReadDomains(false);
			}
		}

		public IEnumerable<DomainEntry> ReadPhotoUploadingDomains()
		{
			var allDomains = ReadDomains() ?? new DomainEntry[0];
			var photosUploadingDomains = new List<DomainEntry>();

			foreach (var domain in allDomains)
			{
				var info = GetDomainInfo(domain);
				if (info.AllowPhotoUploading)
				{
					photosUploadingDomains.Add(domain);
				}
			}

			return photosUploadingDomains;
		}

		public IDictionary<DomainEntry, IEnumerable<Photo>> ReadPhotoUploadingInfo()
		{
			var allDomains = ReadDomains() ?? new DomainEntry[0];
			var photosUploadingDomains = new Dictionary<DomainEntry, IEnumerable<Photo>>();

			foreach (var domain in allDomains)
			{
				var info = GetDomainInfo(domain);
				if (info.AllowPhotoUploading)
				{
					photosUploadingDomains.Add(domain, info.UploadedPhotos);
				}
			}

			return photosUploadingDomains;
		}

		public void SetPhotoUploadingDomains(IEnumerable<DomainEntry> domains)
		{
			var allDomains = ReadDomains() ?? new DomainEntry[0];
			// This is materialized once because Any runs over it for every stored domain. Each
			// stored domain is saved with its flag set to whether its Id appears here. For stored
			// A, B and C with input B, only B ends up true.
			domains = domains.ToArray();
			foreach (var domain in allDomains)
			{
				var info = GetDomainInfo(domain);

				info.AllowPhotoUploading = domains.Any(d => d.Id == domain.Id);

				SetDomainInfo(domain, info);
			}
		}

		public void CreateEmptyDomains(string pin)
		{
			var lst = new List<DomainEntry>();
			WriteFile(DomainSettingsFileName, lst, pin);
		}
		
		public DomainInfo GetDomainInfo(DomainEntry domain)
		{
			// Returns null when this domain has no info file yet.
			var info = ReadFile<DomainInfo>(domain.Id.ToString());
			return info;
		}

		/// <summary>
		/// Adds the domain to the list, or copies Title and Domain onto the entry with the same Id.
		/// It then writes the list, then the domain's file, and returns the list.
		/// </summary>
		public IEnumerable<DomainEntry> SetDomainInfo(DomainEntry domain, DomainInfo domainInfo)
		{
			var domains = DoReadDomains();
			var present = domains.FirstOrDefault(d => d.Id == domain.Id);
			if (present == null)
			{
				domains.Add(domain);
			}
			else
			{
				present.Title = domain.Title;
				present.Domain = domain.Domain;
			}
			WriteFile(DomainSettingsFileName, domains);
			WriteFile(domain.Id.ToString(), domainInfo);
			return domains;
		}

		public IEnumerable<DomainEntry> RemoveDomain(DomainEntry domain)
		{
			var domains = DoReadDomains();
			var present = domains.FirstOrDefault(d => d.Id == domain.Id);
			if (present == null)
			{
				return domains;
			}

			domains.Remove(present);

			WriteFile(DomainSettingsFileName, domains);

			return domains;
		}

		public void SavePhotoUploadingInfo(Photo photo, DomainEntry domain)
		{
			var info = GetDomainInfo(domain);
			// The photo is appended even if it is already listed.
			info.UploadedPhotos.Add(photo);
			SetDomainInfo(domain, info);
		}

		public SyncSettings GetSyncSettings()
		{
			var settings = ReadFile<SyncSettings>(SyncSettingsFileName, false);
			return settings;
		}

		public void SetSyncSettings(SyncSettings settings)
		{
			WriteFile(SyncSettingsFileName, settings);
		}
	}
}
