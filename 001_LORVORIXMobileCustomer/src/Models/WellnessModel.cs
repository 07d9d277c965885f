/*
 * Wellness content grouped by category. WellnessModel is a category with Thai and English names, a
 * header colour and a list of WellnessSubModel items. Each item has titles, descriptions, category
 * names, view and order counters, a status flag, and separate Thai and English lists of
 * WellnessAttachmentsModel. Every Show property reads Helpers.Settings.GeneralSelectedLanguage on
 * each access: it picks the Thai member only when the value equals "Thai" and the English member
 * otherwise. None of these classes raise change notifications, so bound views update after a
 * language change only when they read the properties again.
 */
using LORVORIX.MobileCustomer.Helpers;
using FFImageLoading.Work;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Models
{
    public class WellnessModel
    {
        public string Id { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public int Version { get; set; }

        public string CategoryNameTH { get; set; }
        public string CategoryNameEN { get; set; }
        public List<WellnessSubModel> Sub { get; set; }
        public string CategoryNameShow
        {
            get
            {
                var title = "";
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    title = CategoryNameTH;
                }
                else
                {
                    title = CategoryNameEN;
                }
                return title;
            }
        }

        /// <summary>
        /// Every category starts with the same colour parsed from this hex literal; a caller can
        /// assign a different Color to each instance.
        /// </summary>
        public Color HeaderBGColors { get; set; } = Color.FromHex("#150F96");
    }
    public class WellnessSubModel
    {
        public string Id { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public int Version { get; set; }
        public int View { get; set; }
        public int Order { get; set; }
        /// <summary>
        /// CatagoryID is a plain string; nothing here ties it to a WellnessModel.Id.
        /// </summary>
        public string CatagoryID { get; set; }
        public string TitleTH { get; set; }
        public string TitleEN { get; set; }
        public string CategoryNameTH { get; set; }
        public string CategoryNameEN { get; set; }
        public string DescriptionTH { get; set; }
        public string DescriptionEN { get; set; }
        public bool Status { get; set; }

        public ObservableCollection<WellnessAttachmentsModel> Attachments { get; set; }
        public ObservableCollection<WellnessAttachmentsModel> AttachmentsEn { get; set; }
        /// <summary>
        /// Returns the Url of the first attachment for the current language. The Xamarin.Forms
        /// implicit conversion from string turns it into an ImageSource, read as a URI when it is
        /// an absolute URI and as a file path otherwise. A null or empty list leaves the starting
        /// value in place.
        /// </summary>
        public ImageSource DefaultImage
        {
            get
            {
                var title = "";
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    if (Attachments != null && Attachments.Count > 0)
                    {
                        // Count > 0 was checked just above, so the first element is read. It is
                        // taken in list order, with no sorting by date or Type.
                        title = Attachments.FirstOrDefault().Url;
                    }
                }
                else
                {
                    // English reads use AttachmentsEn only; there is no fallback to the Thai list
                    // when the English list is empty.
                    if (AttachmentsEn != null && AttachmentsEn.Count > 0)
                    {
                        title = AttachmentsEn.FirstOrDefault().Url;
                    }
                }

                return title;
            }
        }

        public string TitleShow
        {
            get
            {
                var title = "";
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    title = TitleTH;
                }
                else
                {
                    title = TitleEN;
                }

                return title;
            }
        }

        public string CategoryNameShow
        {
            get
            {
                var title = "";
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    title = CategoryNameTH;
                }
                else
                {
                    title = CategoryNameEN;
                }

                return title;
            }
        }

        public string DescriptionShow
        {
            get
            {
                var title = "";
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    title = DescriptionTH;
                }
                else
                {
                    title = DescriptionEN;
                }

                return title;
            }
        }

    }
    public class WellnessAttachmentsModel
    {
        public string Id { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public int Version { get; set; }

        public string Url { get; set; }
        /// <summary>
        /// Base64 is a separate field from Url; DefaultImage reads only Url.
        /// </summary>
        public string Base64 { get; set; }
        public string FileName { get; set; }
        public string FileType { get; set; }
        public int Type { get; set; }
        public string Remark { get; set; }   
    }
}
