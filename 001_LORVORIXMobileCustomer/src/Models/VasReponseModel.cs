/*
 * Holds one value-added-service entry: Thai and English titles, descriptions, image lists and file
 * attachments, plus a contact and a URL. Its Show properties pick the Thai or the English member
 * by comparing Helpers.Settings.GeneralSelectedLanguage with "Thai" on every read. Any other
 * value, including null, selects English. The class raises no change notifications, so a bound
 * view reflects a language switch only when it reads these properties again.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Models
{
    public class VasReponseModel
    {
        public VasReponseModel()
        {

        }

        public string TitleTh { get; set; }
        public string TitleEn { get; set; }

        public string DescriptionTh { get; set; }
        public string DescriptionEn { get; set; }

        public string Contact { get; set; }

        public ObservableCollection<FilesAttachmentModel> ImageAttachmentTh { get; set; }

        public ObservableCollection<FilesAttachmentModel> ImageAttachmentEn { get; set; }

        public FilesAttachmentModel FileAttachmentTh { get; set; }

        public FilesAttachmentModel FileAttachmentEn { get; set; }
        public string Url { get; set; }
        /// <summary>
        /// IsLastIndex is a plain flag; nothing in this class computes it from a list position.
        /// </summary>
        public bool IsLastIndex { get; set; }

        /// <summary>
        /// The empty starting value is always overwritten, so a null TitleTh or TitleEn is returned
        /// as null.
        /// </summary>
        public string TitleShow
        {
            get
            {
                var title = "";
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    title = TitleTh;
                }
                else
                {
                    title = TitleEn;
                }

                return title;
            }
        }

        public string DetailShow
        {
            get
            {
                var title = "";
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    title = DescriptionTh;
                }
                else
                {
                    title = DescriptionEn;
                }

                return title;
            }
        }
        
        /// <summary>
        /// Builds a new collection on each read, so items added to or removed from the result do
        /// not reach ImageAttachmentTh or ImageAttachmentEn. A null source list gives an empty
        /// collection, not null.
        /// </summary>
        public ObservableCollection<FilesAttachmentModel> ImageShowCollection
        {
            get
            {
                var data = new ObservableCollection<FilesAttachmentModel>();
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    if (ImageAttachmentTh != null)
                    {
                        // The second OrderBy becomes the primary key. Because LINQ's OrderBy is
                        // stable, the earlier CreatedDate ordering survives among equal Order
                        // values. For example, items with Order 1, 1, 0 come out as the Order 0
                        // item first, then the two Order 1 items oldest first.
                        data = new ObservableCollection<FilesAttachmentModel>(ImageAttachmentTh.OrderBy(o => o.CreatedDate).OrderBy(o => o.Order));
                    }
                }
                else
                {
                    if (ImageAttachmentEn != null)
                    {
                        data = new ObservableCollection<FilesAttachmentModel>(ImageAttachmentEn.OrderBy(o => o.CreatedDate).OrderBy(o => o.Order));
                    }
                }

                return data;
            }
        }
        /// <summary>
        /// True only when the current language's attachment exists and its Url is neither null nor
        /// whitespace. For example, a Thai attachment whose Url holds only spaces gives false.
        /// </summary>
        public bool HasFile
        {
            get
            {
                var v = false;

                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    if (FileAttachmentTh != null)
                    {
                        if (!String.IsNullOrWhiteSpace(FileAttachmentTh?.Url))
                        {
                            v = true;
                        }
                        else
                        {
                            v = false;
                        }
                    }
                    else
                    {
                        v = false;
                    }
                }
                else
                {
                    if (FileAttachmentEn != null)
                    {
                        if (!String.IsNullOrWhiteSpace(FileAttachmentEn?.Url))
                        {
                            v = true;
                        }
                        else
                        {
                            v = false;
                        }
                    }
                    else
                    {
                        v = false;
                    }
                }
                return v;
            }
        }
        
        /// <summary>
        /// The new FilesAttachmentModel is always replaced by one of the branches, so the result is
        /// null whenever the chosen language's attachment is null; check HasFile before using it.
        /// </summary>
        public FilesAttachmentModel FileShow
        {
            get
            {
                var v = new FilesAttachmentModel();

                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    v= FileAttachmentTh;
                }
                else
                {
                    v= FileAttachmentEn;
                }
                return v;
            }
        }
    }
}
