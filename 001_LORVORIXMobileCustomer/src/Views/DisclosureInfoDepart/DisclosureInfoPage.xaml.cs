/*
 * Drives a page where the user picks one of two disclosure choices and may enter a tax ID. The
 * constructor creates the view model, binds it and decides from Settings whether the tax ID field
 * is shown; OnAppearing then loads tax details, shows the tax grid for non-TH nationalities and
 * restores the saved choice. Both tap handlers and the restore path set the same state (the
 * Constants flags, the view model's Purpose and the paired circle/check images) and then call
 * ContinueBtnRecord, which sets ContinueBtnColor from the selection, nationality and tax number.
 * Typing in the tax field keeps TaxNo in sync and recomputes the color without any alerts.
 */
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Helpers;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.DisclosureInfoDepart
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisclosureInfoPage   : ContentPage
    {
        /// <summary>
        /// Created once in the constructor and also used as the binding context, so every handler
        /// reads and writes page state through this instance.
        /// </summary>
        protected DisclosureInfoPageVM _DisclosureInfoPageVM; 
        public DisclosureInfoPage()
        {
            InitializeComponent();
            _DisclosureInfoPageVM = new DisclosureInfoPageVM(Navigation);
            BindingContext = _DisclosureInfoPageVM;
            // Only the pair Foreigner plus HavePolicy shows the tax ID field and raises its
            // MaxLength to 25; every other combination hides it and leaves MaxLength untouched.
            if(Settings.GeneralThaiPeople == "Foreigner" && Settings.GeneralUserPolicy == "HavePolicy")
            {
                _DisclosureInfoPageVM.IsTexIdVisible = true;
                TxtTaxID.MaxLength = 25;
            }
            else
            {
                _DisclosureInfoPageVM.IsTexIdVisible = false;
            }
            // Pads the page content to the iOS safe area insets.
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Awaited first, so the nationality, Purpose and TaxNo checks below read the view
            // model only after GetTaxDetails has finished.
            await _DisclosureInfoPageVM.GetTaxDetails();
            // An empty or whitespace nationality leaves GrdTax's visibility as it was.
            if (!string.IsNullOrWhiteSpace(_DisclosureInfoPageVM.Nationality))
            {
                if (_DisclosureInfoPageVM.Nationality == "TH")
                {
                    GrdTax.IsVisible = false;
                }
                else
                {
                    GrdTax.IsVisible = true;
                }
            }
            // Restores the saved choice with the same steps as the two tap handlers, so a change
            // to one copy has to be made to the other as well.
            if (_DisclosureInfoPageVM.Purpose)
            {
                Constants.IsWishes = true;
                Constants.IsNoDesire = false;
                _DisclosureInfoPageVM.Purpose = true;
                GrdWishes.IsVisible = true;
                imgWishesCircle.IsVisible = false;
                imgWishesCheck.IsVisible = true;
                imgDesireCircle.IsVisible = true;
                imgDesireCheck.IsVisible = false;
                GrdNoDesire.IsVisible = false;
                await ContinueBtnRecord();
            }
            else
            {
                Constants.IsNoDesire = true;
                Constants.IsWishes = false;
                _DisclosureInfoPageVM.Purpose = false;
                GrdNoDesire.IsVisible = true;
                imgDesireCircle.IsVisible = false;
                imgDesireCheck.IsVisible = true;
                imgWishesCircle.IsVisible = true;
                imgWishesCheck.IsVisible = false;
                GrdWishes.IsVisible = false;
                await ContinueBtnRecord();
            }
        }
        /// <summary>
        /// The two Constants flags are kept mutually exclusive, and the selected option shows its
        /// check image while the other option shows its circle.
        /// </summary>
        private async void BtnWishes_Tapped(object sender, EventArgs e)
        {
            try
            {
                Constants.IsWishes = true;
                Constants.IsNoDesire = false;
                _DisclosureInfoPageVM.Purpose = true;
                GrdWishes.IsVisible = true;
                imgWishesCircle.IsVisible = false;
                imgWishesCheck.IsVisible = true;
                imgDesireCircle.IsVisible = true;
                imgDesireCheck.IsVisible = false;
                GrdNoDesire.IsVisible = false;
                await ContinueBtnRecord();
            }
            catch (Exception)
            {
            }
        }      
        private async void BtnNoDesire_Tapped(object sender, EventArgs e)
        {
            try
            {
                Constants.IsNoDesire = true;
                Constants.IsWishes = false;
                _DisclosureInfoPageVM.Purpose = false;
                GrdNoDesire.IsVisible = true;
                imgDesireCircle.IsVisible = false;
                imgDesireCheck.IsVisible = true;
                imgWishesCircle.IsVisible = true;
                imgWishesCheck.IsVisible = false;
                GrdWishes.IsVisible = false;
                await ContinueBtnRecord();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Reads the selection from which check image is visible, so callers must set the image
        /// visibility before calling.
        /// </summary>
        private async Task ContinueBtnRecord()
        {
            if (imgWishesCheck.IsVisible)
            {
                // A TH nationality enables the button without any tax number.
                if (_DisclosureInfoPageVM.Nationality == "TH")
                {
                    _DisclosureInfoPageVM.ContinueBtnColor = "#150F96";
                }
                else if (Settings.GeneralThaiPeople == "Foreigner" && Settings.GeneralUserPolicy == "HavePolicy")
                {
                    // For a foreigner with a policy, any non-empty tax number is accepted whatever
                    // its length.
                    if (!string.IsNullOrEmpty(_DisclosureInfoPageVM.TaxNo))
                    {
                        if (_DisclosureInfoPageVM.TaxNo.Length > 0)
                        {
                             _DisclosureInfoPageVM.ContinueBtnColor = "#150F96";
                        }
                        else
                        {
                            await UserDialogs.Instance.AlertAsync("Please enter 25 digit Tax ID", "Alert", "Okay");
                        }
                    }
                    else
                    {
                        _DisclosureInfoPageVM.ContinueBtnColor = "#CDD0CF";
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(_DisclosureInfoPageVM.TaxNo))
                    {
                        // Other users need exactly 13 characters: with 12 the alert is shown and
                        // ContinueBtnColor keeps its previous value, while an empty TaxNo sets
                        // #CDD0CF.
                        if (_DisclosureInfoPageVM.TaxNo.Length == 13)
                        {
                             _DisclosureInfoPageVM.ContinueBtnColor = "#150F96";
                        }
                        else
                        {
                            await UserDialogs.Instance.AlertAsync("Please enter 13 digit Tax ID", "Alert", "Okay");
                        }
                    }
                    else
                    {
                        _DisclosureInfoPageVM.ContinueBtnColor = "#CDD0CF";
                    }
                }
                
            }
            else if (imgDesireCheck.IsVisible)
            {
                 // The no-desire choice needs no tax number.
                 _DisclosureInfoPageVM.ContinueBtnColor = "#150F96";
            }
            else
            {
                 // Reached only when neither check image is visible.
                 _DisclosureInfoPageVM.ContinueBtnColor = "#CDD0CF";
            }
        }

        /// <summary>
        /// Runs on every keystroke and ignores both nationality and the selected choice. For
        /// example, a foreigner with a policy typing "A" gets #150F96; any other user gets #150F96
        /// at 13 characters and #CDD0CF at 12 or 14.
        /// </summary>
        private void TxtTaxID_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                _DisclosureInfoPageVM.TaxNo = TxtTaxID.Text;
                if (TxtTaxID.Text.Length > 0 && ((Settings.GeneralThaiPeople == "Foreigner" && Settings.GeneralUserPolicy == "HavePolicy") || TxtTaxID.Text.Length == 13))
                {
                     _DisclosureInfoPageVM.ContinueBtnColor = "#150F96";
                }
                else
                {
                     _DisclosureInfoPageVM.ContinueBtnColor = "#CDD0CF";
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
