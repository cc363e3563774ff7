using System;

namespace WelroNia.Client.Android.ViewModels
{
	/// <summary>
	/// The server form's fields: title, address and credentials of one account.
	/// </summary>
	public class DomainViewModel
	{
		public DomainViewModel()
		{
		}

		public DomainViewModel(string title, string domain, Guid id, string userName, string password)
		{
			Title = title;
			Domain = domain;
			Id = id;
			UserName = userName;
			Password = password;
		}

		public Guid Id { get; set; }

		public string Title { get; set; }

		public string Domain { get; set; }

		public string UserName { get; set; }

		public string Password { get; set; }
	}
}
