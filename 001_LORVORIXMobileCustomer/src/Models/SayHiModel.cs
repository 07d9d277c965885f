/*
 * Describes an item with Thai and English titles plus order, view count, status, remark and
 * visibility fields. TitleShow picks the title for the app language in force each time it is read.
 */
using System;

namespace LORVORIX.MobileCustomer.Models
{
   public class SayHiModel
    {
        public string Id { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public int Version { get; set; }
        public int Order { get; set; }
        public int View { get; set; }
        public string TitleTH { get; set; }
        public string TitleEN { get; set; }
        public bool Status { get; set; }
        public string Remark { get; set; }
        public string Visibility { get; set; }


        public string TitleShow
        {
            get
            {
                string title = "";
                // Only the exact string "Thai" selects TitleTH; any other value, including null,
                // falls back to TitleEN, which may itself be null.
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
    }
}
