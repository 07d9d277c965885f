/*
 * Models benefit and member-card responses. Each envelope's responseData holds member details and
 * a list of Policy objects. Policy adds read-only properties that pick the Thai or English field
 * from Settings.GeneralSelectedLanguage, turn free-text codes into enums, and split benefits into
 * primary and additional coverage lists. The HasPrimaryCoverages and HasAdditionalCoverages
 * getters also set each Benefit's FillColor, so reading them changes the rows' alternating
 * background colours. Those coverage getters depend on CategoryFlag, which in turn depends on
 * CareCardCategory or businessCategory.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LORVORIX.MobileCustomer.Models
{
    /// <summary>
    /// Same envelope as BenefitAndCardResponseModel, but its payload is the lighter
    /// ResponseDataK11, which holds only benefit lists per policy.
    /// </summary>
    public class BenefitResponseModel
    {
        public string transactionId { get; set; }
        public string responseCode { get; set; }
        public string responseMsg { get; set; }
        public ResponseDataK11 responseData { get; set; }

    }
    /// <summary>
    /// Full envelope whose payload carries member identity plus policies with both benefits and
    /// cards.
    /// </summary>
    public class BenefitAndCardResponseModel
    {
        public string transactionId { get; set; }
        public string responseCode { get; set; }
        public string responseMsg { get; set; }
        public ResponseData responseData { get; set; }
    }

    /// <summary>
    /// Lighter payload whose policies carry only benefit lists, with no member or card data.
    /// </summary>
    public class ResponseDataK11
    {
        public List<PolicyK11> policies { get; set; }
    }

    public class PolicyK11
    {

        public List<Benefit> benefits { get; set; }

    }
    /// <summary>
    /// A few name and passport fields are typed object, so they take whatever JSON value arrives,
    /// including non-strings.
    /// </summary>
    public class ResponseData
    {
        public string memberNo { get; set; }
        public string memberPreferLang { get; set; }
        public string memberTitleEn { get; set; }
        public string memberTitleTh { get; set; }
        public object memberFirstNameEn { get; set; }
        public string memberMidleNameEn { get; set; }
        public object memberLastNameEn { get; set; }
        public string memberFirstNameTh { get; set; }
        public string memberMidleNameTh { get; set; }
        public string memberLastNameTh { get; set; }
        public string memberGender { get; set; }
        public string memberBirthDate { get; set; }
        public string memberIdNo { get; set; }
        public object memberPassport { get; set; }
        public string memberNationality { get; set; }
        public List<Policy> policies { get; set; }        
    }

    /// <summary>
    /// One policy as shown on a care card. Everything after CareCardImg is computed on each read
    /// from the fields above it, and several results depend on the current language setting.
    /// </summary>
    public class Policy
    {
        public string policyNo { get; set; }
        public string policyEffDate { get; set; }
        public string policyExpDate { get; set; }
        public string policyStatus { get; set; }
        public string subscriberEn { get; set; }
        public string subscriberTh { get; set; }
        public string businessCategory { get; set; }
        public string networkId { get; set; }
        public string networkName { get; set; }
        public string memberCardType { get; set; }
        public string planID { get; set; }
        public string planDetail { get; set; }
        public string processStatus { get; set; }
        public string memberEffDate { get; set; }
        public string memberExpDate { get; set; }
        public string memberStatus { get; set; }
        public string memberClaimSuspenseFlag { get; set; }
        public string memberClaimSuspenseCode { get; set; }
        public List<Benefit> benefits { get; set; }
        public List<Card> cards { get; set; }
        public string CareCardCategory { get; set; }
        public string ProductType { get; set; }
        public string FreePolicy { get; set; }
        public string DependenceFlag { get; set; }
        public string PayerTitle { get; set; }
        public string PayerFirstNameEn { get; set; }
        public string PayerLastNameEn { get; set; }
        public string PayerFirstNameTh { get; set; }
        public string PayerLastNameTh { get; set; }
        public string MiFirstNameEn { get; set; }
        public string MiLastNameEn { get; set; }
        public string MiFirstNameTh { get; set; }
        public string MiLastNameTh { get; set; }
        public string CardTemplate { get; set; }
        public string CampaignCode { get; set; }
        public string PackageId { get; set; }
        public string InsuredType { get; set; }
        public string ModePayment { get; set; }
        public string ModePremium { get; set; }
        public string PaymentMethod { get; set; }
        public string MemberNo { get; set; }
        public bool IsPayer { get; set; }
        public string InsuredFirstNameEn { get; set; }
        public string InsuredLastNameEn { get; set; }
        public string InsuredFirstNameTh { get; set; }
        public string InsuredLastNameTh { get; set; }
        public string CardStatus { get; set; }
        public string ModePaymentTh { get; set; }
        public string ModePaymentEn { get; set; }
        public string PaymentMethodTh { get; set; }
        public string PaymentMethodEn { get; set; }
        public bool HasTemplate { get; set; }
        public BauSpecificType BauSpecificType { get; set; }
        public string ContNo { get; set; }
        public bool LeftImgVisible { get; set; }
        public bool RightImgVisible { get; set; }
        public string CareCardImg { get; set; }

        /// <summary>
        /// Any language value other than exactly "Thai", including null, falls to the English
        /// subscriber name.
        /// </summary>
        public string subscriberShow
        {
            get
            {
                var str = string.Empty;
                if (LORVORIX.MobileCustomer.Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    str = subscriberTh;
                }
                else
                {
                    str = subscriberEn;
                }
                return str;
            }
        }
        public CareCardUrl cardUrls { get; set; }

        /// <summary>
        /// Reads through cardUrls, so cardUrls has to be set before this or BackCardShow is read.
        /// Language is chosen the same way as in subscriberShow.
        /// </summary>
        public string FrontCardShow
        {
            get
            {
                var str = string.Empty;

                if (LORVORIX.MobileCustomer.Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    str = cardUrls.FrontTh;

                }
                else
                {
                    str = cardUrls.FrontEn;
                }

                return str;
            }
        }

        public string BackCardShow
        {
            get
            {
                var str = string.Empty;

                if (LORVORIX.MobileCustomer.Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    str = cardUrls.BackTh;
                }
                else
                {
                    str = cardUrls.BackEn;
                }
                return str;
            }
        }

        /// <summary>
        /// Matching is case-insensitive substring search, and "STANDARD" is tested first. For
        /// example, "Standard All-In-One" yields Standard, "all-in-one" yields AllInOne, and null,
        /// blank or anything else yields Standard.
        /// </summary>
        public CardType CardTypeFlag
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(memberCardType))
                {
                    if (memberCardType.ToUpper().Contains("STANDARD"))
                    {
                        return CardType.Standard;
                    }
                    else if (memberCardType.ToUpper().Contains("ALL-IN-ONE"))
                    {
                        return CardType.AllInOne;
                    }
                    else
                    {
                        return CardType.Standard;
                    }
                }
                else
                {
                    return CardType.Standard;
                }
            }
        }
       

        /// <summary>
        /// CareCardCategory wins when it is non-blank; businessCategory is consulted only when it
        /// is blank. Matching is exact after upper-casing, with no trimming. For example, "Group
        /// (LHB)" maps to LHB and "group " maps to Other.
        /// </summary>
        public PolicyCategory CategoryFlag
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(CareCardCategory))
                {
                    switch (CareCardCategory.ToUpper())
                    {
                        case "GROUP (LHB)":
                        case "LHB":
                            return PolicyCategory.LHB;

                        case "INDIVIDUAL (LIPMI)":
                        case "LIPMI":
                            return PolicyCategory.LIPMI;

                        case "BAU":
                        case "INDIVIDUAL (BAU)":
                            return PolicyCategory.BAU;
                        case "GROUP":
                            return PolicyCategory.Group;
                        case "INDIVIDUAL":
                            return PolicyCategory.Individual;
                        default:
                            return PolicyCategory.Other;
                    }
                }
                else
                {
                    // This branch needs businessCategory to be non-null, since ToUpper is called
                    // on it without a check. For example, "Group ASO" maps to LHB and "Individual
                    // Affinity" maps to BAU.
                    switch (businessCategory.ToUpper())
                    {
                        case "GROUP TAILOR-MADE":
                        case "GROUP SME/PACKAGE":
                        case "GROUP RE-INSURANCE":
                        case "GROUP ASO":
                            return PolicyCategory.LHB;

                        case "INDIVIDUAL TAILOR-MADE":
                        case "INDIVIDUAL SME/PACKAGE":
                        case "INDIVIDUAL RE-INSURANCE":
                        case "INDIVIDUAL ASO":
                            return PolicyCategory.LIPMI;

                        case "INDIVIDUAL AFFINITY":
                            return PolicyCategory.BAU;

                        case "GLOBAL GROUP":
                        case "GROUP TRAVEL":
                            return PolicyCategory.Group;

                        case "GLOBAL INDIVIDUAL":
                        case "INDIVIDUAL TRAVEL":
                            return PolicyCategory.Individual;


                        default:
                            return PolicyCategory.Other;
                    }
                }

            }
        }


        /// <summary>
        /// IsPayer overrides everything else and always gives Payer. Otherwise the result is
        /// MultiInsured only when both fields are present and the dependence check passes, and
        /// SelfInsured in every other case.
        /// </summary>
        public InsureCardType InsureCardTypeFlag
        {
            get
            {
                InsureCardType insureCardType = InsureCardType.SelfInsured;

                if (string.IsNullOrWhiteSpace(InsuredType) || string.IsNullOrWhiteSpace(DependenceFlag))
                {
                    insureCardType = InsureCardType.SelfInsured;
                }
                else
                {


                    // InsuredType must equal "1" exactly, so "01" or " 1" fails. DependenceFlag is
                    // trimmed and upper-cased, so " y " counts as Y and gives MultiInsured.
                    if (InsuredType.Equals("1") && DependenceFlag.Trim().ToUpper().Equals("Y"))
                    {
                        insureCardType = InsureCardType.MultiInsured;
                    }
                    else
                    {
                        insureCardType = InsureCardType.SelfInsured;
                    }
                }


                //member -> insured type = 1, dependence flag = y 
                //Payer - isPayer = true

                if (IsPayer)
                {
                    insureCardType = InsureCardType.Payer;
                }

                return insureCardType;
            }
        }

        /// <summary>
        /// A missing or non-numeric InsuredType stays Other. Parsed values 1 and 7 both map to
        /// MainInsured and 6 maps to Other. Any other integer, such as 0 or 8, maps to All.
        /// </summary>
        public InsuredTypes InsuredTypeFlag
        {
            get
            {
                InsuredTypes insuredTypeFlag = InsuredTypes.Other;

                int number;

                if (int.TryParse(InsuredType, out number))
                {
                    switch (int.Parse(InsuredType))
                    {
                        case 1: insuredTypeFlag = InsuredTypes.MainInsured; break;
                        case 2: insuredTypeFlag = InsuredTypes.Spouse; break;
                        case 3: insuredTypeFlag = InsuredTypes.Child; break;
                        case 4: insuredTypeFlag = InsuredTypes.Father; break;
                        case 5: insuredTypeFlag = InsuredTypes.Mother; break;
                        case 6: insuredTypeFlag = InsuredTypes.Other; break;
                        case 7: insuredTypeFlag = InsuredTypes.MainInsured; break;
                        default: insuredTypeFlag = InsuredTypes.All; break;
                    }
                }

                return insuredTypeFlag;
            }
        }

        /// <summary>
        /// The two name parts are always joined with a space, so when both parts are null or empty
        /// the result is " ". That counts as whitespace and triggers the fallback to the other
        /// language. If only one part is present, no fallback happens.
        /// </summary>
        public string NameShow
        {
            get
            {
                var str = string.Empty;
                if (LORVORIX.MobileCustomer.Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    str = InsuredFirstNameTh + " " + InsuredLastNameTh;

                    if (string.IsNullOrWhiteSpace(str))
                    {
                        str = InsuredFirstNameEn + " " + InsuredLastNameEn;
                    }
                }
                else
                {
                    str = InsuredFirstNameEn + " " + InsuredLastNameEn;

                    if (string.IsNullOrWhiteSpace(str))
                    {
                        str = InsuredFirstNameTh + " " + InsuredLastNameTh;
                    }
                }
                return str;
            }
        }

        /// <summary>
        /// Returns ModePaymentTh only when the language is exactly "Thai"; otherwise it returns
        /// ModePaymentEn. PaymentMethodShow below follows the same rule.
        /// </summary>
        public string ModePaymentShow
        {
            get
            {
                var str = string.Empty;
                if (LORVORIX.MobileCustomer.Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    str = ModePaymentTh;
                }
                else
                {
                    str = ModePaymentEn;
                }
                return str;
            }
        }

        public string PaymentMethodShow
        {
            get
            {
                var str = string.Empty;
                if (LORVORIX.MobileCustomer.Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    str = PaymentMethodTh;
                }
                else
                {
                    str = PaymentMethodEn;
                }
                return str;
            }
        }

        /// <summary>
        /// Builds a new collection on every read. It keeps benefits whose MandaVolun is null,
        /// empty, or "M" after trimming and upper-casing, and returns an empty collection when
        /// benefits is null.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Benefit> PrimaryCoverages
        {
            get
            {
                var list = new System.Collections.ObjectModel.ObservableCollection<Benefit>();
                if (benefits != null)
                {
                    list = new System.Collections.ObjectModel.ObservableCollection<Benefit>(benefits.Where(o => string.IsNullOrEmpty(o.MandaVolun) || o.MandaVolun.Trim().ToUpper() == "M"));

                }
                return list;
            }
        }

        /// <summary>
        /// Returns whether any primary coverage exists, and as a side effect assigns FillColor to
        /// each coverage. Non-BAU policies alternate colours by position; BAU policies also count
        /// each coverage's claim rows.
        /// </summary>
        public bool HasPrimaryCoverages
        {
            get
            {
                var b = false;
                string evenColor = "#FFFFFF";
                string oddColor = "";
                if (PrimaryCoverages.Any() && CategoryFlag != PolicyCategory.BAU)
                {
                    foreach (var coverage in PrimaryCoverages)
                    {
                        // Even positions get #F5F5F5 and odd positions get #FFFFFF. For example,
                        // three coverages get F5, FF, F5. PrimaryCoverages is rebuilt on each
                        // read, but it holds the same Benefit objects, so the colours stick.
                        coverage.FillColor = (PrimaryCoverages.IndexOf(coverage) % 2 == 0) ? "#F5F5F5" : "#FFFFFF";
                    }

                    b = true;
                }

                // The BAU branch runs instead of the non-BAU branch, because CategoryFlag is
                // either BAU or not. It requires each coverage's BenifitsClaimList to be non-null,
                // since the loop iterates it unchecked.
                if (PrimaryCoverages.Any() && CategoryFlag == PolicyCategory.BAU)
                {

                    foreach (var coverage in PrimaryCoverages)
                    {

                        // evenColor starts at #FFFFFF, so the first coverage always gets #F5F5F5.
                        if (evenColor == "#F5F5F5")
                        {
                            coverage.FillColor = "#FFFFFF";
                            evenColor = "#FFFFFF";
                        }
                        else if (evenColor == "#FFFFFF")
                        {
                            coverage.FillColor = "#F5F5F5";
                            evenColor = "#F5F5F5";

                        }

                        // oddColor starts from this coverage's colour and flips once per claim
                        // row. Claim rows themselves get no colour here; they only move the
                        // toggle.
                        oddColor = evenColor;

                        foreach (var item in coverage.BenifitsClaimList)
                        {
                            if (oddColor == "#F5F5F5")
                            {
                                oddColor = "#FFFFFF";
                            }
                            else if (oddColor == "#FFFFFF")
                            {
                                oddColor = "#F5F5F5";
                            }
                        }
                        // Sets the next coverage's colour to the opposite of what follows the last
                        // claim row. Worked cases: with one claim row, the sequence is F5, then
                        // oddColor FF, so evenColor becomes F5 and the next coverage gets FF. With
                        // no claim rows, every coverage gets F5.
                        evenColor = oddColor == "#F5F5F5" ? "#FFFFFF" : "#F5F5F5";
                    }


                    b = true;
                }
                return b;
            }
        }

        /// <summary>
        /// Keeps only benefits whose MandaVolun is exactly "V", with no trimming or case folding. A
        /// value such as "v" or " V" therefore lands in neither this list nor PrimaryCoverages.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Benefit> AdditionalCoverages
        {
            get
            {
                var list = new System.Collections.ObjectModel.ObservableCollection<Benefit>();

                if (benefits != null)
                {
                    list = new System.Collections.ObjectModel.ObservableCollection<Benefit>(benefits.Where(o => o.MandaVolun == "V"));
                }

                return list;
            }
        }

        /// <summary>
        /// Mirrors HasPrimaryCoverages over AdditionalCoverages, with the same side effect on
        /// FillColor and the same BAU claim-row toggling.
        /// </summary>
        public bool HasAdditionalCoverages
        {
            get
            {
                var b = false;
                string evenColor = "#FFFFFF";
                string oddColor = "";

                if (AdditionalCoverages.Any() && CategoryFlag != PolicyCategory.BAU)
                {
                    // Holds one built collection, so IndexOf searches the same instance that is
                    // being iterated.
                    var additionalCoverages = AdditionalCoverages;
                    foreach (var coverage in additionalCoverages)
                    {
                        coverage.FillColor = (additionalCoverages.IndexOf(coverage) % 2 == 0) ? "#F5F5F5" : "#FFFFFF";

                    }
                    b = true;
                }

                // Same colour walk as the BAU branch of HasPrimaryCoverages. The first coverage
                // gets #F5F5F5, and the walk needs a non-null BenifitsClaimList on each coverage.
                if (AdditionalCoverages.Any() && CategoryFlag == PolicyCategory.BAU)
                {

                    foreach (var coverage in AdditionalCoverages)
                    {

                        if (evenColor == "#F5F5F5")
                        {
                            coverage.FillColor = "#FFFFFF";
                            evenColor = "#FFFFFF";
                        }
                        else if (evenColor == "#FFFFFF")
                        {
                            coverage.FillColor = "#F5F5F5";
                            evenColor = "#F5F5F5";

                        }

                        oddColor = evenColor;

                        foreach (var item in coverage.BenifitsClaimList)
                        {
                            if (oddColor == "#F5F5F5")
                            {
                                oddColor = "#FFFFFF";
                            }
                            else if (oddColor == "#FFFFFF")
                            {
                                oddColor = "#F5F5F5";
                            }
                        }
                        evenColor = oddColor == "#F5F5F5" ? "#FFFFFF" : "#F5F5F5";
                    }

                    b = true;
                }
                return b;
            }
        }


    }

    /// <summary>
    /// A named claim parameter with Thai and English labels and a string value.
    /// </summary>
    public class ClaimParam
    {
        public string paramName { get; set; }
        public string paramNameEn { get; set; }
        public string paramNameTh { get; set; }
        public string paramValue { get; set; }
    }

    /// <summary>
    /// One remaining-benefit line with Thai and English labels; the value is kept as a string.
    /// </summary>
    public class BenefitRemaining
    {
        public string benefitRemainingNameEn { get; set; }
        public string benefitRemainingNameTh { get; set; }
        public string benefitRemainingValue { get; set; }
    }

    /// <summary>
    /// Benefit heading with its claim parameters and remaining amounts, as both text and a list.
    /// </summary>
    public class BenefitHead
    {
        public string benefitId { get; set; }
        public string benefitHeadEn { get; set; }
        public string benefitHeadTh { get; set; }
        public List<ClaimParam> claimParams { get; set; }
        public string benefitRemainingEn { get; set; }
        public string benefitRemainingTh { get; set; }
        public List<BenefitRemaining> benefitRemaining { get; set; }
        public string includedIN { get; set; }
        public string includedEn { get; set; }
        public string includedTh { get; set; }
        /// <summary>
        /// Nullable, so an absent number deserializes to null rather than 0.
        /// </summary>
        public int? no { get; set; }
    }
}
