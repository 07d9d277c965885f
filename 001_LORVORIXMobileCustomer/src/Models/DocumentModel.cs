/*
 * Describes a document entry with Thai and English titles and descriptions, ordering and category
 * values, and a list of attachments. Name picks TitleTH when Settings.GeneralSelectedLanguage is
 * exactly "Thai" and TitleEN otherwise, re-evaluated on each read. Each attachment can carry a URL
 * or Base64 content along with a file name and type. The attachment list starts out empty.
 */
using LORVORIX.MobileCustomer.Helpers;
using System;
using System.Collections.ObjectModel;

namespace LORVORIX.MobileCustomer.Models
{
    public class DocumentModel
    {
        public string Id { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public long Version { get; set; }
        public string DescriptionTH { get; set; }
        public string DescriptionEN { get; set; }
        public long? Order { get; set; }
        public string TitleTH { get; set; }
        public string TitleEN { get; set; }
        public long? CategoryType { get; set; }
        public bool Status { get; set; }
        public string Remark { get; set; }

        #region UI
        /// <summary>
        /// Computed on every read, so it follows a language change without being reset. Any setting
        /// other than "Thai", including null, gives TitleEN.
        /// </summary>
        public string Name
        {
            get
            {
                var str = "";
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    str = TitleTH;
                }
                else
                {
                    str = TitleEN;
                }
                return str;
            }
        }

        
        /// <summary>
        /// Initialised to an empty collection, so it is non-null until something assigns null.
        /// </summary>
        public ObservableCollection<DocumentAttachmentModel> Attachments { get; set; } = new ObservableCollection<DocumentAttachmentModel>();
        #endregion
    }
    /// <summary>
    /// Both Url and Base64 are present, so content may come by reference or inline.
    /// </summary>
    public class DocumentAttachmentModel
    {
        public string Id { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public long Version { get; set; }
        public string Url { get; set; }
        public string Base64 { get; set; }
        public string FileName { get; set; }
        public string FileType { get; set; }
        public long? Type { get; set; }
        public string Remark { get; set; }
    }
}
