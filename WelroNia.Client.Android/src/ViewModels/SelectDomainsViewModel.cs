using System.Collections.Generic;
using WelroNia.WebDAV.Models;

namespace WelroNia.Client.Android.ViewModels
{
	/// <summary>
	/// The photo upload settings: each server with its check mark, and the cellular option.
	/// </summary>
	public class SelectDomainsViewModel
	{
		public List<DomainMark> Domains { get; set; }

		public bool IsEmpty { get; set; }

		public bool IsCellSyncAllowed { get; set; }
	}

	public class DomainMark
	{
		public DomainEntry Domain { get; set; }

		public bool IsSelected { get; set; }
	}
}
