/*
 * Promotion record with titles, descriptions and three image sizes stored per language, plus
 * ordering, view count and status. The *Show properties read
 * Helpers.Settings.GeneralSelectedLanguage on each access. They return the Thai member for the
 * exact value "Thai" and the English member otherwise, with no fallback when the chosen one is
 * missing. Each image is a PromotionImgModel that can carry a URL, base64 data or both.
 */
using System;

namespace LORVORIX.MobileCustomer.Models
{
    public class PromotionModel
    {
        /// <summary>
        /// Order, View and Status are nullable, so absent values stay null, while IsShowing is a
        /// plain bool that starts false.
        /// </summary>
        public long? Order { get; set; }
        public long? View { get; set; }

        public string TitleTh { get; set; }

        public string TitleEn { get; set; }
        
        public string DescriptionTh { get; set; }

        public string DescriptionEn { get; set; }
        public string Remark { get; set; }
        public bool? Status { get; set; }

        public bool IsShowing { get; set; }

        public PromotionImgModel ImgBigTh { get; set; }
        public PromotionImgModel ImgBigEn { get; set; }
        public PromotionImgModel ImgSmallTh { get; set; }
        public PromotionImgModel ImgSmallEn { get; set; }
        public PromotionImgModel ImgDetailTh { get; set; }
        public PromotionImgModel ImgDetailEn { get; set; }

        public DateTime? CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }

        public long Version { get; set; }

        public string Id { get; set; }
        /// <summary>
        /// Returns TitleTh or TitleEn. The empty initial value is always overwritten, so a missing
        /// title comes back as null, not as an empty string.
        /// </summary>
        public string TitleShow
        {
            get
            {
                string title = "";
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

        /// <summary>
        /// Same rule for DescriptionTh and DescriptionEn, so it can also return null.
        /// </summary>
        public string DescriptionShow
        {
            get
            {
                string description = "";
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    description = DescriptionTh;
                }
                else
                {
                    description = DescriptionEn;
                }

                return description;
            }
        }

        /// <summary>
        /// Returns ImgBigTh or ImgBigEn, which is null when that field is unset. Reading
        /// ImgBigShow.Url then throws NullReferenceException.
        /// </summary>
        public PromotionImgModel ImgBigShow
        {
            get
            {
                PromotionImgModel img = new PromotionImgModel();
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    img = ImgBigTh;
                }
                else
                {
                    img = ImgBigEn;
                }

                return img;
            }
        }

        /// <summary>
        /// Same selection and null behaviour for the small images.
        /// </summary>
        public PromotionImgModel ImgSmallShow
        {
            get
            {
                PromotionImgModel img = new PromotionImgModel();
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    img = ImgSmallTh;
                }
                else
                {
                    img = ImgSmallEn;
                }

                return img;
            }
        }

        /// <summary>
        /// Same selection and null behaviour for the detail images.
        /// </summary>
        public PromotionImgModel ImgDetailShow
        {
            get
            {
                PromotionImgModel img = new PromotionImgModel();
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    img = ImgDetailTh;
                }
                else
                {
                    img = ImgDetailEn;
                }

                return img;
            }
        }
    }

    /// <summary>
    /// Image reference with an optional URL and base64 content, a file name and file type, and a
    /// nullable long Type.
    /// </summary>
    public class PromotionImgModel
    {
        public string Url { get; set; }
        public string Base64 { get; set; }
        public string FileName { get; set; }
        public string FileType { get; set; }
        public long? Type { get; set; }
        public string Remark { get; set; }

        public DateTime? CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }

        public long Version { get; set; }
        public string Id { get; set; }
    }
}
