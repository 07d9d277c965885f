/*
 * Models the claim status reply and decides how each claim is shown. ClaimStatusModel wraps
 * ClaimStatusResponseModel, whose ResponseDatas holds the Result list and a total count. Each
 * Result keeps the server fields as strings and adds read-only properties for display. Some pick
 * language-dependent text by Settings.GeneralSelectedLanguage; others pick colour, size, arrow
 * image and visibility values from claimStatus. Every getter recomputes on each read, so the shown
 * text follows the current language without reloading the data.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;
namespace LORVORIX.MobileCustomer.Models
{
    public class ClaimStatusModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        /// <summary>
        /// content holds the payload; the four fields above it form the same status envelope used
        /// by the other response models.
        /// </summary>
        public ClaimStatusResponseModel content { get; set; }
    }
    public class ClaimStatusResponseModel
    {
        public string responseCode { get; set; }
        public ResponseDatas responseData { get; set; }
        public string responseMsg { get; set; }
        public string transactionId { get; set; }
    }
    public class ResponseDatas
    {
        /// <summary>
        /// The returned claims; totalResult is a separate count and is not checked against this
        /// list here.
        /// </summary>
        public List<Result> results { get; set; }
        public int totalResult { get; set; }
    }
    /// <summary>
    /// One claim. Dates and amounts arrive as strings, and nothing in this class parses or formats
    /// them.
    /// </summary>
    public class Result 
    {
        public string accountNo { get; set; }
        public string admitDate { get; set; }
        public string bankName { get; set; }
        public string batchNo { get; set; }
        public string caseNo { get; set; }
        public string claimNo { get; set; }
        public string claimPaidToFlag { get; set; }
        public string claimStatus { get; set; }
        public string claimStatusEN { get; set; }
        public string claimStatusTH { get; set; }
        public string claimType { get; set; }
        public string dischargeDate { get; set; }
        public string discountAmt { get; set; }
        public string netPresentAmt { get; set; }
        public string paidAmt { get; set; }
        public string paidDate { get; set; }
        public string preAuthNo { get; set; }
        public string presentedAmt { get; set; }
        public string providerId { get; set; }
        public string providerTH { get; set; }
        public string providerEN { get; set; }
        public string nameClaimPaidTH { get; set; }
        public string nameClaimPaidEN { get; set; }
        public string receivedDate { get; set; }
        public object remark { get; set; }
        public string reserveNo { get; set; }
        public string treatmentDate { get; set; }
        public object ClaimClass { get; set; }
        public string ClaimTypeEn { get; set; }
        public string ClaimTypeTh { get; set; }
        public string MemberNo { get; set; }
        /// <summary>
        /// Returns ClaimTypeTh only when the language setting is exactly "Thai"; any other value,
        /// including null, gives ClaimTypeEn. BenefitTypeDescShow and nameClaimPaidShow choose
        /// their text by the same rule.
        /// </summary>
        public string ClaimTypeShow
        {
            get
            {
                string tmpValues = "";
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    tmpValues = this.ClaimTypeTh;

                }
                else
                {
                    tmpValues = this.ClaimTypeEn;
                }
                return tmpValues;
            }
        }
        public string BenefitTypeDescEn { get; set; }
        public string BenefitTypeDescTh { get; set; }
        public string BenefitTypeDescShow
        {
            get
            {
                string tmpValues = "";
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    tmpValues = this.BenefitTypeDescTh;

                }
                else
                {
                    tmpValues = this.BenefitTypeDescEn;
                }
                return tmpValues;
            }
        }
        public List<PolicyExpenseDetail> policyExpenseDetail { get; set; }
        /// <summary>
        /// Maps claimStatus to a hex colour string by exact, case-sensitive comparison. Any status
        /// other than the five listed, including null, falls through to the starting value, which
        /// is the same as for "Approve". A new status therefore gets the approved colour.
        /// </summary>
        public string BackGrdColor
        {
         get
            {
                string tmpValues = "#7ACB00";

                if (this.claimStatus == "Approve")
                {
                    tmpValues = "#7ACB00";
                }
                else if (this.claimStatus == "ClaimApprove")
                {
                    tmpValues = "#FF6600";
                }
                else if (this.claimStatus == "Reject")
                {
                    tmpValues = "#808887";
                }
                else if (this.claimStatus == "Pending")
                {
                    tmpValues = "#FFB617";
                }
                else if (this.claimStatus == "Processing")
                {
                    tmpValues = "#01C1D6";
                }
               
                return tmpValues;
            }

        }
        /// <summary>
        /// Returns "200" for Approve, ClaimApprove, Reject and any unlisted status, and "150" for
        /// Pending and Processing. RowHeight and ShowBox split the statuses the same way.
        /// </summary>
        public string FrameSize
        {
            get
            {
                string tmpValues = "200";

                if (this.claimStatus == "Approve")
                {
                    tmpValues = "200";
                }
                else if (this.claimStatus == "ClaimApprove")
                {
                    tmpValues = "200";
                }
                else if (this.claimStatus == "Reject")
                {
                    tmpValues = "200";
                }
                else if (this.claimStatus == "Pending")
                {
                    tmpValues = "150";
                }
                else if (this.claimStatus == "Processing")
                {
                    tmpValues = "150";
                }

                return tmpValues;
            }

        }
        /// <summary>
        /// Same split as FrameSize. For example, claimStatus "Pending" returns "110", but "pending"
        /// in lower case returns "160", because the comparison is ordinal and the lower-case form
        /// matches no branch.
        /// </summary>
        public string RowHeight
        {
            get
            {
                string tmpValues = "160";

                if (this.claimStatus == "Approve")
                {
                    tmpValues = "160";
                }
                else if (this.claimStatus == "ClaimApprove")
                {
                    tmpValues = "160";
                }
                else if (this.claimStatus == "Reject")
                {
                    tmpValues = "160";
                }
                else if (this.claimStatus == "Pending")
                {
                    tmpValues = "110";
                }
                else if (this.claimStatus == "Processing")
                {
                    tmpValues = "110";
                }

                return tmpValues;
            }

        }
        /// <summary>
        /// false only for Pending and Processing; true for every other status, including null.
        /// </summary>
        public bool ShowBox
        {
            get
            {
                bool tmpValues = true;

                if (this.claimStatus == "Approve")
                {
                    tmpValues = true;
                }
                else if (this.claimStatus == "ClaimApprove")
                {
                    tmpValues = true;
                }
                else if (this.claimStatus == "Reject")
                {
                    tmpValues = true;
                }
                else if (this.claimStatus == "Pending")
                {
                    tmpValues = false;
                }
                else if (this.claimStatus == "Processing")
                {
                    tmpValues = false;
                }

                return tmpValues;
            }

        }
        /// <summary>
        /// Picks providerTH or providerEN with the same exact "Thai" test.
        /// </summary>
        public string MedicalCare
        {
            get
            {
                string tmpValues = "";
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    tmpValues = this.providerTH;

                }
                else
                {
                    tmpValues = this.providerEN;
                }
                return tmpValues;
            }

        }
        /// <summary>
        /// Shows the localized status text, while the colour, size and arrow getters test the
        /// untranslated claimStatus.
        /// </summary>
        public string claimStatusShow
        {
            get
            {
                string tmpValues = "";
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    tmpValues = this.claimStatusTH;

                }
                else
                {
                    tmpValues = this.claimStatusEN;
                }
                return tmpValues;
            }

        }
        /// <summary>
        /// Returns one hex value for Reject and another for every other status;
        /// arrowClaimStatusShow below switches its image file name on the same test.
        /// </summary>
        public string TextColorClaimStatusShow
        {
            get
            {
                string tmpValues = "#150F96";
                if (this.claimStatus == "Reject")
                {
                    tmpValues = "#ffffff";

                }

                return tmpValues;
            }

        }
        /// <summary>
        /// Only "Reject" selects arrow.png; every other status, including null, gets bluearrow.png.
        /// </summary>
        public string arrowClaimStatusShow
        {
            get
            {
                string tmpValues = "bluearrow.png";
                if (this.claimStatus == "Reject")
                {
                    tmpValues = "arrow.png";

                }

                return tmpValues;
            }

        }
        public string nameClaimPaidShow
        {
            get
            {
                string tmpValues = "";
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    tmpValues = this.nameClaimPaidTH;

                }
                else
                {
                    tmpValues = this.nameClaimPaidEN;
                }
                return tmpValues;
            }

        }

        /// <summary>
        /// Starts as an empty list, so a Result built in code has no messages rather than a null
        /// list.
        /// </summary>
        public List<Message> message { get; set; } = new List<Message>();

        /// <summary>
        /// true only for a non-null list with at least one item; both null and an empty list give
        /// false.
        /// </summary>
        public bool HasMessage
        {
            get
            {
                bool tmpValues = false;

                if (this.message != null && this.message.Count > 0)
                {
                    tmpValues = true;
                }

                return tmpValues;
            }
        }
    }

    /// <summary>
    /// One expense line of a claim: benefit head and type, codes, policy number and sn, all strings
    /// except pendingCode.
    /// </summary>
    public class PolicyExpenseDetail
    {
        public string benefitHead { get; set; }
        public string benefitHeadDesc { get; set; }
        public string benefitType { get; set; }
        public string iDC10 { get; set; }
        public string iDC9 { get; set; }
        public object pendingCode { get; set; }
        public string policyNo { get; set; }
        public string sn { get; set; }
    }

    /// <summary>
    /// A claim message in Thai and English. messageShow is a plain settable field here, not derived
    /// from the language setting as the Result getters are.
    /// </summary>
    public class Message
    {
        public string messageTH { get; set; }
        public string messageEN { get; set; }
        public string messageShow { get; set; }
        public bool addDoc { get; set; }
        public bool isHasFile { get; set; }
        public int index { get; set; }
        /// <summary>
        /// Starts as an empty collection, so images can be added right away, and a bound list sees
        /// each addition.
        /// </summary>
        public ObservableCollection<ClaimStatusDocImageList> AttactmentList { get; set; } = new ObservableCollection<ClaimStatusDocImageList>();
    }
}
