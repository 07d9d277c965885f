/*
 * Plain data shapes for attached images and files. AttachmentImageList and NewAttachmentImageList
 * declare the same five properties, so a value can be copied from one to the other field by field.
 * FilesAttachmentModel describes a stored file with nullable dates, a type and an order.
 */
using System;

namespace LORVORIX.MobileCustomer.Models
{
    public class AttachmentImageList
    {
        public string WaterMarkTxt { get; set; }
        public String AttachImage { get; set; }
        public bool IsCrossVisible { get; set; }
        public string AttachImageName { get; set; }
        public string AttachImageBase64 { get; set; }
    }

    public class NewAttachmentImageList
    {
        public string WaterMarkTxt { get; set; }
        public String AttachImage { get; set; }
        public bool IsCrossVisible { get; set; }
        public string AttachImageName { get; set; }
        public string AttachImageBase64 { get; set; }
    }

    public class FilesAttachmentModel
    {
        public string Id { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public int Version { get; set; }
        public string Url { get; set; }
        public string Base64 { get; set; }
        public string FileName { get; set; }
        public string FileType { get; set; }
        /// <summary>
        /// Nullable, so a file with no type or order can be told apart from one whose value is
        /// zero.
        /// </summary>
        public int? Type { get; set; }
        public string Remark { get; set; }
        public int? Order { get; set; }
    }
}
