/*
 * SQLite row shape for a saved snapshot of home-screen content. It holds background and profile
 * image text, greeting and user name text, step, calorie and kilometre counts with their labels,
 * and an integer image field paired with a label for each menu tile. It has no behaviour of its
 * own; the SQLite library maps each public property to a column.
 */
using SQLite;

namespace LORVORIX.MobileCustomer.LocalDatabaseModel
{
    public class SaveHomeDataModel
    {
        /// <summary>
        /// SQLite assigns this key when a row is inserted, so callers need not set it.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int SaveHomeDataModelId { get; set; }
        public string SaveBGimg { get; set; }
        public string SaveProfileimg { get; set; }
        public string SaveLblHello { get; set; }
        public string SaveUserName { get; set; }
        public string SaveHeartimg { get; set; }

        public int SaveStepCount { get; set; }
        public string SaveLblStepCount { get; set; }
        public int SaveCal { get; set; }
        public string SaveLblCal { get; set; }
        public int SaveKm { get; set; }
        public string SaveLblKm { get; set; }
        /// <summary>
        /// The tile image fields from here down are integers, unlike the string image fields above,
        /// so they cannot hold a path or URL.
        /// </summary>
        public int SaveSummaryImg { get; set; }
        public string SaveSummaryLbl { get; set; }
        public int SavePolicyImg { get; set; }
        public string SavePolicyLbl { get; set; }
        public int SaveClaimImg { get; set; }
        public string SaveClaimLbl { get; set; }
        public int SaveAcceptImg { get; set; }
        public string SaveAcceptLbl { get; set; }
        public int SaveRewardImg { get; set; }
        public string SaveRewardLbl { get; set; }
        public int SaveWillnessImg { get; set; }
        public string SaveWillnessLbl { get; set; }
        public int SavePaymentImg { get; set; }
        public string SavePaymentLbl { get; set; }
        public int SaveEcommerceImg { get; set; }
        public string SaveEcommerceLbl { get; set; }
        public int SaveHealthMarketImg { get; set; }
        public string SaveHealthMarketLbl { get; set; }
    }
}
