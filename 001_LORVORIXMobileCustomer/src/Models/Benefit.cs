/*
 * Turns one benefit record, with its Thai and English fields and its nested claim, remaining and
 * combine-type lists, into display rows. Row text follows
 * Helpers.Settings.GeneralSelectedLanguage, and row background colours alternate. BenifitsMaximum,
 * BenifitsTypeCombineList and BenifitsClaimList rebuild their results on every read, so a change
 * of language or fill setting shows up on the next read with no refresh step.
 * BenifitsTypeCombineList reads HasBenifitMaximum to carry the colour alternation on after the
 * maximum block. Under the "PolicyCategory.BAU" fill setting, BenifitsClaimList reads this
 * object's FillColor, so FillColor has to be assigned first. ClaimValue, ClaimCombineTypeValue,
 * BenifitClaimValue and BenifitRemainingValue are the row shapes these getters produce.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Models
{
    /// <summary>
    /// One benefit as received, plus read-only properties that build localized rows from it. Every
    /// language check compares against exactly "Thai". Any other value, including null, selects the
    /// English fields.
    /// </summary>
    public class Benefit
    {
        /// <summary>
        /// Appended in parentheses by BenifitType.
        /// </summary>
        public string benefitId { get; set; }
        public string benefitTypeEn { get; set; }
        public string benefitTypeTh { get; set; }
        /// <summary>
        /// Sub-headings that BenifitsClaimList turns into rows. A non-empty list is also what makes
        /// HasBenifitHead true.
        /// </summary>
        public List<BenefitHead> benefitHead { get; set; }
        /// <summary>
        /// Caption of the maximum block in Thai. BenifitsMaximum chooses this or claimParamsEN by
        /// language.
        /// </summary>
        public string claimParamsTH { get; set; }
        public string claimParamsEN { get; set; }
        /// <summary>
        /// Caption for the remaining section of the maximum block. BenifitsMaximum chooses the
        /// English or Thai field.
        /// </summary>
        public string benefitRemainingEn { get; set; }
        public string benefitRemainingTh { get; set; }
        /// <summary>
        /// Top-level claim parameters. Only a non-null, non-empty list makes HasBenifitMaximum true
        /// and lets BenifitsMaximum fill anything in.
        /// </summary>
        public List<ClaimParam> claimParams { get; set; }
        /// <summary>
        /// Remaining amounts of the maximum block. BenifitsMaximum iterates this list only when
        /// claimParams is non-empty.
        /// </summary>
        public List<BenefitRemaining> benefitRemaining { get; set; }
        /// <summary>
        /// Combine-type entries that BenifitsTypeCombineList turns into rows, one per entry.
        /// </summary>
        public List<BenefitCombineBenefitType> combineBenefitType { get; set; }
        public string includedIN { get; set; }
        /// <summary>
        /// Included-in text. IncludedValues, HasIncludes and the BenifitIncludeInText of the
        /// maximum block pick the English or Thai field by language.
        /// </summary>
        public string includedEn { get; set; }
        public string includedTh { get; set; }
        public string MandaVolun { get; set; }
        /// <summary>
        /// This class never reads or writes this flag, and it does not touch the visibility flags
        /// below either.
        /// </summary>
        public bool IsItemOpened { get; set; }

        /// <summary>
        /// Localized type name followed by the id in parentheses. For example, benefitTypeEn
        /// "Dental" with benefitId "D01" and a non-Thai setting gives "Dental (D01)". A null name
        /// leaves " (D01)", because string concatenation treats null as empty.
        /// </summary>
        public string BenifitType
        {
            get
            {
                string benefitType = string.Empty;

                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    benefitType = benefitTypeTh + " (" + benefitId + ")";
                }
                else
                {
                    benefitType = benefitTypeEn + " (" + benefitId + ")";
                }

                return benefitType;
            }
        }

        /// <summary>
        /// Starts as true, while IsUpImageVisible starts as false.
        /// </summary>
        public bool IsDownImgVisible { get; set; } = true;
        public bool IsUpImageVisible { get; set; }
        public bool IsBenifitHead { get; set; }

        /// <summary>
        /// Builds one ClaimValue for the benefit's own limits, with fill colour #FFFFFF. When
        /// claimParams is null or empty, the returned object has null text and null lists rather
        /// than empty ones. Its HasBenefitClaim and HasBenefitRemaining therefore report false.
        /// </summary>
        public ClaimValue BenifitsMaximum
        {
            get
            {
                ClaimValue benifitsMaximum = new ClaimValue();

                if (claimParams != null)
                {
                    if (claimParams.Count > 0)
                    {
                        // An exception thrown while filling is caught and discarded. The object as
                        // filled so far is still returned, so a failure in the remaining loop
                        // leaves the claim part intact.
                        try
                        {
                            string benifitClaimText = string.Empty;

                            string includedIn = string.Empty;

                            if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                            {
                                benifitClaimText = claimParamsTH;

                                includedIn = includedTh;
                            }
                            else
                            {
                                benifitClaimText = claimParamsEN;

                                includedIn = includedEn;
                            }

                            // Fixed colour. BenifitsTypeCombineList starts its alternation one
                            // step later so its first row differs from this one.
                            benifitsMaximum.FillColor = "#FFFFFF";
                            benifitsMaximum.BenifitClaimText = benifitClaimText;
                            benifitsMaximum.BenifitIncludeInText = includedIn;
                            benifitsMaximum.BenifitClaimValueList = new List<BenifitClaimValue>();

                            // Each claim parameter yields one entry in source order. When
                            // paramValue has text the entry is "value name": for example "2,000"
                            // and "THB/visit" give "2,000 THB/visit". Otherwise the entry is the
                            // name alone.
                            foreach (ClaimParam cParam in claimParams)
                            {
                                BenifitClaimValue claimValue = new BenifitClaimValue();

                                string benifitClaimValue;

                                if (!string.IsNullOrEmpty(cParam.paramValue))
                                {
                                    if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                                    {
                                        benifitClaimValue = cParam.paramValue + " " + cParam.paramNameTh;
                                    }
                                    else
                                    {
                                        benifitClaimValue = cParam.paramValue + " " + cParam.paramNameEn;
                                    }

                                    claimValue.ClaimValue = benifitClaimValue;

                                    benifitsMaximum.BenifitClaimValueList.Add(claimValue);
                                }
                                else
                                {
                                    if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                                    {
                                        benifitClaimValue = cParam.paramNameTh;
                                    }
                                    else
                                    {
                                        benifitClaimValue = cParam.paramNameEn;
                                    }

                                    claimValue.ClaimValue = benifitClaimValue;

                                    benifitsMaximum.BenifitClaimValueList.Add(claimValue);
                                }
                            }

                            // The local string here shadows the benefitRemaining list field. That
                            // is why the loop below names the field through this.
                            string benefitRemaining = string.Empty;

                            if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                            {
                                benefitRemaining = benefitRemainingTh;
                            }
                            else
                            {
                                benefitRemaining = benefitRemainingEn;
                            }

                            benifitsMaximum.BenifitRemainingText = benefitRemaining;
                            benifitsMaximum.BenifitRemainingValueList = new List<BenifitRemainingValue>();

                            // Unlike the claim loop, a remaining entry whose value is null or
                            // empty is dropped instead of being shown by its name.
                            foreach (BenefitRemaining bParam in this.benefitRemaining)
                            {
                                BenifitRemainingValue remainingValue = new BenifitRemainingValue();

                                string benifitReamingTheValue = string.Empty;

                                if (!string.IsNullOrEmpty(bParam.benefitRemainingValue))
                                {
                                    if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                                    {
                                        benifitReamingTheValue = bParam.benefitRemainingValue + " " + bParam.benefitRemainingNameTh;
                                    }
                                    else
                                    {
                                        benifitReamingTheValue = bParam.benefitRemainingValue + " " + bParam.benefitRemainingNameEn;
                                    }

                                    remainingValue.RemainingValue = benifitReamingTheValue;

                                    benifitsMaximum.BenifitRemainingValueList.Add(remainingValue);
                                }
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                }

                return benifitsMaximum;
            }
        }

        /// <summary>
        /// Builds one row per combineBenefitType entry, keeping their order. Each row carries a
        /// localized caption, limit text and remaining text, and two value lists built like the
        /// maximum block. A null or empty source gives an empty list. An exception partway returns
        /// only the rows finished before it.
        /// </summary>
        public List<ClaimCombineTypeValue> BenifitsTypeCombineList
        {
            get
            {
                List<ClaimCombineTypeValue> benifitsCombineTypeList = new List<ClaimCombineTypeValue>();

                // The counter starts at 2 when the maximum block exists, so that block's #FFFFFF
                // is followed by #F5F5F5. With rows A and B that gives #F5F5F5 then #FFFFFF.
                // Without a maximum block A gets #FFFFFF and B gets #F5F5F5.
                int rowCount = 1;

                if (HasBenifitMaximum)
                {
                    rowCount = 2;
                }

                if (combineBenefitType != null)
                {
                    if (combineBenefitType.Count > 0)
                    {
                        try
                        {
                            foreach (var item in combineBenefitType)
                            {
                                ClaimCombineTypeValue benifitsTypeCombine = new ClaimCombineTypeValue();

                                string combineText = string.Empty;
                                string combineLimit = string.Empty;
                                string combineRemaining = string.Empty;

                                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                                {
                                    combineText = item.benefitCombineTypeTh;
                                    combineLimit = item.benefitLimitTypeTh;
                                    combineRemaining = item.benefitRemainingTypeTh;
                                }
                                else
                                {
                                    combineText = item.benefitCombineTypeEn;
                                    combineLimit = item.benefitLimitTypeEn;
                                    combineRemaining = item.benefitRemainingTypeEn;
                                }

                                // An odd counter gives #FFFFFF and an even counter gives #F5F5F5.
                                benifitsTypeCombine.FillColor = ((rowCount % 2) != 0) ? "#FFFFFF" : "#F5F5F5";

                                benifitsTypeCombine.BenifitTypeCombineText = combineText;
                                benifitsTypeCombine.BenifitTypeClaimCombineLimitText = combineLimit;
                                benifitsTypeCombine.BenifitTypeClaimCombineRemainingText = combineRemaining;

                                // Both lists are always created, so every returned row has
                                // non-null lists, though they may be empty.
                                benifitsTypeCombine.BenifitTypeClaimValueLimitList = new List<BenifitClaimValue>();
                                benifitsTypeCombine.BenifitTypeClaimValueRemainingList = new List<BenifitClaimValue>();

                                // A null LimitCombineType or RemainingCombineType throws here. The
                                // catch below then ends the loop, and only the earlier rows are
                                // returned.
                                foreach (ClaimParam cParam in item.LimitCombineType)
                                {
                                    BenifitClaimValue claimValue = new BenifitClaimValue();

                                    string benifitClaimValue = string.Empty;

                                    if (!string.IsNullOrEmpty(cParam.paramValue))
                                    {
                                        if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                                        {
                                            benifitClaimValue = cParam.paramValue + " " + cParam.paramNameTh;
                                        }
                                        else
                                        {
                                            benifitClaimValue = cParam.paramValue + " " + cParam.paramNameEn;
                                        }

                                        claimValue.ClaimValue = benifitClaimValue;

                                        benifitsTypeCombine.BenifitTypeClaimValueLimitList.Add(claimValue);
                                    }
                                    else
                                    {
                                        if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                                        {
                                            benifitClaimValue = cParam.paramNameTh;
                                        }
                                        else
                                        {
                                            benifitClaimValue = cParam.paramNameEn;
                                        }

                                        claimValue.ClaimValue = benifitClaimValue;

                                        benifitsTypeCombine.BenifitTypeClaimValueLimitList.Add(claimValue);
                                    }
                                }

                                // Remaining values here are ClaimParam entries. Unlike the maximum
                                // block, an empty value still produces an entry that holds the
                                // name alone.
                                foreach (ClaimParam bParam in item.RemainingCombineType)
                                {
                                    BenifitClaimValue remainingValue = new BenifitClaimValue();

                                    string benifitReamingTheValue = string.Empty;

                                    if (!string.IsNullOrEmpty(bParam.paramValue))
                                    {
                                        if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                                        {
                                            benifitReamingTheValue = bParam.paramValue + " " + bParam.paramNameTh;
                                        }
                                        else
                                        {
                                            benifitReamingTheValue = bParam.paramValue + " " + bParam.paramNameEn;
                                        }

                                        remainingValue.ClaimValue = benifitReamingTheValue;

                                        benifitsTypeCombine.BenifitTypeClaimValueRemainingList.Add(remainingValue);
                                    }
                                    else
                                    {
                                        if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                                        {
                                            benifitReamingTheValue = bParam.paramNameTh;
                                        }
                                        else
                                        {
                                            benifitReamingTheValue = bParam.paramNameEn;
                                        }

                                        remainingValue.ClaimValue = benifitReamingTheValue;

                                        benifitsTypeCombine.BenifitTypeClaimValueRemainingList.Add(remainingValue);
                                    }
                                }

                                // The counter advances only after a row is fully built, just
                                // before the row is added.
                                rowCount++;

                                benifitsCombineTypeList.Add(benifitsTypeCombine);
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                }

                return benifitsCombineTypeList;
            }
        }

        /// <summary>
        /// Builds one ClaimValue row per benefit head, in order, each with a background and text
        /// colours. A head with a non-null no keeps its row only under the "PolicyCategory.LHB"
        /// fill setting. Such a row gets #D21404 for its heading and values. Other rows get "Black"
        /// for the heading and #150F96 for values.
        /// </summary>
        public List<ClaimValue> BenifitsClaimList
        {
            get
            {
                List<ClaimValue> benifitsClaimList = new List<ClaimValue>();

                int rowCount = 1;

                // flag stays true until the first BAU row is coloured. From then on, fillColorTemp
                // holds the last colour given, so each later row takes the other one.
                bool flag = true;

                string fillColorTemp = "";

                if (benefitHead != null)
                {
                    if (benefitHead.Count > 0)
                    {
                        try
                        {
                            foreach (var item in benefitHead)
                            {
                                // The skip happens before rowCount moves, so skipped heads leave
                                // no gap in the non-BAU alternation.
                                if (Helpers.Settings.GeneralFillColor != "PolicyCategory.LHB")
                                {
                                    if (item.no != null)
                                    {
                                        continue;
                                    }
                                }

                                ClaimValue benifitsClaim = new ClaimValue();

                                string benifitClaimText = string.Empty;
                                string includedIn = string.Empty;

                                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                                {
                                    benifitClaimText = item.benefitHeadTh;
                                    includedIn = item.includedTh;
                                }
                                else
                                {
                                    benifitClaimText = item.benefitHeadEn;
                                    includedIn = item.includedEn;
                                }

                                // Under "PolicyCategory.BAU" the first row takes the opposite of
                                // this benefit's FillColor, and later rows alternate from there.
                                // With FillColor #F5F5F5, three rows get #FFFFFF, #F5F5F5,
                                // #FFFFFF. With any other FillColor, including null, no branch
                                // matches, flag never turns false, and every row's FillColor stays
                                // null.
                                if (Helpers.Settings.GeneralFillColor == "PolicyCategory.BAU")
                                {
                                    if (FillColor == "#F5F5F5" && flag != false)
                                    {
                                        benifitsClaim.FillColor = "#FFFFFF";

                                        fillColorTemp = "#FFFFFF";

                                        flag = false;
                                    }
                                    else if (FillColor == "#FFFFFF" && flag != false)
                                    {
                                        benifitsClaim.FillColor = "#F5F5F5";

                                        flag = false;

                                        fillColorTemp = "#F5F5F5";
                                    }
                                    else if (fillColorTemp == "#FFFFFF" && flag == false)
                                    {
                                        benifitsClaim.FillColor = "#F5F5F5";

                                        fillColorTemp = "#F5F5F5";
                                    }
                                    else if (fillColorTemp == "#F5F5F5" && flag == false)
                                    {
                                        benifitsClaim.FillColor = "#FFFFFF";
                                        fillColorTemp = "#FFFFFF";
                                    }
                                }
                                else
                                {
                                    // Other settings colour by position among the rows actually
                                    // added: #FFFFFF first, then #F5F5F5, and so on.
                                    benifitsClaim.FillColor = (rowCount % 2) != 0 ? "#FFFFFF" : "#F5F5F5";
                                }

                                benifitsClaim.BenifitClaimText = benifitClaimText;
                                benifitsClaim.BenifitClaimTextColor = item.no != null ? "#D21404" : "Black";
                                benifitsClaim.BenifitIncludeInText = includedIn;
                                // The value lists are always created, so HasBenefitClaim and
                                // HasBenefitRemaining depend only on how many entries are added.
                                benifitsClaim.BenifitClaimValueList = new List<BenifitClaimValue>();

                                // Formatting matches BenifitsMaximum: "value name", or the name
                                // alone when the value is empty. Each entry also gets the row's
                                // highlight colour.
                                foreach (ClaimParam cParam in item.claimParams)
                                {
                                    BenifitClaimValue claimValue = new BenifitClaimValue();

                                    string benifitClaimValue;

                                    if (!string.IsNullOrEmpty(cParam.paramValue))
                                    {
                                        if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                                        {
                                            benifitClaimValue = cParam.paramValue + " " + cParam.paramNameTh;
                                        }
                                        else
                                        {
                                            benifitClaimValue = cParam.paramValue + " " + cParam.paramNameEn;
                                        }

                                        claimValue.ClaimValue = benifitClaimValue;

                                        claimValue.ClaimValueTextColor = item.no != null ? "#D21404" : "#150F96";

                                        benifitsClaim.BenifitClaimValueList.Add(claimValue);
                                    }
                                    else
                                    {
                                        if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                                        {
                                            benifitClaimValue = cParam.paramNameTh;
                                        }
                                        else
                                        {
                                            benifitClaimValue = cParam.paramNameEn;
                                        }

                                        claimValue.ClaimValue = benifitClaimValue;

                                        claimValue.ClaimValueTextColor = item.no != null ? "#D21404" : "#150F96";

                                        benifitsClaim.BenifitClaimValueList.Add(claimValue);
                                    }
                                }

                                string benefitRemaining = string.Empty;

                                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                                {
                                    benefitRemaining = item.benefitRemainingTh;
                                }
                                else
                                {
                                    benefitRemaining = item.benefitRemainingEn;
                                }

                                benifitsClaim.BenifitRemainingText = benefitRemaining;
                                benifitsClaim.BenifitRemainingValueList = new List<BenifitRemainingValue>();

                                // As in BenifitsMaximum, entries with a null or empty value are
                                // left out.
                                foreach (BenefitRemaining bParam in item.benefitRemaining)
                                {
                                    BenifitRemainingValue remainingValue = new BenifitRemainingValue();

                                    string benifitReamingTheValue = string.Empty;

                                    if (!string.IsNullOrEmpty(bParam.benefitRemainingValue))
                                    {
                                        if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                                        {
                                            benifitReamingTheValue = bParam.benefitRemainingValue + " " + bParam.benefitRemainingNameTh;
                                        }
                                        else
                                        {
                                            benifitReamingTheValue = bParam.benefitRemainingValue + " " + bParam.benefitRemainingNameEn;
                                        }

                                        remainingValue.RemainingValue = benifitReamingTheValue;

                                        remainingValue.RemainingValueTextColor = item.no != null ? "#D21404" : "#150F96";

                                        benifitsClaim.BenifitRemainingValueList.Add(remainingValue);
                                    }
                                }

                                rowCount++;

                                benifitsClaimList.Add(benifitsClaim);
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                }

                return benifitsClaimList;
            }
        }

        /// <summary>
        /// Background of this benefit's own block. BenifitsClaimList reads it only under the BAU
        /// fill setting.
        /// </summary>
        public string FillColor { get; set; }

        /// <summary>
        /// Returns the selected language's included text whenever either language has
        /// non-whitespace text, turning null into an empty string. The three branches on
        /// benefitHead do the same thing, so benefitHead does not affect the result. If only
        /// includedTh has text and the setting is not Thai, the result is includedEn, which can be
        /// empty or whitespace.
        /// </summary>
        public string IncludedValues
        {
            get
            {
                string includeValues = string.Empty;

                if (benefitHead != null)
                {
                    if (benefitHead.Count > 0)
                    {
                        if (!string.IsNullOrWhiteSpace(includedEn) || !string.IsNullOrWhiteSpace(includedTh))
                        {
                            if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                            {
                                includeValues = includedTh == null ? string.Empty : includedTh;
                            }
                            else
                            {
                                includeValues = includedEn == null ? string.Empty : includedEn;
                            }
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(includedEn) || !string.IsNullOrWhiteSpace(includedTh))
                        {
                            if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                            {
                                includeValues = includedTh == null ? string.Empty : includedTh;
                            }
                            else
                            {
                                includeValues = includedEn == null ? string.Empty : includedEn;
                            }
                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(includedEn) || !string.IsNullOrWhiteSpace(includedTh))
                    {
                        if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                        {
                            includeValues = includedTh == null ? string.Empty : includedTh;
                        }
                        else
                        {
                            includeValues = includedEn == null ? string.Empty : includedEn;
                        }
                    }
                }

                return includeValues;
            }
        }

        /// <summary>
        /// True only when claimParams is non-null and non-empty. BenifitsTypeCombineList uses it to
        /// choose its starting row colour.
        /// </summary>
        public bool HasBenifitMaximum
        {
            get
            {
                bool hasBenifitMaximum = false;

                if (claimParams != null)
                {
                    if (claimParams.Count > 0)
                    {
                        hasBenifitMaximum = true;
                    }
                    else
                    {
                        hasBenifitMaximum = false;
                    }
                }
                else
                {
                    hasBenifitMaximum = false;
                }

                return hasBenifitMaximum;
            }
        }

        /// <summary>
        /// True only when benefitHead is non-null and non-empty.
        /// </summary>
        public bool HasBenifitHead
        {
            get
            {
                bool hasBenifitHead = false;

                if (benefitHead != null)
                {
                    if (benefitHead.Count > 0)
                    {
                        hasBenifitHead = true;
                    }
                    else
                    {
                        hasBenifitHead = false;
                    }
                }
                else
                {
                    hasBenifitHead = false;
                }

                return hasBenifitHead;
            }
        }

        /// <summary>
        /// True when includedEn or includedTh has any non-whitespace text. Every branch on
        /// benefitHead gives the same answer.
        /// </summary>
        public bool HasIncludes
        {
            get
            {
                bool hasIncludes = false;

                if (benefitHead != null)
                {
                    if (benefitHead.Count > 0)
                    {
                        if (!string.IsNullOrWhiteSpace(includedEn) || !string.IsNullOrWhiteSpace(includedTh))
                        {
                            hasIncludes = true;
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(includedEn) || !string.IsNullOrWhiteSpace(includedTh))
                        {
                            hasIncludes = true;
                        }
                        else
                        {
                            hasIncludes = false;
                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(includedEn) || !string.IsNullOrWhiteSpace(includedTh))
                    {
                        hasIncludes = true;
                    }
                    else
                    {
                        hasIncludes = false;
                    }
                }

                return hasIncludes;
            }
        }
    }

    /// <summary>
    /// One combined benefit type as received. It has bilingual captions for the type, its limit and
    /// its remaining amount, and the two parameter lists that BenifitsTypeCombineList turns into
    /// value entries.
    /// </summary>
    public class BenefitCombineBenefitType
    {
        public string benefitCombineTypeId { get; set; }
        public string benefitCombineTypeEn { get; set; }
        public string benefitCombineTypeTh { get; set; }
        public string benefitLimitTypeTh { get; set; }
        public string benefitLimitTypeEn { get; set; }
        public List<ClaimParam> LimitCombineType { get; set; }
        public string benefitRemainingTypeTh { get; set; }
        public string benefitRemainingTypeEn { get; set; }
        public List<ClaimParam> RemainingCombineType { get; set; }
        public int? CombineNo { get; set; }
    }

    /// <summary>
    /// One display row: caption, include text, colours and value lists. Its Has properties report
    /// whether each part has content, and they treat null and empty lists alike.
    /// </summary>
    public class ClaimValue
    {
        public string BenifitClaimText { get; set; }
        public string BenifitClaimTextColor { get; set; }
        public string BenifitRemainingText { get; set; }
        public string BenifitIncludeInText { get; set; }
        public string FillColor { get; set; }
        public List<BenifitClaimValue> BenifitClaimValueList { get; set; }
        public List<BenifitRemainingValue> BenifitRemainingValueList { get; set; }

        /// <summary>
        /// False for a null or empty list, true once at least one claim entry exists.
        /// </summary>
        public bool HasBenefitClaim
        {
            get
            {
                bool hasBenifitHead = false;

                if (BenifitClaimValueList != null)
                {
                    if (BenifitClaimValueList.Count > 0)
                    {
                        hasBenifitHead = true;
                    }
                    else
                    {
                        hasBenifitHead = false;
                    }
                }
                else
                {
                    hasBenifitHead = false;
                }

                return hasBenifitHead;
            }
        }

        /// <summary>
        /// Same rule as HasBenefitClaim, applied to the remaining list.
        /// </summary>
        public bool HasBenefitRemaining
        {
            get
            {
                bool hasBenifitHead = false;

                if (BenifitRemainingValueList != null)
                {
                    if (BenifitRemainingValueList.Count > 0)
                    {
                        hasBenifitHead = true;
                    }
                    else
                    {
                        hasBenifitHead = false;
                    }
                }
                else
                {
                    hasBenifitHead = false;
                }

                return hasBenifitHead;
            }
        }

        /// <summary>
        /// True when the include text has any non-whitespace character.
        /// </summary>
        public bool HasInclude
        {
            get
            {
                bool hasBenifitHead = false;

                if (!string.IsNullOrWhiteSpace(BenifitIncludeInText))
                {
                    hasBenifitHead = true;
                }
                else
                {
                    hasBenifitHead = false;
                }

                return hasBenifitHead;
            }
        }
    }

    /// <summary>
    /// One combine-type row. The limit list and the remaining list each hold value entries built
    /// from ClaimParam items.
    /// </summary>
    public class ClaimCombineTypeValue
    {
        public string BenifitTypeCombineText { get; set; }
        public string BenifitTypeClaimCombineLimitText { get; set; }
        public string BenifitTypeClaimCombineRemainingText { get; set; }
        public string FillColor { get; set; }
        public List<BenifitClaimValue> BenifitTypeClaimValueLimitList { get; set; }
        public List<BenifitClaimValue> BenifitTypeClaimValueRemainingList { get; set; }
    }

    /// <summary>
    /// One formatted value line, with an optional text colour that only BenifitsClaimList sets.
    /// </summary>
    public class BenifitClaimValue
    {
        public string ClaimValue { get; set; }
        public string ClaimValueTextColor { get; set; }
    }

    /// <summary>
    /// One formatted remaining line. As with the claim line, its colour is set only by
    /// BenifitsClaimList.
    /// </summary>
    public class BenifitRemainingValue
    {
        public string RemainingValue { get; set; }
        public string RemainingValueTextColor { get; set; }
    }

    /// <summary>
    /// Parameter shape used by BenefitHead2.claimParams. It has the same field names as the
    /// parameters read above.
    /// </summary>
    public class ClaimParam2
    {
        public string paramNameEn { get; set; }
        public string paramNameTh { get; set; }
        public string paramValue { get; set; }
    }
}
