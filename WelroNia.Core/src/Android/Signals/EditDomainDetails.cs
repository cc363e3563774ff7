/*
 * Signal that carries a server entry's title, domain and id, plus an optional user name and
 * password, for editing. The full constructor sets every property, and the shorter one fills in
 * the credentials. The parameterless constructor leaves all values at their defaults.
 */
namespace WelroNia.Core.Android.Signals
{
    using Mobile.Signaling.Base;
    using System;

    /// <summary>
    /// Signal for editing server details (also edits user name and password)
    /// </summary>
    public class EditDomainDetails : BaseSignal
    {
        /// <summary>
        /// Strings stay null and Id stays Guid.Empty until the setters are called.
        /// </summary>
        public EditDomainDetails() { }

        public EditDomainDetails(string title, string domain, Guid id, string userName, string password)
        {
            this.Title = title;
            this.Domain = domain;
            this.Id = id;
            this.UserName = userName;
            this.Password = password;
        }

        /// <summary>
        /// Passes empty strings, not null, as the user name and password to the full constructor.
        /// </summary>
        public EditDomainDetails(string title, string domain, Guid id)
            : this(title, domain, id, string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// Unique ID for edits
        /// </summary>
        public Guid Id { get; set; }

        public string Title { get; set; }

        public string Domain { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
