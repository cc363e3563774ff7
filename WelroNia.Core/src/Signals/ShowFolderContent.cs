/*
 * Adds the source domain to the local folder-content signal. The relative path and the entries are
 * passed to the base constructor unchanged.
 */
namespace WelroNia.Core.Signals
{
    using WelroNia.Core.Signals.Local;
    using System.Collections.Generic;
    using WebDAV.Models;

    public sealed class ShowFolderContent : ShowLocalFolderContent
    {
        public ShowFolderContent(DomainEntry domain, string relativePath, List<FileSystemEntry> entries)
            :base(relativePath, entries)
        {
            this.Domain = domain;
        }

        public DomainEntry Domain { get; private set; }
    }
}
