/*
 * Runs the login screen, which binds to a new LoginVM and waits for MessagingCenter messages: on
 * "SuccessfullyAuthenticated" it fetches consent and then picks the next page, and on
 * "AuthenticationFailed" it shows an alert. The parameterless constructor is the launch path,
 * which replaces the main page with the customer homepage or the terms pages. The bool constructor
 * is the resume path, which hides the back image, centres the title and, when consent is given,
 * pops back instead of replacing the main page. OnAppearing opens the fingerprint popup when the
 * setting allows it, and the hardware back button is swallowed while resuming.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Application = Xamarin.Forms.Application;
using NavigationPage = Xamarin.Forms.NavigationPage;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Views.HomepageCustomer;
using LORVORIX.MobileCustomer.Views.TermsCondition;

namespace LORVORIX.MobileCustomer.Views.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {

        LoginErrorPopupPage _loginErrorPopupPage;
        /// <summary>
        /// Built fresh in each constructor and used as the binding context; it carries the OnResume
        /// flag and the consent flag that the message handlers read.
        /// </summary>
        protected LoginVM LoginVM;
        /// <summary>
        /// Static, so every LoginPage from either constructor shares this one key, and a new page's
        /// Unsubscribe removes the handler registered by an older page.
        /// </summary>
        static readonly object AuthSubscriber = new object();
        public LoginPage()
        {
            InitializeComponent();
            this.LoginVM = new LoginVM(Navigation);
            this.BindingContext = LoginVM;
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);

            // Each constructor subscribes to "SuccessfullyAuthenticated" with a shared subscriber
            // key and the message carries a string sender. Any earlier handler is removed first,
            // so only the most recently created page handles the message.
            MessagingCenter.Unsubscribe<string>(AuthSubscriber, "SuccessfullyAuthenticated");
            MessagingCenter.Subscribe<string>(AuthSubscriber, "SuccessfullyAuthenticated", sender =>
                                              {
                                                  // The message can arrive off the UI thread, and the
                                                  // handler replaces MainPage, so the work is
                                                  // marshalled onto the main thread.
                                                  Device.BeginInvokeOnMainThread(async () =>
                                                                                 {

                                                                                     // Awaited first because ConsentTelemedFlag is read
                                                                                     // straight afterwards and must reflect the fetched
                                                                                     // consent.
                                                                                     await this.LoginVM.GetConsentAsync();

                                                                                     // Only a value equal to true leads to the homepage;
                                                                                     // false, or null if the flag is nullable, falls
                                                                                     // through to the terms page.
                                                                                     if (this.LoginVM.ConsentTelemedFlag == true)
                                                                                     {
                                                                                         // Replacing MainPage drops the whole login
                                                                                         // navigation stack rather than pushing on top of it.
                                                                                         Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());


                                                                                     }
                                                                                     else
                                                                                     {
                                                                                         Application.Current.MainPage = new NavigationPage(new TermsAndConditionsPageOne("Launch"));

                                                                                     }
                                                                                 });


                                              });

            // Keyed by this instance rather than the shared key, so each page registers its own
            // alert handler and nothing here removes an earlier one.
            MessagingCenter.Subscribe<string>(this, "AuthenticationFailed", sender =>
                                              {
                                                  Device.BeginInvokeOnMainThread(async () =>
                                                                                 {
                                                                                     UserDialogs.Instance.Alert("Face Id not found.", "Alert", "Ok");

                                                                                 });


                                              });

            // Only Android tablets get these adjustments; other devices keep the sizes set in the
            // XAML.
            if ((Device.RuntimePlatform == Device.Android) && (Device.Idiom == TargetIdiom.Tablet))
            {
                // The left-hand grids (1, 4, 7) get a 100 left margin and the right-hand grids (3,
                // 6, 9) a 100 right margin, which pulls the keypad columns toward the centre.
                GridNum1.Margin = new Thickness(100, 0, 0, 0);
                GridNum3.Margin = new Thickness(0, 0, 100, 0);
                GridNum4.Margin = new Thickness(100, 0, 0, 0);
                GridNum6.Margin = new Thickness(0, 0, 100, 0);
                GridNum7.Margin = new Thickness(100, 0, 0, 0);
                GridNum9.Margin = new Thickness(0, 0, 100, 0);

                // Every digit circle, 0 through 9, is enlarged to 90 by 90.
                CircleNum1.WidthRequest = 90;
                CircleNum2.WidthRequest = 90;
                CircleNum3.WidthRequest = 90;
                CircleNum4.WidthRequest = 90;
                CircleNum5.WidthRequest = 90;
                CircleNum6.WidthRequest = 90;
                CircleNum7.WidthRequest = 90;
                CircleNum8.WidthRequest = 90;
                CircleNum9.WidthRequest = 90;
                CircleNum0.WidthRequest = 90;

                CircleNum1.HeightRequest = 90;
                CircleNum2.HeightRequest = 90;
                CircleNum3.HeightRequest = 90;
                CircleNum4.HeightRequest = 90;
                CircleNum5.HeightRequest = 90;
                CircleNum6.HeightRequest = 90;
                CircleNum7.HeightRequest = 90;
                CircleNum8.HeightRequest = 90;
                CircleNum9.HeightRequest = 90;
                CircleNum0.HeightRequest = 90;

                // The cross image gets the same 100 right margin as the right-hand column, so it
                // stays lined up with the indented keypad.
                CrossImg.WidthRequest = 40;
                CrossImg.HeightRequest = 40;
                CrossImg.Margin = new Thickness(0, 0, 100, 0);
            }
        }

        /// <summary>
        /// Resume path; the flag is stored on the view model so both the layout below and the later
        /// message handler can read it.
        /// </summary>
        public LoginPage(bool _onResume)
        {
            InitializeComponent();
            this.LoginVM = new LoginVM(Navigation);
            this.BindingContext = LoginVM;
            

            // Must be set before the check below and before any message arrives, because the
            // success handler branches on it.
            this.LoginVM.OnResume = _onResume;

            if (this.LoginVM.OnResume)
            {
                backImg.IsVisible = false;
                // Collapsing rows 0 and 2 to zero and giving row 1 a star height lets the title
                // take the full width once the back image is hidden.
                this.LoginVM.TitleRow0 = new GridLength(0, GridUnitType.Absolute);
                this.LoginVM.TitleRow1 = new GridLength(1, GridUnitType.Star);
                this.LoginVM.TitleRow2 = new GridLength(0, GridUnitType.Absolute);

                gridTitle.HorizontalOptions = LayoutOptions.FillAndExpand;
                titlePage.HorizontalOptions = LayoutOptions.FillAndExpand;
                titlePage.HorizontalTextAlignment = TextAlignment.Center;
            }

            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);

            // Uses the same shared key as the launch constructor, so a resume page takes over the
            // success message from any earlier login page.
            MessagingCenter.Unsubscribe<string>(AuthSubscriber, "SuccessfullyAuthenticated");
            MessagingCenter.Subscribe<string>(AuthSubscriber, "SuccessfullyAuthenticated", sender =>
                                              {
                                                  Device.BeginInvokeOnMainThread(async () =>
                                                                                 {

                                                                                     await this.LoginVM.GetConsentAsync();
                                                                                     // OnResume is read when the message is handled, not
                                                                                     // when the handler is registered.
                                                                                     if (LoginVM.OnResume == true)
                                                                                     {

                                                                                         if (this.LoginVM.ConsentTelemedFlag == true)
                                                                                         {
                                                                                             // With consent given, a resumed login pops itself
                                                                                             // and returns to the page beneath it instead of
                                                                                             // rebuilding the app's root page.
                                                                                             await Navigation.PopAsync();
                                                                                         }
                                                                                         else
                                                                                         {
                                                                                             // Without consent, the resume path still resets the
                                                                                             // root to the terms page, the same as on launch.
                                                                                             Application.Current.MainPage = new NavigationPage(new TermsAndConditionsPageOne("Launch"));
                                                                                         }
                                                                                     }

                                                                                     else
                                                                                     {
                                                                                         if (this.LoginVM.ConsentTelemedFlag == true)
                                                                                         {
                                                                                             Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());


                                                                                         }
                                                                                         else
                                                                                         {
                                                                                             Application.Current.MainPage = new NavigationPage(new TermsAndConditionsPageOne("Launch"));

                                                                                         }
                                                                                     }
                                                                                 });


                                              });

            MessagingCenter.Subscribe<string>(this, "AuthenticationFailed", sender =>
                                              {
                                                  Device.BeginInvokeOnMainThread(async () =>
                                                                                 {
                                                                                     UserDialogs.Instance.Alert("Face Id not found.", "Alert", "Ok");

                                                                                 });


                                              });
        }

        /// <summary>
        /// async void override: the framework does not await it, so an exception from the popup
        /// call is not returned to the caller.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The setting must equal "Yes" exactly; any other value, including null, skips the
            // biometric popup.
            if (Helpers.Settings.GeneralFaceFingerScanEnabled == "Yes")
            {
                // Runs on every appearance, so the popup opens again each time the page comes back
                // into view.
                await this.LoginVM.OpenFingerPrintLoginPopupPage();
            }

        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so a resume login cannot be dismissed
            // without authenticating; otherwise the default back handling applies.
            if (this.LoginVM.OnResume == true)
            {
                return true;
            }


            return base.OnBackButtonPressed();
        }
    }
}
