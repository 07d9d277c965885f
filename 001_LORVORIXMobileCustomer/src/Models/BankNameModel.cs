/*
 * Describes one bank, with a display name that follows the app language setting.
 */
using LORVORIX.MobileCustomer.Helpers;
namespace LORVORIX.MobileCustomer.Models
{
    public class BankNameModel
    {
        public int Squence { get; set; }
        public string Code { get; set; }
        public string NameTh { get; set; }
        public string NameEn { get; set; }
        /// <summary>
        /// Computed on every read: returns NameTh when Settings.GeneralSelectedLanguage is exactly
        /// "Thai", and NameEn for any other value, including null.
        /// </summary>
        public string NameShow
        {
            get
            {
                string tmpBankName = "";
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    tmpBankName = this.NameTh;
                }
                else
                {
                    tmpBankName = this.NameEn;
                }
                return tmpBankName;
            }
        }
    }
}
