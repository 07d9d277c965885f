/*
 * Shows a login-error popup that slides a dialog up over a dimmed background and offers ways out
 * of it. Tapping the background or the close control calls HideDialog, which animates the dialog
 * down and pops every popup. Tapping the forgot-PIN label copies stored settings into Constants,
 * then pushes a verification or registration page chosen by policy status and nationality before
 * popping the popups. The show and hide animations raise the DialogShowing, DialogShow and
 * DialogClosing events for subscribers.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Plugin.Connectivity;

using LORVORIX.MobileCustomer.CustomControl;

using SuaveControls.DynamicStackLayout;


using FFImageLoading;
using FFImageLoading.Forms;

using Plugin.Settings;
using Plugin.Settings.Abstractions;
using RestSharp;
using Newtonsoft.Json;

using Acr.UserDialogs;

using Rg.Plugins.Popup.Extensions;

using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;

using Xamarin.Essentials;

namespace LORVORIX.MobileCustomer.Views.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginErrorPopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        protected FingerPrintLoginPopupVM FingerVM;
        public event EventHandler DialogClosed;
        public event EventHandler DialogShow;
        public event EventHandler DialogClosing;
        public event EventHandler DialogShowing;

        public string ispagetype = string.Empty;

        /// <summary>
        /// Guards the forgot-PIN handler against re-entry: while its navigation is being awaited,
        /// further taps find the flag false and do nothing until it is set back to true.
        /// </summary>
        bool FlagClick = true;

        public LoginErrorPopupPage()
        {
            InitializeComponent();

            // The view model gets this page's Navigation and also serves as the binding context
            // for the XAML.
            FingerVM = new FingerPrintLoginPopupVM(Navigation);
            BindingContext = FingerVM;

            PopUpBgLayout.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(HideDialog)
            });

            lblForgetPIN.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(async () =>
                {
                    if (FlagClick)
                    {
                        FlagClick = false;
                        // The "LoginPage" value is passed into the constructors of the Thai-path
                        // pages below.
                        ispagetype = "LoginPage";
                        Constants.ForgotPassFlag = true;
                        Constants.Nationality = Settings.GeneralThaiPeople;
                        // Users with "HavePolicy" and Thai nationality go to IdNumberVerifyPage,
                        // while other Thai users go to RegisterInfoPage. Non-Thai users reach
                        // ForeignerInfoPage in either branch. Each path pushes the new page before
                        // closing the popups.
                        if (Settings.GeneralUserPolicy == "HavePolicy")
                        {
                            Constants.Policy = Settings.GeneralUserPolicy;
                            if (Settings.GeneralThaiPeople == "Thai")
                            {
                                await Navigation.PushAsync(new NewCustomer.IdNumberVerifyPage(false, ispagetype));
                                await Navigation.PopAllPopupAsync();
                            }
                            else
                            {
                                await Navigation.PushAsync(new ForeignerInfo.ForeignerInfoPage());
                                await Navigation.PopAllPopupAsync();
                            }
                        }
                        else
                        {
                            Constants.Policy = Settings.GeneralUserPolicy;
                            if (Settings.GeneralThaiPeople == "Thai")
                            {
                                await Navigation.PushAsync(new NoPolicy.RegisterInfoPage(false, ispagetype));
                                await Navigation.PopAllPopupAsync();
                            }
                            else
                            {
                                await Navigation.PushAsync(new ForeignerInfo.ForeignerInfoPage());
                                await Navigation.PopAllPopupAsync();
                            }
                        }
                        // This is reached only after both awaits complete, so an exception in
                        // navigation leaves the flag false.
                        FlagClick = true;
                    }
                })
            });
        }
        protected async override void OnAppearing()
        {
            base.OnAppearing();
        }
        public void HideDialog()
        {
            HideDialogAnimation(PopUpDialogLayout, PopUpBgLayout);
        }

        public void ShowDialog()
        {
            ShowDialogAnimation(PopUpDialogLayout, PopUpBgLayout);
        }

        protected virtual void OnDialogShow(EventArgs e)
        {
            DialogShow?.Invoke(this, e);
        }

        protected virtual void OnDialogClosing(EventArgs e)
        {
            DialogClosing?.Invoke(this, e);
        }

        protected virtual void OnDialogShowing(EventArgs e)
        {
            DialogShowing?.Invoke(this, e);
        }



        private void ShowDialogAnimation(VisualElement dialog, VisualElement bg)
        {
            // Starts the dialog one background height below its resting place so it slides up into
            // view. For example, with a background 800 high, TranslationY animates from 800 to 0.
            dialog.TranslationY = bg.Height;
            bg.IsVisible = true;
            dialog.IsVisible = true;
            Animation bgAnimation = OpacityAnimation(bg, 0, 0.5);
            Animation menuAnimation = TransLateYAnimation(dialog, bg.Height, 0);
            // Each animation updates every 16 ms over 200 ms. The background fades only to 0.5
            // opacity, so the page behind stays visible but dimmed.
            this.Animate("showBg", bgAnimation, 16, 200, Easing.Linear, (d, f) => { });
            this.Animate("showMenu", menuAnimation, 16, 200, Easing.Linear, (d, f) =>
            {
                OnDialogShow(new EventArgs());
            });
            // Raised right after the animations start, before the completion callback raises
            // DialogShow.
            OnDialogShowing(new EventArgs());
        }

        /// <summary>
        /// The finish callback hides both views and moves the dialog back below the background, so
        /// a later ShowDialog starts from the same place. DialogClosing is raised both there and
        /// after the pop.
        /// </summary>
        private async void HideDialogAnimation(VisualElement dialog, VisualElement bg)
        {
            Animation bgAnimation = OpacityAnimation(bg, 0.5, 0);
            Animation menuAnimation = TransLateYAnimation(dialog, 0, bg.Height);
            this.Animate("hideBg", bgAnimation, 16, 200, Easing.Linear, (d, f) => { });
            this.Animate("hideMenu", menuAnimation, 16, 200, Easing.Linear, (d, f) =>
            {
                bg.IsVisible = false;
                dialog.IsVisible = false;
                dialog.TranslationY = PopUpBgLayout.Height;
                OnDialogClosing(new EventArgs());
            });
            // Awaited right after the animations start, not after they finish.
            await Navigation.PopAllPopupAsync(true);
            OnDialogClosing(new EventArgs());
        }



        /// <summary>
        /// Each helper returns an Animation whose callback writes the interpolated value straight
        /// onto the element.
        /// </summary>
        private static Animation TransLateYAnimation(VisualElement element, double from, double to)
        {
            return new Animation(d => element.TranslationY = d, from, to);
        }

        private static Animation TransLateXAnimation(VisualElement element, double from, double to)
        {
            return new Animation(d => element.TranslationX = d, from, to);
        }

        private static Animation OpacityAnimation(VisualElement element, double from, double to)
        {
            return new Animation(d => element.Opacity = d, from, to);
        }

        private void ClosePopUp_Tapped(object sender, EventArgs e)
        {
            HideDialog();
        }

        /// <summary>
        /// Pushes the landing page first, then HideDialog animates the dialog out and pops the
        /// popups.
        /// </summary>
        private async void LoginMySolrario_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Landing.LandingPage());
            HideDialog();
        }
    }
}
