/*
 * Code-behind for a page that shows a carousel of care cards, with three tabs per card for policy
 * info, coverage and e-service. The constructor builds one view model, binds it, and applies the
 * starting tab through GetTap. OnAppearing makes a fresh cancellation source and loads benefits
 * when the card list is null or empty; if there are still no cards it hides the main view and
 * shows a popup, unless OnDisappearing has cancelled the source meanwhile. Each time a card
 * appears, the matching policy's fields are copied into the view model. Tap handlers move the
 * carousel with wraparound, open a card page, or expand one benefit and send a tracking event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Popup;
using PanCardView.EventArgs;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    public partial class CareCardMainPage : ContentPage
    {
        /// <summary>
        /// Created once in the constructor, so its lists, tab state and cancellation source persist
        /// across every appear and disappear cycle of this page.
        /// </summary>
        protected CareCardMainPageVM _careCardMainPageVM;

        /// <summary>
        /// _tap picks the starting tab: 1 is coverage, 2 is e-service, and any other value is
        /// policy info.
        /// </summary>
        public CareCardMainPage(int _tap = 0)
        {
            InitializeComponent();
            // Lets the iOS layout keep content inside the safe area.
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
            _careCardMainPageVM = new CareCardMainPageVM(Navigation);
            this.BindingContext = _careCardMainPageVM;

            // TapIndex has to be set before GetTap runs, because GetTap chooses its branch from
            // it.
            _careCardMainPageVM.TapIndex = _tap;
            GetTap();
        }

        /// <summary>
        /// Async void override: the platform does not await it, so the page can show before the
        /// load and popup steps finish.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // OnDisappearing cancels this source, so each appearance needs a new one; a cancel
                // seen later in this method means the page was left while GetBenefitAll was
                // awaited.
                _careCardMainPageVM.CancelTokenSource = new CancellationTokenSource();
            }
            catch { } 
            // Loads only when the list is null or empty, so returning to a page that already has
            // cards reuses them without a new request.
            if (_careCardMainPageVM.CareCardList != null)
            {
                if (!_careCardMainPageVM.CareCardList.Any())
                {
                    await _careCardMainPageVM.GetBenefitAll();
                }
            }
            else
            {
                await _careCardMainPageVM.GetBenefitAll();
            }

            // Null and empty lists after loading are treated alike: the main view is hidden and
            // the no-card popup is offered.
            if (_careCardMainPageVM.CareCardList == null)
            {
                _careCardMainPageVM.IsVisibleMain = false;
                // Skips the popup when the user has already left the page during the load.
                if (!_careCardMainPageVM.CancelTokenSource.IsCancellationRequested)
                {
                    NoCareCardPopupPage popupPage = new NoCareCardPopupPage();
                    await Navigation.PushPopupAsync(popupPage);
                }
            }
            else if (!_careCardMainPageVM.CareCardList.Any())
            {
                _careCardMainPageVM.IsVisibleMain = false;
                if (!_careCardMainPageVM.CancelTokenSource.IsCancellationRequested)
                {
                    NoCareCardPopupPage popupPage = new NoCareCardPopupPage();
                    await Navigation.PushPopupAsync(popupPage);
                }
            }
            else
            {
                // Only a non-empty card list makes the main view visible.
                _careCardMainPageVM.IsVisibleMain = true;
            }
        }

        /// <summary>
        /// Sets icons, visibility, text colors and column backgrounds for the three tabs. In each
        /// branch exactly one visibility flag is true, and that tab's column gets the #150F96
        /// background and text color while the others stay white with #4B4E53 text.
        /// </summary>
        private void GetTap()
        {
            if (_careCardMainPageVM.TapIndex == 1)
            {
                _careCardMainPageVM.PolicyInfoImg = "policyinfogray.png";
                _careCardMainPageVM.CoverageImg = "protectionorg.png";
                _careCardMainPageVM.EserviceImg = "eservice.png";
                _careCardMainPageVM.IsPolicyInfoVisible = false;
                _careCardMainPageVM.IsCoverageVisible = true;
                _careCardMainPageVM.IsEServiceVisible = false;
                _careCardMainPageVM.PolicyInforTxtColor = "#4B4E53";
                _careCardMainPageVM.CoverageTxtColor = "#150F96";
                _careCardMainPageVM.EserviceTxtColor = "#4B4E53";
                _careCardMainPageVM.BkColorColumn1 = "#FFFFFF";
                _careCardMainPageVM.BkColorColumn2 = "#150F96";
                _careCardMainPageVM.BkColorColumn3 = "#FFFFFF";
            }
            else if (_careCardMainPageVM.TapIndex == 2)
            {
                _careCardMainPageVM.PolicyInfoImg = "policyinfogray.png";
                _careCardMainPageVM.CoverageImg = "protection.png";
                _careCardMainPageVM.EserviceImg = "eserviceornge.png";
                _careCardMainPageVM.IsPolicyInfoVisible = false;
                _careCardMainPageVM.IsCoverageVisible = false;
                _careCardMainPageVM.IsEServiceVisible = true;
                _careCardMainPageVM.PolicyInforTxtColor = "#4B4E53";
                _careCardMainPageVM.CoverageTxtColor = "#4B4E53";
                _careCardMainPageVM.EserviceTxtColor = "#150F96";
                _careCardMainPageVM.BkColorColumn1 = "#FFFFFF";
                _careCardMainPageVM.BkColorColumn2 = "#FFFFFF";
                _careCardMainPageVM.BkColorColumn3 = "#150F96";
            }
            else
            {
                _careCardMainPageVM.PolicyInfoImg = "policyinfo.png";
                _careCardMainPageVM.CoverageImg = "protection.png";
                _careCardMainPageVM.EserviceImg = "eservice.png";
                _careCardMainPageVM.IsPolicyInfoVisible = true;
                _careCardMainPageVM.IsCoverageVisible = false;
                _careCardMainPageVM.IsEServiceVisible = false;
                _careCardMainPageVM.PolicyInforTxtColor = "#150F96";
                _careCardMainPageVM.CoverageTxtColor = "#4B4E53";
                _careCardMainPageVM.EserviceTxtColor = "#4B4E53";
                _careCardMainPageVM.BkColorColumn1 = "#150F96";
                _careCardMainPageVM.BkColorColumn2 = "#FFFFFF";
                _careCardMainPageVM.BkColorColumn3 = "#FFFFFF";
            }
        }

        /// <summary>
        /// Runs its work on the main thread because it updates many bound properties and may await
        /// a member inquiry.
        /// </summary>
        private async void CardView_ItemAppeared(PanCardView.CardsView view, ItemAppearedEventArgs args)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // A preset tab survives only one card appearance. For example, opened with _tap 1,
                // the first card keeps the coverage tab and TapIndex drops to 0, so swiping to
                // another card takes the else branch and returns to the policy info tab.
                if (_careCardMainPageVM.TapIndex == 1 || _careCardMainPageVM.TapIndex == 2)
                {
                    _careCardMainPageVM.TapIndex = 0;
                }
                else
                {
                    _careCardMainPageVM.PolicyInfoImg = "policyinfo.png";
                    _careCardMainPageVM.CoverageImg = "protection.png";
                    _careCardMainPageVM.EserviceImg = "eservice.png";
                    _careCardMainPageVM.IsPolicyInfoVisible = true;
                    _careCardMainPageVM.IsCoverageVisible = false;
                    _careCardMainPageVM.IsEServiceVisible = false;
                    _careCardMainPageVM.PolicyInforTxtColor = "#150F96";
                    _careCardMainPageVM.CoverageTxtColor = "#4B4E53";
                    _careCardMainPageVM.EserviceTxtColor = "#4B4E53";
                    _careCardMainPageVM.BkColorColumn1 = "#150F96";
                    _careCardMainPageVM.BkColorColumn2 = "#FFFFFF";
                    _careCardMainPageVM.BkColorColumn3 = "#FFFFFF";
                }
                // The carousel's index is also used to pick the policy, so PolicyList has to be in
                // the same order as the cards shown.
                _careCardMainPageVM.CardCurrentIndex = args.Index;
                if (_careCardMainPageVM.PolicyList != null)
                {
                    if (_careCardMainPageVM.PolicyList.Count > 0)
                    {
                        // Every detail field below is copied from this one policy so the tabs show
                        // data for the card in view.
                        var policy = _careCardMainPageVM.PolicyList[_careCardMainPageVM.CardCurrentIndex];
                        _careCardMainPageVM.CurrentPolicy = policy;
                        _careCardMainPageVM.PolicyEffDate = policy.policyEffDate;
                        _careCardMainPageVM.PolicyExpDate = policy.policyExpDate;
                        _careCardMainPageVM.MemberEffDate = policy.memberEffDate;
                        _careCardMainPageVM.MemberExpDate = policy.memberExpDate;
                        _careCardMainPageVM.PolicyNumber = policy.policyNo;
                        _careCardMainPageVM.MembershipNumber = policy.MemberNo;
                        _careCardMainPageVM.Subscriber = policy.subscriberShow;
                        _careCardMainPageVM.PaymentInstallment = policy.ModePaymentShow;
                        _careCardMainPageVM.PaymentMethod = policy.PaymentMethodShow;
                        _careCardMainPageVM.PremiumAmount = policy.ModePremium;

                        // The payer name uses the selected language and falls back to the other
                        // one. Because a null name concatenates as empty, two missing Thai names
                        // give " ", which counts as whitespace, so the English names are shown.
                        if (Settings.GeneralSelectedLanguage == "Thai")
                        {
                            var displayTextPayerName = policy.PayerFirstNameTh + " " + policy.PayerLastNameTh;
                            if (string.IsNullOrWhiteSpace(displayTextPayerName))
                            {
                                _careCardMainPageVM.PayerName = policy.PayerFirstNameEn + " " + policy.PayerLastNameEn;
                            }
                            else
                            {
                                _careCardMainPageVM.PayerName = displayTextPayerName;
                            }
                        }
                        else
                        {
                            var displayTextPayerName = policy.PayerFirstNameEn + " " + policy.PayerLastNameEn;
                            if (string.IsNullOrWhiteSpace(displayTextPayerName))
                            {
                                _careCardMainPageVM.PayerName = policy.PayerFirstNameTh + " " + policy.PayerLastNameTh;
                            }
                            else
                            {
                                _careCardMainPageVM.PayerName = displayTextPayerName;
                            }
                        }

                        // Applies the same language choice and fallback to the insured person's
                        // name.
                        if (Settings.GeneralSelectedLanguage == "Thai")
                        {
                            var displayText = policy.InsuredFirstNameTh + " " + policy.InsuredLastNameTh;
                            if (string.IsNullOrWhiteSpace(displayText))
                            {
                                _careCardMainPageVM.InsuredName = policy.InsuredFirstNameEn + " " + policy.InsuredLastNameEn;
                            }
                            else
                            {
                                _careCardMainPageVM.InsuredName = displayText;
                            }
                        }
                        else
                        {
                            var displayText = policy.InsuredFirstNameEn + " " + policy.InsuredLastNameEn;
                            if (string.IsNullOrWhiteSpace(displayText))
                            {
                                _careCardMainPageVM.InsuredName = policy.InsuredFirstNameTh + " " + policy.InsuredLastNameTh;
                            }
                            else
                            {
                                _careCardMainPageVM.InsuredName = displayText;
                            }
                        }

                        _careCardMainPageVM.CategoryFlag = policy.CategoryFlag;
                        _careCardMainPageVM.InsureCardTypeFlag = policy.InsureCardTypeFlag;
                        // A new collection is made from the policy's benefits; CallapseTapped
                        // walks this collection to open and close items.
                        _careCardMainPageVM.BenifitsList = new System.Collections.ObjectModel.ObservableCollection<Benefit>(policy.benefits);
                        // Status "1" shows green Active, "2" or "4" shows red InActive, and "3"
                        // blanks the label. Any other value leaves the text, color and dot from
                        // the previous card.
                        if (policy.CardStatus == "1")
                        {
                            _careCardMainPageVM.ActiveText = "Active";
                            _careCardMainPageVM.ActiveTextColor = "#54B848";
                            _careCardMainPageVM.ActiveImg = "greenDot.png";
                        }
                        if (policy.CardStatus == "2" || policy.CardStatus == "4") //Inactive
                        {
                            _careCardMainPageVM.ActiveText = "InActive";
                            _careCardMainPageVM.ActiveTextColor = "#FD1212";
                            _careCardMainPageVM.ActiveImg = "redDot.png";
                        }
                        if (policy.CardStatus == "3")
                        {
                            _careCardMainPageVM.ActiveText = "";
                            _careCardMainPageVM.ActiveTextColor = "#FFFFFF";
                            _careCardMainPageVM.ActiveImg = "";
                        }

                        // The member inquiry list is cleared on every card change so members from
                        // the previous card are not shown.
                        _careCardMainPageVM.MemberInquiryCollection = new ObservableCollection<MemberInquiryDataInfoResponseModel>();
                        // The inquiry runs only with the coverage tab showing, insured type "1", a
                        // BAU category and a multi-insured card. Whenever the else branch above
                        // ran, coverage is hidden and the inquiry is skipped.
                        if (_careCardMainPageVM.IsCoverageVisible
                            && _careCardMainPageVM.CurrentPolicy.InsuredType.Equals("1")
                            && _careCardMainPageVM.CurrentPolicy.CategoryFlag == PolicyCategory.BAU
                            && _careCardMainPageVM.CurrentPolicy.InsureCardTypeFlag == InsureCardType.MultiInsured
                            )
                        {
                            await _careCardMainPageVM.GetMemberInquiry();
                        }
                        // Called last, after all fields for the current policy have been set.
                        _careCardMainPageVM.TemplateChanged(_careCardMainPageVM.CurrentPolicy);
                    }
                    else
                    {
                        // An empty policy list blanks the status label, in the same way as status
                        // "3".
                        _careCardMainPageVM.ActiveText = "";
                        _careCardMainPageVM.ActiveTextColor = "#FFFFFF";
                        _careCardMainPageVM.ActiveImg = "";
                    }
                }
                else
                {
                    _careCardMainPageVM.ActiveText = "";
                    _careCardMainPageVM.ActiveTextColor = "#FFFFFF";
                    _careCardMainPageVM.ActiveImg = "";
                }
            });
        }

        /// <summary>
        /// The tapped Grid's binding context must be a Card; any other context does nothing.
        /// </summary>
        private async void Img_Tapped(object sender, EventArgs e)
        {
            var itm = sender as Grid;
            var seletedItem = itm.BindingContext as Card;
            if (seletedItem != null)
            {
                // On iOS, landscape is forced on the main thread and a 150 ms delay passes before
                // the push, so the rotation request comes before the new page.
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DependencyService
                        .Get<Interfaces.ISetLandscapeMode>()
                        .ForceLandscape();
                    });
                    await Task.Delay(150);
                }
                // Pushes the card page without animation.
                await Navigation.PushAsync(new CareCardViewPage(seletedItem), false);

            }
        }

        private void LeftImg_Tapped(object sender, EventArgs e)
        {
            if (_careCardMainPageVM.CareCardList != null && _careCardMainPageVM.CareCardList.Count > 0)
            {
                // BannerImageCount is refreshed from the card list on every tap.
                _careCardMainPageVM.BannerImageCount = _careCardMainPageVM.CareCardList.Count;
                // At index 0 the carousel wraps to the last card; e.g. with 3 cards, 0 goes to 2
                // and 2 goes to 1.
                if (LvMainCarouselView.SelectedIndex <= 0)
                {
                    LvMainCarouselView.SelectedIndex = _careCardMainPageVM.CareCardList.Count - 1;
                }
                else
                {
                    LvMainCarouselView.SelectedIndex = (LvMainCarouselView.SelectedIndex - 1) % _careCardMainPageVM.CareCardList.Count;
                }
            }
        }

        /// <summary>
        /// Moves one card forward and wraps from the last card to the first.
        /// </summary>
        private void RightImg_Tapped(object sender, EventArgs e)
        {
            if (_careCardMainPageVM.CareCardList != null && _careCardMainPageVM.CareCardList.Count > 0)
            {
                _careCardMainPageVM.BannerImageCount = _careCardMainPageVM.CareCardList.Count;
                // With 3 cards, index 2 matches the count of 3 and wraps to 0, while index 0 moves
                // to 1.
                if (_careCardMainPageVM.BannerImageCount == LvMainCarouselView.SelectedIndex + 1)
                {
                    LvMainCarouselView.SelectedIndex = (0) % _careCardMainPageVM.CareCardList.Count;
                }
                else
                {
                    // SelectedIndex plus one is below the count here, so the modulo leaves the
                    // value unchanged.
                    LvMainCarouselView.SelectedIndex = (LvMainCarouselView.SelectedIndex + 1) % _careCardMainPageVM.CareCardList.Count;
                }
            }
        }

        /// <summary>
        /// Accordion toggle: the tapped benefit flips between open and closed, and every other
        /// benefit is closed. The loop runs on a thread-pool thread through Task.Run.
        /// </summary>
        async void CallapseTapped(object sender, EventArgs e)
        {
            await Task.Run(async () =>
            {
                var itm = sender as Grid;
                var currentlySelectedItem = itm.BindingContext as Benefit;
                foreach (var i in _careCardMainPageVM.BenifitsList)
                {
                    // Benefits are matched by benefitId, not by reference, so every item sharing
                    // the tapped id gets the same toggle.
                    if (currentlySelectedItem.benefitId == i.benefitId)
                    {
                        // The new state comes from the tapped item's arrow: a visible down arrow
                        // means it was closed, so it opens.
                        if (currentlySelectedItem.IsDownImgVisible)
                        {
                            i.IsDownImgVisible = false;
                            i.IsUpImageVisible = true;
                            i.IsItemOpened = true;
                        }
                        else
                        {
                            i.IsDownImgVisible = true;
                            i.IsUpImageVisible = false;
                            i.IsItemOpened = false;
                        }
                    }
                    else
                    {
                        i.IsDownImgVisible = true;
                        i.IsUpImageVisible = false;
                        i.IsItemOpened = false;
                    }
                }

                // The tracking event is posted back to the main thread with the benefit's id and
                // its Thai and English type names.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    Dictionary<string, string> parameters = new Dictionary<string, string>
                    {
                     { "coverage_id", currentlySelectedItem.benefitId},
                     { "coverage_type_th", currentlySelectedItem.benefitTypeTh},
                        { "coverage_type_en", currentlySelectedItem.benefitTypeEn}
                    };
                    _careCardMainPageVM.eventTracker.SendEvent("coverage_benefit", parameters);
                });
            }).ConfigureAwait(
                    continueOnCapturedContext: false);

        }

        /// <summary>
        /// Cancelling here tells a load that OnAppearing is still awaiting not to show the no-card
        /// popup after the page is gone.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            try
            {
                _careCardMainPageVM.CancelTokenSource.Cancel();
            }
            catch { } 
        }
    }
}
