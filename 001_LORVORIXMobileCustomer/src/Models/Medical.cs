/*
 * Models for showing a care card. Card combines policy and member identifiers, benefit headings,
 * remark lists, an image and the flags that choose how the card is drawn. Remark and
 * CardBenifitHead work out their font values from Settings.GeneralSelectedLanguage on every read,
 * so a language change shows on the next binding read without any update call. CareCardUrl holds
 * four image addresses: front and back, each in Thai and English.
 */
using System.Collections.Generic;
using LORVORIX.MobileCustomer.Helpers;

namespace LORVORIX.MobileCustomer.Models
{
    public class Remark
    {
        public string remark { get; set; }

        /// <summary>
        /// Returns the language setting itself, not a font name.
        /// </summary>
        public string LanguageFont => Settings.GeneralSelectedLanguage;

        /// <summary>
        /// Android font reference in "file#family" form. Exactly "Thai" selects the first font
        /// file. Any other setting, including null, selects the second.
        /// </summary>
        public string AndroidLanguageFont
        {
            get
            {
                string fontLanguageForAndroid = "";

                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    fontLanguageForAndroid = "DBHelvethaicaXBdv3.2.ttf#DBHelvethaicaXBdv3.2";
                }
                else
                {
                    fontLanguageForAndroid = "Gotham-Medium.ttf#Gotham-Medium";
                }

                return fontLanguageForAndroid;
            }
        }
    }

    public class Card
    {
        public string Id { get; set; }

        public string benefitId { get; set; }
        public string benefitTypeEn { get; set; }
        public string benefitTypeTh { get; set; }
        /// <summary>
        /// Headings typed as BenefitHead2, whose parameters are ClaimParam2 values.
        /// </summary>
        public List<BenefitHead2> benefitHead { get; set; }
        public List<Remark> remarks { get; set; }

        public string MemberFullName { get; set; }
        public string Subsriber { get; set; }

        public string PolicyNo { get; set; }
        public string MemberNo { get; set; }
        public string PolicyNumber { get; set; }

        public string ExpiryDate { get; set; }
        public string EffectiveDate { get; set; }
        /// <summary>
        /// A single remark string, kept apart from the remarks and RemarkList collections.
        /// </summary>
        public string Remark { get; set; }
        public string PlanId { get; set; }

        public List<Remark> RemarkList { get; set; }

        public Xamarin.Forms.ImageSource CareCardImg { get; set; }

        public string LanguageFont => Settings.GeneralSelectedLanguage;

        public bool LeftImgVisible { get; set; }

        public bool RightImgVisible { get; set; }

        public List<CardBenifitHead> CardsBenifitList { get; set; }

        /// <summary>
        /// Excluded from Newtonsoft.Json serialization and deserialization, so it keeps its default
        /// after parsing until code sets it. CategoryFlag below is handled the same way.
        /// InsureCardTypeFlag and InsuredTypeFlag have no such attribute.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public CardType CardTypeFlag { get; set; }

        public string FrontCardShow { get; set; }

        public string BackCardShow { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public PolicyCategory CategoryFlag { get; set; }

        public InsureCardType InsureCardTypeFlag { get; set; }

        public InsuredTypes InsuredTypeFlag { get; set; }

        public bool HasTemplate { get; set; }

        public BauSpecificType BauSpecificType { get; set; }
    }

    /// <summary>
    /// Two heading and claim groups in one object, with members suffixed 1 and 2.
    /// </summary>
    public class CardBenifitHead
    {
        public string BenifitHead1 { get; set; }
        public string ClaimName1 { get; set; }
        public string ClaimValue1 { get; set; }

        public string Claim1 { get; set; }

        public string BenifitHead2 { get; set; }
        public string ClaimName2 { get; set; }
        public string ClaimValue2 { get; set; }

        public string Claim2 { get; set; }

        public string LanguageFont => Settings.GeneralSelectedLanguage;

        /// <summary>
        /// Same language-to-font mapping as Remark.AndroidLanguageFont.
        /// </summary>
        public string AndroidLanguageFont
        {
            get
            {
                string fontLanguageForAndroid = "";

                if(Settings.GeneralSelectedLanguage == "Thai")
                {
                    fontLanguageForAndroid = "DBHelvethaicaXBdv3.2.ttf#DBHelvethaicaXBdv3.2";
                }
                else
                {
                    fontLanguageForAndroid = "Gotham-Medium.ttf#Gotham-Medium";
                }

                return fontLanguageForAndroid;
            }
        }
    }

    public class CareCardUrl
    {
        public string FrontTh { get; set; }

        public string FrontEn { get; set; }

        public string BackTh { get; set; }

        public string BackEn { get; set; }
    }
}
