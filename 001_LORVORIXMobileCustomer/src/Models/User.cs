/*
 * Guide-book entries, and the request that asks for them by policy number and business category.
 * GuideBookModel picks a title and a file address by the language setting. It prefers the selected
 * language's attachment and falls back to the other language when the preferred one has no
 * non-whitespace Url. NameShow, FileShow and HasFile judge an attachment only by its Url. NameShow
 * therefore shows a title only for an attachment FileShow could open, and never for an entry
 * without a usable file.
 */
using System;

namespace LORVORIX.MobileCustomer.Models
{
    public class GuideBookModel
    {
        public string Id { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public int Version { get; set; }
        public string Url { get; set; }
        public int? Order { get; set; }
        public string TitleTH { get; set; }
        public string TitleEN { get; set; }
        public bool Status { get; set; }
        public string Remark { get; set; }
        public FilesAttachmentModel FileAttachmentTh { get; set; }
        public FilesAttachmentModel FileAttachmentEn { get; set; }

        /// <summary>
        /// Returns the title paired with the attachment FileShow would open. For example, with the
        /// Thai setting, a blank Th Url and a set En Url, it returns TitleEN. When neither Url is
        /// set it returns string.Empty, whereas FileShow returns null in that case. The title
        /// itself is not checked, so a null title can be returned.
        /// </summary>
        public string NameShow
        {
            get
            {
                string nameShow = string.Empty;

                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    if (FileAttachmentTh != null)
                    {
                        if (!string.IsNullOrWhiteSpace(FileAttachmentTh?.Url))
                        {
                            nameShow = TitleTH;

                            return nameShow;
                        }
                    }

                    if (FileAttachmentEn != null)
                    {
                        if (!string.IsNullOrWhiteSpace(FileAttachmentEn?.Url))
                        {
                            nameShow = TitleEN;

                            return nameShow;
                        }
                    }
                }
                else
                {
                    if (FileAttachmentEn != null)
                    {
                        if (!string.IsNullOrWhiteSpace(FileAttachmentEn?.Url))
                        {
                            nameShow = TitleEN;

                            return nameShow;
                        }
                    }


                    if (FileAttachmentTh != null)
                    {
                        if (!string.IsNullOrWhiteSpace(FileAttachmentTh?.Url))
                        {
                            nameShow = TitleTH;

                            return nameShow;
                        }
                    }
                }

                return nameShow;
            }
        }

        /// <summary>
        /// True when at least one attachment has a non-whitespace Url, whatever the language.
        /// Whenever this is true, FileShow returns a non-null address.
        /// </summary>
        public bool HasFile
        {
            get
            {
                bool hasFile = false;

                if ((FileAttachmentTh != null && !string.IsNullOrWhiteSpace(FileAttachmentTh?.Url)) || (FileAttachmentEn != null && !string.IsNullOrWhiteSpace(FileAttachmentEn?.Url)))
                {
                    hasFile = true;
                }
                else
                {
                    hasFile = false;
                }

                return hasFile;
            }
        }

        /// <summary>
        /// Same preference order as NameShow, but returns the Url instead of the title. Returns
        /// null when neither attachment has a non-whitespace Url. For example, with a non-Thai
        /// setting, a null FileAttachmentEn and a set Th Url, it returns the Th Url.
        /// </summary>
        public string FileShow
        {
            get
            {
                string fileShow = null;

                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    if (FileAttachmentTh != null)
                    {
                        if (!string.IsNullOrWhiteSpace(FileAttachmentTh?.Url))
                        {
                            fileShow = FileAttachmentTh.Url;
                        }
                        else if (FileAttachmentEn != null)
                        {
                            if (!string.IsNullOrWhiteSpace(FileAttachmentEn?.Url))
                            {
                                fileShow = FileAttachmentEn.Url;
                            }
                        }
                    }
                    else if (FileAttachmentEn != null)
                    {
                        if (!string.IsNullOrWhiteSpace(FileAttachmentEn?.Url))
                        {
                            fileShow = FileAttachmentEn.Url;
                        }
                    }
                }
                else
                {
                    if (FileAttachmentEn != null)
                    {
                        if (!string.IsNullOrWhiteSpace(FileAttachmentEn?.Url))
                        {
                            fileShow = FileAttachmentEn.Url;
                        }
                        else if (FileAttachmentTh != null)
                        {
                            if (!string.IsNullOrWhiteSpace(FileAttachmentTh?.Url))
                            {
                                fileShow = FileAttachmentTh.Url;
                            }
                        }
                    }
                    else if (FileAttachmentTh != null)
                    {
                        if (!string.IsNullOrWhiteSpace(FileAttachmentTh?.Url))
                        {
                            fileShow = FileAttachmentTh.Url;
                        }
                    }
                }

                return fileShow;
            }
        }
    }

    public class GuideBookRequestModel
    {
        public string PolicyNo { get; set; }
        public string BusinessCategory { get; set; }
    }
}
