/*
 * Signal naming the domain and photo whose upload progress is shown.
 */
namespace WelroNia.Core.Signals
{
    using Mobile.Signaling.Base;
    using WebDAV.Models;

    public class ShowPhotoUploadingProgress:BaseSignal
    {
        public DomainEntry Domain { get; set; }

        public Photo Photo { get; set; }
    }
}
