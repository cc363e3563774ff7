/*
 * Holds one server's title, host and id for a row of the server list, and builds a DomainEntry
 * carrying the same three values.
 */
using System;
using WelroNia.WebDAV.Models;

namespace WelroNia.Client.Android.ViewModels
{
	/// <summary>
	/// One row of the server list.
	/// </summary>
	public class DomainEntryViewModel
	{
		public DomainEntryViewModel(string title, string domain, Guid id)
		{
			Title = title;
			Domain = domain;
			Id = id;
		}

		public string Title { get; private set; }

		public string Domain { get; private set; }

		public Guid Id { get; private set; }

		public DomainEntry ToDomainEntry()
		{
			return new DomainEntry { Id = Id, Title = Title, Domain = Domain };
		}
	}
}
