/*
 * A Xamarin.Forms view for a member's coverage card that, on every app settings change,
 * re-requests benefit and card data for the member bound as its BindingContext. The request runs
 * on a background task through _businessCode. Its success callback turns the first returned policy
 * into one display card: names in the selected language, date and plan labels, remarks, and up to
 * six benefits in a three-row, two-column grid. It then stores that card back on the member's
 * policy. Exceptions in the handler and in the callback are caught and discarded, and the failure
 * callback does nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using Plugin.Settings;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class BauMultiInsuredTemplate : ContentView
    {
        /// <summary>
        /// Builds the XAML content, then subscribes to settings changes; the view does no data work
        /// until a setting changes.
        /// </summary>
        public BauMultiInsuredTemplate()
        {
           
           
            InitializeComponent();
            // The listener is registered with this view as its owner, and the handler runs once
            // per settings change event; a null event argument skips the refresh.
            CrossSettings.Current.AddSettingsChangedListener(this, (sender, eventArgs) =>
            {
                if (eventArgs != null)
                {
                    try
                    {
                        // Refreshes only when the BindingContext is a
                        // MemberInquiryDataInfoResponseModel; any other context, including none,
                        // makes the handler a no-op.
                        if (BindingContext is MemberInquiryDataInfoResponseModel Member)
                        {
                            // The task is started but not awaited, so the surrounding try only
                            // sees exceptions thrown before Task.Run returns; errors inside the
                            // task are handled by the inner try in the callback.
                            Task.Run(async () =>
                            {
                                if (_businessCode != null)
                                {
                                    // The request carries the bound member's MemberNo and
                                    // PolicyNo; the first lambda handles success and the second,
                                    // which is empty, handles failure.
                                    await _businessCode.MemberInquiryBenefitAndCardApi(new MemberInquiryModelRequest { MemberNo = Member.MemberNo, PolicyNo = Member.PolicyNo },
                                       async (resObj) => {
                                           // Success - Call back
                                           try
                                           {
                                               if (resObj is BenefitAndCardResponseModel response)
                                               {
                                                   // Continues only for response code "0000" with at
                                                   // least one policy; any other result leaves the
                                                   // member's data as it was.
                                                   if (response.responseCode == "0000" && response.responseData != null && response.responseData.policies.Any())
                                                   {
                                                       var cardsvalue = new ObservableCollection<LORVORIX.MobileCustomer.Models.Card>();
                                                       var policy = response.responseData.policies.FirstOrDefault();
                                                       // The member's policy is replaced by the first
                                                       // returned policy before the card is built, and this
                                                       // same object later receives the card list, so an
                                                       // exception after this point leaves a policy with
                                                       // its server-side cards.
                                                       Member.MemberPolicy = response.responseData.policies.FirstOrDefault();
                                                       // Id gets a new GUID on every refresh, so the same
                                                       // policy yields a different card Id each time.
                                                       var card = new Models.Card
                                                       {
                                                           FrontCardShow = policy.FrontCardShow,
                                                           BackCardShow = policy.BackCardShow,
                                                           CardTypeFlag = policy.CardTypeFlag,
                                                           CategoryFlag = policy.CategoryFlag,
                                                           InsureCardTypeFlag = policy.InsureCardTypeFlag,
                                                           HasTemplate = policy.HasTemplate,
                                                           BauSpecificType = policy.BauSpecificType,
                                                           Id = Guid.NewGuid().ToString(),
                                                       };
                                                       // Any language value other than exactly "Thai" takes
                                                       // the English branch.
                                                       if (Settings.GeneralSelectedLanguage == "Thai")
                                                       {

                                                           card.MemberFullName = policy.InsuredFirstNameTh + " " + policy.InsuredLastNameTh;
                                                           // Two null names concatenate to " ", which counts as
                                                           // whitespace, so the English name is used; for
                                                           // example Thai names null and English "A" and "B"
                                                           // give "A B".
                                                           card.MemberFullName = string.IsNullOrWhiteSpace(card.MemberFullName) ? policy.InsuredFirstNameEn + " " + policy.InsuredLastNameEn : card.MemberFullName;
                                                           card.Subsriber = policy.subscriberTh;
                                                       }
                                                       else
                                                       {
                                                           card.MemberFullName = policy.InsuredFirstNameEn + " " + policy.InsuredLastNameEn;
                                                           // Mirrors the Thai branch: the Thai name is used
                                                           // when both English parts are null or blank.
                                                           card.MemberFullName = string.IsNullOrWhiteSpace(card.MemberFullName) ? policy.InsuredFirstNameTh + " " + policy.InsuredLastNameTh : card.MemberFullName;
                                                           card.Subsriber = policy.subscriberEn;
                                                       }
                                                       // PolicyNo and MemberNo hold labelled display text,
                                                       // while PolicyNumber keeps the bare policy number.
                                                       card.PolicyNo = "Policy No. " + policy.policyNo;
                                                       card.MemberNo = "Member No. " + policy.MemberNo;
                                                       card.PolicyNumber = policy.policyNo;
                                                       // Individual, LIPMI and BAU policies show the
                                                       // policy's effective and expiry dates; every other
                                                       // category shows the member's own dates.
                                                       if (policy.CategoryFlag == PolicyCategory.Individual || policy.CategoryFlag == PolicyCategory.LIPMI || policy.CategoryFlag == PolicyCategory.BAU)
                                                       {
                                                           card.EffectiveDate = "Effective Date  " + policy.policyEffDate;
                                                           card.ExpiryDate = "Expiry Date  " + policy.policyExpDate;
                                                       }
                                                       else
                                                       {
                                                           card.EffectiveDate = "Effective Date  " + policy.memberEffDate;
                                                           card.ExpiryDate = "Expiry Date  " + policy.memberExpDate;
                                                       }
                                                       card.Remark = "Remark ";
                                                       card.PlanId = "Plan  " + policy.planID;
                                                       card.RemarkList = new List<Remark>();
                                                       // Remarks and benefits are filled only for non-payer
                                                       // policies that have cards; otherwise RemarkList
                                                       // stays empty and CardsBenifitList is not set.
                                                       if(policy.IsPayer == false && policy.cards != null)
                                                       {
                                                           // Only the first card's remarks are read; each
                                                           // non-blank remark becomes a leading space plus the
                                                           // text plus a period, and a blank remark becomes an
                                                           // empty string.
                                                           foreach (var remark in policy.cards?.FirstOrDefault()?.remarks ?? new List<Remark>())
                                                           {
                                                               card.RemarkList.Add(new Remark { remark = !string.IsNullOrWhiteSpace(remark.remark) ? " " + remark.remark + "." : "" });
                                                           }
                                                           var benefitClaimList = new List<CardBenifitHead>();
                                                           var maintenence = new CardBenifitHead();
                                                           // splitValue counts processed benefits. The first
                                                           // three each start a row, and the next three fill
                                                           // the second column of rows 0 to 2. For example,
                                                           // five benefits give rows 0 to 2 from benefits 0 to
                                                           // 2, benefits 3 and 4 fill the second column of rows
                                                           // 0 and 1, and row 2 keeps only its first column.
                                                           int splitValue = 0;
                                                           foreach (var benefit in policy.cards?.FirstOrDefault()?.benefitHead ?? new List<BenefitHead2>())
                                                           {

                                                               // Benefits after the sixth are ignored, so the grid
                                                               // never exceeds three rows by two columns.
                                                               if (splitValue == 6)
                                                                   break;
                                                               if (splitValue < 3)
                                                               {
                                                                 
                                                                   // A fresh object per row keeps the rows from sharing
                                                                   // one instance.
                                                                   maintenence = new CardBenifitHead();//setting default values
                                                                   if (Settings.GeneralSelectedLanguage == "Thai")
                                                                   {
                                                                       maintenence.BenifitHead1 = benefit.benefitHeadTh;
                                                                       maintenence.ClaimName1 = benefit.claimParams?.FirstOrDefault()?.paramNameTh;
                                                                   }
                                                                   else
                                                                   {
                                                                       maintenence.BenifitHead1 = benefit.benefitHeadEn;
                                                                       maintenence.ClaimName1 = benefit.claimParams?.FirstOrDefault()?.paramNameEn;
                                                                   }
                                                                   // The benefit head and first claim parameter name
                                                                   // are joined with no separator; a blank name adds
                                                                   // nothing.
                                                                   maintenence.Claim1 = maintenence.BenifitHead1 + (!string.IsNullOrWhiteSpace(maintenence.ClaimName1) ? maintenence.ClaimName1 : "");
                                                                   // Only the first claim parameter of each benefit is
                                                                   // shown, and a missing parameter leaves the value
                                                                   // null.
                                                                   maintenence.ClaimValue1 = benefit.claimParams?.FirstOrDefault()?.paramValue;
                                                                   benefitClaimList.Add(maintenence);
                                                               }
                                                               else
                                                               {

                                                                   // Benefits 3, 4 and 5 map to rows 0, 1 and 2. The
                                                                   // index is always valid because reaching splitValue
                                                                   // 3 means three rows were already added.
                                                                   var mod = splitValue % 3;

                                                                   if (Settings.GeneralSelectedLanguage == "Thai")
                                                                   {
                                                                       benefitClaimList[mod].BenifitHead2 = benefit.benefitHeadTh;
                                                                       benefitClaimList[mod].ClaimName2 = benefit.claimParams?.FirstOrDefault()?.paramNameTh;
                                                                   }
                                                                   else
                                                                   {
                                                                       benefitClaimList[mod].BenifitHead2 = benefit.benefitHeadEn;
                                                                       benefitClaimList[mod].ClaimName2 = benefit.claimParams?.FirstOrDefault()?.paramNameEn;

                                                                   }
                                                                   // Builds the second-column label the same way as the
                                                                   // first column.
                                                                   benefitClaimList[mod].Claim2 = benefitClaimList[mod].BenifitHead2 + (!string.IsNullOrWhiteSpace(benefitClaimList[mod].ClaimName2) ? benefitClaimList[mod].ClaimName2 : "");
                                                                   benefitClaimList[mod].ClaimValue2 = benefit.claimParams?.FirstOrDefault()?.paramValue;
                                                               }

                                                               splitValue++;
                                                           }
                                                           card.CardsBenifitList = benefitClaimList;
                                                       }
                                                      

                                                      
                                                       cardsvalue.Add(card);
                                                       // With a single policy the left and right navigation
                                                       // arrows are both hidden on the card.
                                                       if (response.responseData.policies.Count == 1)
                                                       {
                                                           cardsvalue.FirstOrDefault().LeftImgVisible = false;
                                                           cardsvalue.FirstOrDefault().RightImgVisible = false;

                                                       }
                                                       var cardsCount = cardsvalue.Count;
                                                       var iterator = 0;

                                                       // For more than one card, arrows follow position:
                                                       // the first card shows only the right arrow, the
                                                       // last only the left, and middle cards show both.
                                                       foreach (var crd in cardsvalue)
                                                       {
                                                           if (cardsCount > 1)
                                                           {
                                                               if (iterator == 0)
                                                               {
                                                                   crd.LeftImgVisible = false;
                                                                   crd.RightImgVisible = true;
                                                               }
                                                               else if (iterator == cardsCount - 1)
                                                               {
                                                                   crd.LeftImgVisible = true;
                                                                   crd.RightImgVisible = false;
                                                               }
                                                               else
                                                               {
                                                                   crd.LeftImgVisible = true;
                                                                   crd.RightImgVisible = true;
                                                               }
                                                               iterator = iterator + 1;
                                                           }
                                                       }
                                                       // Replaces the policy's card list with the built
                                                       // card. This must run after the remarks and benefits
                                                       // were read from policy.cards, because it points at
                                                       // the same policy object.
                                                       Member.MemberPolicy.cards = new List<Card>(cardsvalue);
                                                   }
                                               }
                                           }
                                           catch (Exception)
                                           {

                                           }
                                       }, (objj) => {
                                       });
                                }
                            });
                        }
                    }
                    catch (Exception)
                    {

                    }

                }

            });
        }
    }
}
