/*
 * Loyalty point models: point entries with language-aware names and formatted dates, a total
 * balance with its per-period breakdown, a loyalty number record, and breakdown rows whose Year is
 * derived from the expiry date.
 */
using System;
using System.Collections.ObjectModel;
namespace LORVORIX.MobileCustomer.Models
{
    public class PointModel
    {
        public string Id { get; set; }
        public Nullable<DateTime> CreatedDate { get; set; }
        public Nullable<DateTime> ModifiedDate { get; set; }
        public int Version { get; set; }
        public string Serial { get; set; }
        public int Balance { get; set; }
        public int InitialBalance { get; set; }
        public string LoyaltyID { get; set; }
        public bool Status { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string NameEn { get; set; }
        public string Description { get; set; }
        public string Unit { get; set; }
        public int Flag { get; set; }
        public string Category { get; set; }
        public string Url { get; set; }
        public string FlagNote { get; set; }
        public string Group { get; set; }
        public bool Active { get; set; }
        public string ProductID { get; set; }
        /// <summary>
        /// Thai mode returns Name. Other modes return NameEn unless it is null or whitespace, in
        /// which case they also return Name, so Name is the default in every case.
        /// </summary>
        public string NameShow
        {
            get
            {
                string nameShow = "";
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    nameShow = Name;
                }
                else
                {
                    nameShow = string.IsNullOrWhiteSpace(NameEn) ? Name : NameEn;
                }
                return nameShow;
            }
        }
        /// <summary>
        /// Formats the nullable CreatedDate through Helpers.Utils.GetDateTimeString.
        /// </summary>
        public string DateString
        {
            get
            {
                return Helpers.Utils.GetDateTimeString(CreatedDate);
            }
        }
        /// <summary>
        /// Shows only the magnitude, so a Balance of -150 displays as "150". Math.Abs throws
        /// OverflowException for int.MinValue.
        /// </summary>
        public string AbsoluteBalance
        {
            get
            {
                return Math.Abs(Balance).ToString();
            }
        }
        /// <summary>
        /// Defaults to the bag.png file name.
        /// </summary>
        public string Image { get; set; } = "bag.png";
    }

    public class PointLoyaltyModel
    {
        public int Balance { get; set; }
        public ObservableCollection<PointBalanceDetailModel> PointDetailList { get; set; }
    }

    public class PointLoyaltyIdentificationModel
    {
        public string LoyaltyNumber { get; set; }
        public bool LoyaltyNumberActive { get; set; }
    }

    public class PointBalanceDetailModel
    {
        public int Balance { get; set; }
        public Nullable<DateTime> EffectiveDate { get; set; }
        public Nullable<DateTime> ExpirationDate { get; set; }
        /// <summary>
        /// One more than the expiry year, so an expiry in year N gives N + 1. Reading .Value throws
        /// InvalidOperationException when ExpirationDate is null.
        /// </summary>
        public int Year { get { return ExpirationDate.Value.Year + 1; } }
    }
}
