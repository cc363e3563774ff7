/*
 * Signal to upload a stream as a file. The domain, path and name go to EntryAwareSignal, and only
 * the stream is kept here.
 */
namespace WelroNia.Core.Signals
{
    using EntryAware;
    using System.IO;
    using WebDAV.Models;

    public sealed class UploadFile : EntryAwareSignal
    {
        public UploadFile(DomainEntry domain, string relativePath, string fileName, Stream fileStream)
            : base(domain, relativePath, fileName)
        {
            this.FileStream = fileStream;
        }


        public Stream FileStream { get; internal set; }
    }
}
