/*
 * Describes a banner with Thai and English titles, a view counter, an order and a status flag. Its
 * attachments sit in an ObservableCollection of BannerAttachmentModel, so a bound list sees items
 * being added or removed.
 */
using System;
using System.Collections.ObjectModel;

namespace LORVORIX.MobileCustomer.Models
{
    public class BannerModel
    {
        public string Id { get; set; }

        public DateTime? CreatedDate { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public long Version { get; set; }

        public long Order { get; set; }

        public long View { get; set; }

        public string TitleTh { get; set; }

        public string TitleEn { get; set; }

        public bool Status { get; set; }

        public string Remark { get; set; }

        public ObservableCollection<BannerAttachmentModel> Attachments { get; set; }
    }

    public class BannerAttachmentModel
    {
        public string Id { get; set; }

        public DateTime? CreatedDate { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public long Version { get; set; }

        public string Url { get; set; }

        /// <summary>
        /// Nullable while Version is not, so an attachment can arrive without a type.
        /// </summary>
        public long? Type { get; set; }

        public string Base64 { get; set; }

        public string FileType { get; set; }

        public string FileName { get; set; }

        public string Remark { get; set; }
    }
}
