/*
 * FAQ data grouped by category. FaqModel holds a category's Thai and English names and its entries
 * as FaqSubModel items in an ObservableCollection. Both classes choose display text from
 * Settings.GeneralSelectedLanguage on each read. FaqSubModel also carries per-entry view flags:
 * IsImgDown starts true, while IsImgUp and IsAnswerVisible start false.
 */
using System;
using Xamarin.Forms;
using Plugin.Settings;
using System.Collections.ObjectModel;
using LORVORIX.MobileCustomer.Helpers;

namespace LORVORIX.MobileCustomer.Models
{
    public class FaqModel
    {


        public string Id { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public long Version { get; set; }

        public string CategoryNameTh { get; set; }
        public string CategoryNameEn { get; set; }

        public ObservableCollection<FaqSubModel> Sub { get; set; }

        /// <summary>
        /// Returns CategoryNameTh only when the setting equals "Thai", and CategoryNameEn
        /// otherwise. The local variable shares the property's name and only holds the chosen text.
        /// </summary>
        public string TypeName
        {
            get
            {
                string TypeName = "";

                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    TypeName = this.CategoryNameTh;
                }
                else
                {
                    TypeName = this.CategoryNameEn;
                }

                return TypeName;
            }
        }

        /// <summary>
        /// Every instance starts with the same header colour parsed from a hex string, and it can
        /// be reassigned per category.
        /// </summary>
        public Color HeaderBGColors { get; set; } = Color.FromHex("#AFAFAF");

    }

    public class FaqSubModel
    {
        public string Id { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public long Version { get; set; }
        public long? Order { get; set; }
        public string CatagoryId { get; set; }
        public string TitleTh { get; set; }
        public string TitleEn { get; set; }
        public string CategoryNameTh { get; set; }
        public string CategoryNameEn { get; set; }
        public string DescriptionTh { get; set; }
        public string DescriptionEn { get; set; }
        public bool Status { get; set; }

        /// <summary>
        /// Topic and Description below follow the same rule: Thai text only for an exact "Thai"
        /// setting, English text otherwise.
        /// </summary>
        public string Topic
        {
            get
            {
                string tmpTopic = "";

                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    tmpTopic = this.TitleTh;
                }
                else
                {
                    tmpTopic = this.TitleEn;
                }
                return tmpTopic;
            }
        }
        public string Description
        {
            get
            {
                string tmpDescription = "";

                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    tmpDescription = this.DescriptionTh;
                }
                else
                {
                    tmpDescription = this.DescriptionEn;
                }
                return tmpDescription;
            }
        }

        public bool IsImgUp { get; set; }
        public bool IsImgDown { get; set; } = true;
        public bool IsAnswerVisible { get; set; }
    }
}
