/*
 * Request for adding files to a pending claim, naming the member, batch and case. Attachments
 * starts as an empty collection, so callers can add to it without creating one first.
 */
using System.Collections.ObjectModel;
namespace LORVORIX.MobileCustomer.Models
{
    public class ClaimPendingAttachmentRequestModel
    {
        public string MemberNo { get; set; }
        public string BatchNo { get; set; }
        public string CaseNo { get; set; }
        public ObservableCollection<AttachmentModel> Attachments { get; set; } = new ObservableCollection<AttachmentModel>();
    }


    public class AttachmentModel
    {
        public string Base64 { get; set; }

        public string Filename { get; set; }

        public string Filetype { get; set; }
    }

}
