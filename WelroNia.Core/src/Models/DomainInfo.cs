/*
 * Holds per-domain settings that SecureStorage stores as encrypted XML in a file named after the
 * domain's Id.
 */
using System.Collections.Generic;
using WelroNia.WebDAV.Models;

namespace WelroNia.Core.Models
{
	public sealed class DomainInfo
	{
		public string UserName { get; set; }

		public string Password { get; set; }

		public string DriveLetter { get; set; }

		public string LocalCachePath { get; set; }

		public bool AllowPhotoUploading { get; set; }

		/// <summary>
		/// This list is get-only, and XmlSerializer fills it by adding items.
		/// </summary>
		public List<Photo> UploadedPhotos
		{
			get
			{
				return uploadedPhotos;
			}
		}

		private readonly List<Photo> uploadedPhotos = new List<Photo>();
	}
}
