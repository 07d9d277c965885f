/*
 * Code-behind for a care card coverage view that shows a main insured and its co-insured members.
 * Tapping the main row swaps an arrow image and shows or hides the main coverage. Tapping a
 * co-insured row flips that member's arrow flags; the first time, it also loads the member's
 * benefit and card through GetMemberInquiryBenefitAndCardApi, then puts the member back into the
 * parent view model's collection. Tapping a card row opens a card page for the member's first
 * card, and on iOS forces landscape first. The co-insured and card handlers cast the parent's
 * BindingContext to CareCardMainPageVM.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.BusinessCode;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.CareCard;
using GalaSoft.MvvmLight.Ioc;
using Plugin.Connectivity;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BauMultiInsuredTemplate : ContentView
    {
        /// <summary>
        /// Resolved once in the constructor and used to neutralize benefit names and exclusions for
        /// Lang.Current.
        /// </summary>
        protected readonly IBusinessCode _businessCode;
        public BauMultiInsuredTemplate()
        {
            InitializeComponent();
            // An IBusinessCode must already be registered in SimpleIoc.Default when this view is
            // created.
            _businessCode = SimpleIoc.Default.GetInstance<IBusinessCode>();
        }


        /// <summary>
        /// The arrow image's file name holds the open or closed state: dropdown.png means collapsed
        /// and UpArrow.png means expanded. Any other file name leaves both the image and
        /// mainCoverage unchanged.
        /// </summary>
        void MainInsured_Tapped(object sender, EventArgs e)
        {
            //do not use switch case unless it is string, dynamic or enum. 
            FileImageSource options = mainCollapseImg.Source as FileImageSource;
            if (options.File == "dropdown.png")
            {
                mainCollapseImg.Source = "UpArrow.png";
                mainCoverage.IsVisible = true;
            }
            else if (options.File == "UpArrow.png")
            {
                mainCollapseImg.Source = "dropdown.png";
                mainCoverage.IsVisible = false;
            }
        }

        /// <summary>
        /// The loading indicator stays on across the await. A member is fetched only while
        /// MemberPolicy is still null, so later taps reuse the policy that was already loaded.
        /// </summary>
        async void CoInsured_Tapped(object sender, EventArgs e)
        {
            //do not use switch case unless it is string, dynamic or enum. 
            var thisGrid = sender as Grid;
            MemberInquiryDataInfoResponseModel bind = thisGrid.BindingContext as MemberInquiryDataInfoResponseModel;

            CareCardMainPageVM careCardVM = (CareCardMainPageVM)Parent.BindingContext;

            int indexMemberInquiryCollection = careCardVM.MemberInquiryCollection.IndexOf(bind);

            careCardVM.Showloading = true;

            // Example: a collapsed row (IsDownImgVisible true) becomes expanded, with the down
            // image hidden, the up image shown and CollapseFlag true. A second tap reverses all
            // three.
            if (bind.IsDownImgVisible)
            {
                bind.IsDownImgVisible = false;
                bind.IsUpImageVisible = true;
                bind.CollapseFlag = true;
            }
            else
            {
                bind.IsDownImgVisible = true;
                bind.IsUpImageVisible = false;
                bind.CollapseFlag = false;
            }

            // A null MemberPolicy means nothing has been loaded yet, or the last load failed or
            // ran offline. The fetch returns the same member object with MemberPolicy either
            // filled or cleared.
            if (bind.MemberPolicy == null)
            {
                bind = await GetMemberInquiryBenefitAndCardApi(bind, indexMemberInquiryCollection);
            }

            // After a failed or offline fetch, MemberPolicy is null, so the re-insert is skipped
            // and the only feedback is the alert the fetch already showed.
            if (bind.MemberPolicy != null)
            {
                UpdateCollapse(bind);   
            }
            careCardVM.Showloading = false;
        }

        /// <summary>
        /// Puts a loaded member back into the parent's MemberInquiryCollection at its current
        /// position. The work is posted with BeginInvokeOnMainThread.
        /// </summary>
        private void UpdateCollapse(MemberInquiryDataInfoResponseModel bind)
        {
            Device.BeginInvokeOnMainThread(async () =>
              {
                  if (bind.MemberPolicy != null)
                  {
                      var careCardVM = (CareCardMainPageVM)Parent.BindingContext;
                      var collection = careCardVM.MemberInquiryCollection;
                      int index = collection.IndexOf(bind);

                      // Example: a member at index 2 is removed and inserted again at index 2, so
                      // a bound list sees the row replaced while it keeps its place.
                      collection.Remove(bind);

                      collection.Insert(index, bind);
                  }
                  else
                  {
                      await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("Something went wrong please try again.", "Alert", "OK");
                  }
              });
        }



        /// <summary>
        /// Does nothing when the tapped member has no loaded policy or an empty card list.
        /// Otherwise it opens only the first card.
        /// </summary>
        async void ViewCard_Tapped(object sender, EventArgs e)
        {
            //do not use switch case unless it is string, dynamic or enum. 
            var thisGrid = sender as Grid;
            MemberInquiryDataInfoResponseModel bind = thisGrid.BindingContext as MemberInquiryDataInfoResponseModel;

            CareCardMainPageVM careCardVM = (CareCardMainPageVM)Parent.BindingContext;

            if (bind?.MemberPolicy?.cards != null && bind.MemberPolicy.cards.Any())
            {

                var thisCard = bind.MemberPolicy.cards.FirstOrDefault();

                // On iOS, landscape is forced on the main thread and then a 150 ms pause runs.
                // Other platforms push the page at once, and the push is not animated.
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DependencyService.Get<Interfaces.ISetLandscapeMode>().ForceLandscape();
                    });
                    await Task.Delay(150); //set to 150ms delay to make landscape mode more obvious. 
                }

                await Navigation.PushAsync(new CareCardViewPage(thisCard), false);
            }
        }

        /// <summary>
        /// Fills member.MemberPolicy with a benefit and a card matched on member.PlanCode, and
        /// returns the same object that was passed in. When online, the CareCardService work runs
        /// inside Task.Run.
        /// </summary>
        public async Task<MemberInquiryDataInfoResponseModel> GetMemberInquiryBenefitAndCardApi(
             MemberInquiryDataInfoResponseModel member, int index)
        {
            // MemberPolicy is set to an empty Policy before anything is fetched. It is set back to
            // null when offline or on failure, so the member is fetched again on a later tap.
            member.MemberPolicy = new Policy();
            try
            {
                //there is network connection 
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        var careCardService = new CareCardService();

                        // Benefits are extracted in both branches. Cards are extracted too when
                        // the Login_Benefit_Flag preference is false or was never set, because the
                        // default here is false.
                        if (!Preferences.Get("Login_Benefit_Flag", false))
                        {
                            await careCardService.ExtractBenefit();
                            await careCardService.ExtractCard();
                        }
                        else
                        {
                            await careCardService.ExtractBenefit();
                        }

                        string planCode = member.PlanCode;

                        // Every benefit whose PlanCode equals the member's plan code is collected
                        // and merged into a single BenefitDetail below.
                        List<BenefitDetail> tempList = careCardService.BenefitList.Where(i => i.PlanCode == planCode).ToList();

                        if (tempList != null && tempList.Any())
                        {
                            BenefitDetail mainBenefit = new BenefitDetail();

                            List<string> rplBenefitImages = new List<string>();

                            // The first match supplies the plan fields, dates and limit. Each
                            // match adds its images from GetRplBenefitImagesCoinsurance, and each
                            // later match appends its exclusion after two HTML line breaks.
                            // Example: exclusions A, B and C give "A<br /> <br />B<br /> <br />C".
                            for (int i = 0; i < tempList.Count; i++)
                            {
                                BenefitDetail eachBenefit = _businessCode.NeutralizeBenefitNameAndExclusion(Lang.Current, tempList[i]);

                                string planBenefitName = eachBenefit.PlanBenefitName;


                                if (i == 0)
                                {
                                    mainBenefit.PlanCode = eachBenefit.PlanCode;
                                    mainBenefit.PlanName = eachBenefit.PlanName;
                                    mainBenefit.PlanType = eachBenefit.PlanType;
                                    mainBenefit.PlanBenefitName = eachBenefit.PlanBenefitName;
                                    mainBenefit.PlanExcl = eachBenefit.PlanExcl;
                                    // A missing effective or expiry date falls back to today's
                                    // date in dd/MM/yyyy form.
                                    mainBenefit.EffectiveDate = eachBenefit.EffectiveDate ?? DateTime.Now.ToString("dd/MM/yyyy");
                                    mainBenefit.ExpiryDate = eachBenefit.ExpiryDate ?? DateTime.Now.ToString("dd/MM/yyyy");
                                    mainBenefit.LimitAmt = eachBenefit.LimitAmt;


                                    rplBenefitImages = RplBenefitImageOnFamilyType.GetRplBenefitImagesCoinsurance(planBenefitName, planCode);

                                    if (rplBenefitImages != null && rplBenefitImages.Count>0)
                                    {
                                        foreach (var item in rplBenefitImages)
                                        {
                                            mainBenefit.PlanBenefitImg.Add(item);
                                        }
                                    }

                                    // Skips the append below, so the first exclusion is not
                                    // written twice.
                                    continue;
                                }


                                rplBenefitImages = RplBenefitImageOnFamilyType.GetRplBenefitImagesCoinsurance(planBenefitName, planCode);

                                if (rplBenefitImages != null && rplBenefitImages.Count > 0)
                                {
                                    foreach (var item in rplBenefitImages)
                                    {
                                        mainBenefit.PlanBenefitImg.Add(item);
                                    }
                                }

                                mainBenefit.PlanExcl += "<br /> <br />" + eachBenefit.PlanExcl;

                            }//done adding many benefit coinsurance

                            member.MemberPolicy.Benefit = mainBenefit;
                        }
                        else
                        {
                            var earlyDetail = careCardService.BenefitList.Find(i => i.PlanCode == planCode);

                            if (earlyDetail != null)
                            {
                                var benefit = _businessCode.NeutralizeBenefitNameAndExclusion(Lang.Current, earlyDetail);
                                var planBenefitName = benefit.PlanBenefitName;

                                // For a main or core member, the benefit's image list is replaced
                                // with the result of GetRplBenefitImages. Other members keep the
                                // images the benefit already had.
                                if (!member.IsSwitched && (member.IsMain || member.CoreFlag == "Y"))
                                {
                                    var benefitCompulsory = RplBenefitImageOnFamilyType.GetRplBenefitImages(planBenefitName, planCode);

                                    benefit.PlanBenefitImg.Clear();
                                    foreach (var item in benefitCompulsory)
                                    {
                                        benefit.PlanBenefitImg.Add(item);
                                    }
                                }
                                else if (member.IsSwitched && (member.IsMain || member.CoreFlag == "Y"))
                                {
                                    var benefitNonCompulsory = RplBenefitImageOnFamilyType.GetRplBenefitImages(planBenefitName, planCode);

                                    benefit.PlanBenefitImg.Clear();
                                    foreach (var item in benefitNonCompulsory)
                                    {
                                        benefit.PlanBenefitImg.Add(item);
                                    }
                                }

                                member.MemberPolicy.Benefit = benefit;
                            }
                        }


                       

                        // Cards are matched by their trimmed planCode against the member's
                        // untrimmed PlanCode. Only the first match is kept, and it is stored in
                        // both Cards and cards; ViewCard_Tapped reads cards.
                        Card card = careCardService.CareCard.cards.Find(i => i.planCode.Trim() == planCode);

                        if (card != null)
                        {
                            member.MemberPolicy.Cards = new List<Card> { card };

                            member.MemberPolicy.cards = new List<Card> { card };
                        }
                    }).ConfigureAwait(false);
                }
                else //there is no internet connection 
                {
                    // When offline, the member's policy is cleared and the alert is the only
                    // feedback.
                    member.MemberPolicy = null;
                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
                // Both the online path and the offline path hand back the caller's own member
                // object.
                return member;
            }
            catch (Exception)
            {
                // Any exception, including one thrown inside Task.Run, ends up here. The member is
                // returned with its policy cleared.
                member.MemberPolicy = null;
                // Unlike the offline branch, this alert is not awaited, so the member is returned
                // right away.
                Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                return member;
            }
        }


    }
}
