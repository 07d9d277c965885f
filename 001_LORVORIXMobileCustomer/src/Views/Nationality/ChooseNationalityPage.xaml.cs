/*
 * Lets the user choose between a Thai and a foreigner registration, then opens the next page. Each
 * option tap restyles both option frames and swaps the globe icons. It also enables the Continue
 * button and records the choice twice: in IsPageType, which this page passes on, and in the shared
 * Constants.Nationality. The Continue handler branches on the page type given to the constructor.
 * "LoginPage" goes straight to RegisterInfoPage. Any other value first resets the shared
 * registration fields and consent states, then opens the terms page with the chosen nationality.
 */
using System;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Nationality
{
    /// <summary>
    /// Class to handle Choose Nationality Page
    /// </summary>
    /// <seealso cref="Xamarin.Forms.ContentPage" />
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChooseNationalityPage : ContentPage
    {
        #region =========== Global Declaration ===========
        /// <summary>
        /// The page view model
        /// </summary>
        protected ChooseNationalityPageVM chooseNationalityPageVM;

        /// <summary>
        /// The is page type
        /// </summary>
        public string IsPageType = string.Empty;

        /// <summary>
        /// The is page type1
        /// </summary>
        public string IsPageType1 = string.Empty;
        #endregion

        #region ========== Page initialization ==========
        /// <summary>
        /// Initializes a new instance of the <see cref="ChooseNationalityPage" /> class.
        /// </summary>
        /// <param name="_pagetype">IS page type</param>
        public ChooseNationalityPage(string _pagetype)
        {
            // InitializeComponent must run first, because the handlers below use the named XAML
            // elements it creates.
            InitializeComponent();
            // The view model gets this page's Navigation and becomes the binding context, so XAML
            // bindings such as ContinueBtnArrow read from it.
            chooseNationalityPageVM = new ChooseNationalityPageVM(Navigation);
            BindingContext = chooseNationalityPageVM;
            // Keeps the caller's page type, which ContinueButton_Tapped compares with "LoginPage"
            // to choose the next page.
            IsPageType1 = _pagetype;
            // On iOS, the page content is placed inside the safe area.
            On<iOS>().SetUseSafeArea(true);
        }
        #endregion

        #region =========== Private Method ==========

        #region  [BackButton_Tapped Event Handler]
        /// <summary>
        /// Handles the Tapped event of the BackButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        async void BackButton_Tapped(object sender, EventArgs e)
        {
            // Returns to the page that pushed this one.
            await Navigation.PopAsync();
        }
        #endregion

        #region Register On Click Event Method
        /// <summary>
        /// method triggers when register button clicks
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void RegisterButton_Tapped(object sender, EventArgs e)
        {
            // Highlights the Thai frame and dims the foreigner frame. Both tap handlers set both
            // frames, so the look always matches the last tap.
            RegisterFrame.BackgroundColor = Color.FromHex("#150F96");
            lblRegister.TextColor = Color.FromHex("#FFFFFF");
            lblForeigner.TextColor = Color.FromHex("#150F96");
            ForeignerFrame.BackgroundColor = Color.FromHex("#F4F7F9");
            // The page field is what Continue passes on; the Constants copy can be read outside
            // this page.
            this.IsPageType = "Thai";
            Constants.Nationality = "Thai";
            // Enables Continue and gives it the active colour once an option is chosen.
            ContinueBtn.IsEnabled = true;
            ContinueBtn.BackgroundColor = Color.FromHex("#150F96");
            lblContinue.TextColor = Color.FromHex("#FFFFFF");
            chooseNationalityPageVM.ContinueBtnArrow = "arrow.png";
            // Within each globe icon pair, this handler shows one image and hides the other; the
            // foreigner handler reverses every pair.
            ImgGlobleBlueThai.IsVisible = false;
            ImgGlobleWhiteThai.IsVisible = true;
            ImgGlobleBlue.IsVisible = true;
            ImgGlobleWhite.IsVisible = false;
        }
        #endregion

        #region Foreigner On Click Event Method
        /// <summary>
        /// method triggers when foreigner button clicks
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ForeignerButton_Tapped(object sender, EventArgs e)
        {
            ForeignerFrame.BackgroundColor = Color.FromHex("#150F96");
            lblForeigner.TextColor = Color.FromHex("#FFFFFF");
            lblRegister.TextColor = Color.FromHex("#150F96");
            RegisterFrame.BackgroundColor = Color.FromHex("#F4F7F9");
            // Mirrors the Thai handler, storing "Foreigner" both on the page and in the shared
            // constant.
            this.IsPageType = "Foreigner";
            Constants.Nationality = "Foreigner";
            ContinueBtn.IsEnabled = true;
            ContinueBtn.BackgroundColor = Color.FromHex("#150F96");
            lblContinue.TextColor = Color.FromHex("#FFFFFF");
            chooseNationalityPageVM.ContinueBtnArrow = "arrow.png";
            // Reverses the icon visibility set by the Thai handler.
            ImgGlobleBlueThai.IsVisible = true;
            ImgGlobleWhiteThai.IsVisible = false;
            ImgGlobleBlue.IsVisible = false;
            ImgGlobleWhite.IsVisible = true;
        }
        #endregion

        #region Continue On Click Event Method
        /// <summary>
        /// method triggers when Continue button clicks
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async void ContinueButton_Tapped(object sender, EventArgs e)
        {
            // This is an exact, case-sensitive comparison. On this path, the shared registration
            // data and consent states are not reset.
            if (IsPageType1 == "LoginPage")
            {
                await Navigation.PushAsync(new NoPolicy.RegisterInfoPage(false, IsPageType1));
            }
            else
            {
                // Blanks the shared registration fields so values from an earlier attempt do not
                // reach the new registration.
                Constants.NewUserRegitration.passportNo = "";
                Constants.NewUserRegitration.firstNameTH = "";
                Constants.NewUserRegitration.lastNameTH = "";
                Constants.NewUserRegitration.firstNameEN = "";
                Constants.NewUserRegitration.lastNameEN = "";
                Constants.NewUserRegitration.middleNameTH = "";
                Constants.NewUserRegitration.middleNameEN = "";
                Constants.NewUserRegitration.gender = "";
                Constants.NewUserRegitration.email = "";
                Constants.NewUserRegitration.mobileNo = "";
                // Sets both consent steps back to Idle for the new registration.
                Constants.ConsentRegisterPart1 = ConsentState.Idle;
                Constants.ConsentRegisterPart2 = ConsentState.Idle;
                // Passes IsPageType, which is "Thai" or "Foreigner" after an option tap and empty
                // before one.
                await Navigation.PushAsync(new TermsCondition.TermsAndConditionsPageOne(IsPageType));
            }
        }
        #endregion
        #endregion
    }
}
