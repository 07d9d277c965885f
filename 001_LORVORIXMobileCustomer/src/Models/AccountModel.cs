/*
 * Holds member records returned by member inquiries. One shape carries general member data with
 * plan, status and policy details, and the other serves claim lookups with a list of policy
 * numbers. Both build a display name from their Thai and English name parts according to the
 * language stored in Helpers.Settings. Both also carry the same four bool flags, which no code
 * here reads or changes.
 */
using System;
using System.Collections.Generic;

namespace LORVORIX.MobileCustomer.Models
{
    /// <summary>
    /// General member inquiry result. Birth, effective and expiry dates are kept as strings and are
    /// not parsed here.
    /// </summary>
    public class MemberInquiryDataInfoResponseModel
    {
        public string InsuredType { get; set; }
        public string MemberNo { get; set; }
        public string MemberTitle { get; set; }
        public string MemberFirstNameEn { get; set; }
        public string MemberMiddleNameEn { get; set; }
        public string MemberLastNameEn { get; set; }
        public string MemberFirstNameTh { get; set; }
        public string MemberMiddleNameTh { get; set; }
        public string MemberLastNameTh { get; set; }
        public string MemberGender { get; set; }
        public string MemberBirthDate { get; set; }
        public string Nationality { get; set; }
        public string CampaignId { get; set; }
        public string PackageId { get; set; }
        public string PlanId { get; set; }
        public string PlanDetail { get; set; }
        public string ProcessStatus { get; set; }
        public string MemberEffDate { get; set; }
        public string MemberExpDate { get; set; }
        public string PolicyNo { get; set; }
        public string BusinessCategory { get; set; }
        public Policy MemberPolicy { get; set; }

        /// <summary>
        /// Joins first and last name in the selected language and falls back to the other language.
        /// The joined text always contains the space, so the fallback runs only when both parts are
        /// null, empty or whitespace. Example in Thai mode: with the Thai names missing and English
        /// first "A" and last "B", the result is "A B". Middle names are never used.
        /// </summary>
        public string NameShow
        {
            get
            {
                string visibleName = string.Empty;
                // Only the exact string "Thai" puts Thai first; any other value, including null,
                // takes the English branch.
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    visibleName = MemberFirstNameTh + " " + MemberLastNameTh;
                    if (string.IsNullOrWhiteSpace(visibleName))
                    {
                        visibleName = MemberFirstNameEn + " " + MemberLastNameEn;
                    }
                }
                else
                {
                    visibleName = MemberFirstNameEn + " " + MemberLastNameEn;
                    if (string.IsNullOrWhiteSpace(visibleName))
                    {
                        visibleName = MemberFirstNameTh + " " + MemberLastNameTh;
                    }
                }
                // Trim removes the separator when one part is missing, so a Thai first name alone
                // comes back without a trailing space. If all four parts are empty, the result is
                // an empty string.
                return visibleName.Trim();
            }
        }

        public bool CollapseFlag { get; set; }
        public bool IsUpImageVisible { get; set; }
        public bool IsLastIndex { get; set; }
        /// <summary>
        /// Starts true, while the other three flags start false.
        /// </summary>
        public bool IsDownImgVisible { get; set; } = true;
    }

    /// <summary>
    /// Claim-lookup variant without plan, status or date-range fields. PolicyNoList may hold
    /// several policy numbers for the one member.
    /// </summary>
    public class MemberInquiryForClaimResponseModel
    {
        public string MemberNo { get; set; }
        public string MemberTitle { get; set; }
        public string MemberFirstNameEn { get; set; }
        public string MemberMiddleNameEn { get; set; }
        public string MemberLastNameEn { get; set; }
        public string MemberFirstNameTh { get; set; }
        public string MemberMiddleNameTh { get; set; }
        public string MemberLastNameTh { get; set; }
        public string MemberGender { get; set; }
        public string MemberBirthDate { get; set; }
        public string Nationality { get; set; }
        public List<string> PolicyNoList { get; set; }

        /// <summary>
        /// Uses the same language and fallback rules as the NameShow of the general member model
        /// above.
        /// </summary>
        public string NameShow
        {
            get
            {
                string visibleName = string.Empty;
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    visibleName = MemberFirstNameTh + " " + MemberLastNameTh;
                    if (string.IsNullOrWhiteSpace(visibleName))
                    {
                        visibleName = MemberFirstNameEn + " " + MemberLastNameEn;
                    }
                }
                else
                {
                    visibleName = MemberFirstNameEn + " " + MemberLastNameEn;
                    if (string.IsNullOrWhiteSpace(visibleName))
                    {
                        visibleName = MemberFirstNameTh + " " + MemberLastNameTh;
                    }
                }
                return visibleName.Trim();
            }
        }

        public bool CollapseFlag { get; set; }
        public bool IsUpImageVisible { get; set; }
        public bool IsLastIndex { get; set; }
        public bool IsDownImgVisible { get; set; } = true;
    }
}
