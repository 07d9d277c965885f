/*
 * News items for a what's-new feed. WhatsNewCollectionModel pairs one main item with a list of sub
 * items. Each WhatsNewModel holds Thai and English titles and descriptions, big, small and detail
 * images, and two pairs of link lists. Its Show properties, Links and DetailLinks take the Thai
 * member when Helpers.Settings.GeneralSelectedLanguage equals "Thai" and the English member
 * otherwise, checked on every read. LinkModel describes one link: its text, a language number, a
 * LinkTypes value next to a LinkType string, a URL, and a MobileAppMenuTypes value next to a
 * MobileAppMenu string.
 */
using System;
using System.Collections.ObjectModel;
using LORVORIX.MobileCustomer.Helpers;

namespace LORVORIX.MobileCustomer.Models
{
    public class WhatsNewCollectionModel
    {
        public WhatsNewModel Main { get; set; }
        public ObservableCollection<WhatsNewModel> Sub { get; set; }
    }
    public class WhatsNewModel
    {
        /// <summary>
        /// Order and View are nullable longs, so an absent value stays null instead of becoming 0.
        /// </summary>
        public long? Order { get; set; }
        public long? View { get; set; }
        public string TitleTh { get; set; }
        public string TitleEn { get; set; }

        public string TitleShow
        {
            get
            {
                var title="";
                if (Helpers.Settings.GeneralSelectedLanguage=="Thai")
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

        public string DescriptionTh { get; set; }
        public string DescriptionEn { get; set; }

        public string DescriptionShow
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
        public string Remark { get; set; }
        public bool? Status { get; set; }
        public bool IsShowing { get; set; }
        public WhatsNewImgModel ImgBigTh { get; set; }
        public WhatsNewImgModel ImgBigEn { get; set; }
        public WhatsNewImgModel ImgSmallTh { get; set; }
        public WhatsNewImgModel ImgSmallEn { get; set; }
        public WhatsNewImgModel ImgDetailTh { get; set; }
        public WhatsNewImgModel ImgDetailEn { get; set; }

        /// <summary>
        /// The new WhatsNewImgModel is always overwritten by one of the branches, so the result is
        /// null whenever the chosen language's image is null; callers must check for null.
        /// </summary>
        public WhatsNewImgModel ImgBigShow
        {
            get
            {
                var data = new WhatsNewImgModel();
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    data = ImgBigTh;
                }
                else
                {
                    data = ImgBigEn;
                }

                return data;
            }
        }

        /// <summary>
        /// Same selection as ImgBigShow over the small images, including a null result when the
        /// chosen image is null.
        /// </summary>
        public WhatsNewImgModel ImgSmallShow
        {
            get
            {
                var data = new WhatsNewImgModel();
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    data = ImgSmallTh;
                }
                else
                {
                    data = ImgSmallEn;
                }

                return data;
            }
        }

        /// <summary>
        /// Same selection as ImgBigShow over the detail images, including a null result when the
        /// chosen image is null.
        /// </summary>
        public WhatsNewImgModel ImgDetailShow
        {
            get
            {
                var data = new WhatsNewImgModel();
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    data = ImgDetailTh;
                }
                else
                {
                    data = ImgDetailEn;
                }

                return data;
            }
        }



        public DateTime? CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public long Version { get; set; }
        public string Id { get; set; }

        public ObservableCollection<LinkModel> LinksTh { get; set; }
        public ObservableCollection<LinkModel> LinksEn { get; set; }
                
        public ObservableCollection<LinkModel> DetailLinksTh { get; set; }
        public ObservableCollection<LinkModel> DetailLinksEn { get; set; }

        /// <summary>
        /// IsShowDetail and IsShowing are plain flags for callers to set; IsShowDetail starts
        /// false.
        /// </summary>
        public bool IsShowDetail { get; set; } = false;

        /// <summary>
        /// Returns the stored collection itself rather than a copy, so changes made through the
        /// result change LinksTh or LinksEn. The collection created first is thrown away, so the
        /// result is null when the chosen list is null.
        /// </summary>
        public ObservableCollection<LinkModel> Links
        {
            get
            {
                var data = new ObservableCollection<LinkModel>();
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    data = LinksTh;
                }
                else
                {
                    data = LinksEn;
                }

                return data;
            }
        }
        
        /// <summary>
        /// Same selection as Links, over DetailLinksTh and DetailLinksEn, with the same sharing and
        /// null behaviour.
        /// </summary>
        public ObservableCollection<LinkModel> DetailLinks
        {
            get
            {
                var data = new ObservableCollection<LinkModel>();
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    data = DetailLinksTh;
                }
                else
                {
                    data = DetailLinksEn;
                }

                return data;
            }
        }
        
    }

    /// <summary>
    /// WhatsNewImgModel adds no members to FilesAttachmentModel; it only gives the image properties
    /// their own type.
    /// </summary>
    public class WhatsNewImgModel : FilesAttachmentModel { }


    public class LinkModel
    {
        public string LinkText { get; set; }
        /// <summary>
        /// Lang is stored on each link; nothing here checks it against the Th or En list the link
        /// sits in.
        /// </summary>
        public int Lang { get; set; }
        /// <summary>
        /// Type and LinkType are independent properties, as are MobileAppMenuType and
        /// MobileAppMenu; setting one does not update the other.
        /// </summary>
        public LinkTypes Type { get; set; }
        public string LinkType { get; set; }
        public string LinkUrl { get; set; }
        public MobileAppMenuTypes MobileAppMenuType { get; set; }
        public string MobileAppMenu { get; set; }
    }
}
