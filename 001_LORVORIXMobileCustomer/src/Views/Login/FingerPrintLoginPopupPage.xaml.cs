/*
 * A popup runs a biometric login, slides itself in and out with animations, and replaces the app's
 * main page when authentication succeeds. The constructor sets the view-model as the binding
 * context, lets a tap on the background close the popup, and subscribes to three MessagingCenter
 * messages: hide, success and failure. When Helpers.Constants.IsiPhoneX is set, the method label
 * is hidden and ILocalAuth authentication starts at once. Otherwise the view-model's login command
 * starts from OnAppearing. Hiding fades the background and drops the dialog, then pops every popup
 * from the navigation stack.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using Plugin.Multilingual;
using Acr.UserDialogs;

namespace LORVORIX.MobileCustomer.Views.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FingerPrintLoginPopupPage : PopupPage
    {
        protected FingerPrintLoginPopupVM FingerVM;
        LoginErrorPopupPage _ErrorPopupPage;
        public event EventHandler DialogClosed;
        public event EventHandler DialogShow;
        public event EventHandler DialogClosing;
        public event EventHandler DialogShowing;

        public FingerPrintLoginPopupPage()
        {
            InitializeComponent();
            // The view-model is given this page's Navigation and becomes the binding context for
            // the XAML bindings.
            FingerVM = new FingerPrintLoginPopupVM(Navigation);
            BindingContext = FingerVM;

            //bg close
            PopUpBgLayout.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(HideDialog) });
            //Event
            MessagingCenter.Subscribe<string>(this, "HideFingerDialog", async (sender) =>
            {
                HideDialog();
            });
            if (Helpers.Constants.IsiPhoneX)
            {
                LbLFingerLoginMethod.IsVisible = false;
                DependencyService.Get<Interfaces.ILocalAuth>().AuthenticateUser();
            }
            else
            {
                LbLFingerLoginMethod.IsVisible = true;
            }

            // The work is marshalled to the main thread because replacing MainPage and running
            // animations must happen on the UI thread.
            MessagingCenter.Subscribe<string>(this, "SuccessfullyAuthenticated", (status) =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    HideDialog();
                    // Making a fresh NavigationPage the root leaves the login pages out of the new
                    // back stack.
                    Application.Current.MainPage = new NavigationPage(new HomepageCustomer.HomepageCustomerPage());
                });
            });

            //failed to authenticate due to any error
            MessagingCenter.Subscribe<string>(this, "AuthenticationFailed", (status) =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The same alert is shown for every failure message, whatever status string it
                    // carries.
                    UserDialogs.Instance.Alert("Face Id not found.", "Alert", "Ok");
                });
            });
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Unless the device flag is set, the view-model login starts each time the popup appears, not only once.
            if (!Helpers.Constants.IsiPhoneX)
                FingerVM.FingerLoginCommandAsync(null);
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
            // Copying the delegate to a local first means an unsubscribe between the null check
            // and the call cannot leave a null to invoke.
            EventHandler handler = DialogShow;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnDialogClosing(EventArgs e)
        {
            EventHandler handler = DialogClosing;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnDialogShowing(EventArgs e)
        {
            EventHandler handler = DialogShowing;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void ShowDialogAnimation(VisualElement dialog, VisualElement bg)
        {
            // The dialog starts one background height below its resting place. For example, with a
            // background 800 high it slides from 800 to 0 in 200 ms at 16 ms per frame.
            dialog.TranslationY = bg.Height;
            bg.IsVisible = true;
            dialog.IsVisible = true;

            var showBgAnimation = OpacityAnimation(bg, 0, 0.5);
            var showMenuAnimation = TransLateYAnimation(dialog, bg.Height, 0);
            // Both animations run side by side under separate names. DialogShow fires only when
            // showMenu finishes, while DialogShowing is raised straight after the start, so
            // Showing comes before Show.
            this.Animate("showBg", showBgAnimation, 16, 200);
            this.Animate("showMenu", showMenuAnimation, 16, 200, Easing.Linear, (v, k) => { OnDialogShow(new EventArgs()); });
            OnDialogShowing(new EventArgs());
        }

        private async void HideDialogAnimation(VisualElement dialog, VisualElement bg)
        {
            // This mirrors the show animation: opacity goes from 0.5 to 0, and the dialog moves
            // from 0 down to the background height.
            var hideBgAnimation = OpacityAnimation(bg, 0.5, 0);
            var hideMenuAnimation = TransLateYAnimation(dialog, 0, bg.Height);
            this.Animate("hideBg", hideBgAnimation, 16, 200);
            this.Animate("hideMenu", hideMenuAnimation, 16, 200, Easing.Linear, (v, k) =>
            {
                // On finish, both layouts are hidden and the offset is reset, so the next
                // ShowDialog starts from below again.
                bg.IsVisible = false;
                dialog.IsVisible = false;
                dialog.TranslationY = PopUpBgLayout.Height;
                OnDialogClosing(new EventArgs());
            });
            // The pop is awaited without waiting for the animation. DialogClosing is raised here
            // after the pop, and again from the hideMenu finished callback.
            await Navigation.PopAllPopupAsync();
            OnDialogClosing(new EventArgs());
        }

        static Animation TransLateYAnimation(VisualElement element, double from, double to)
        {
            // Each helper wraps one property setter in an Animation that interpolates from one
            // value to another. The timing and easing come from the Animate call.
            return new Animation(d => element.TranslationY = d, from, to);
        }

        static Animation TransLateXAnimation(VisualElement element, double from, double to)
        {
            return new Animation(d => element.TranslationX = d, from, to);
        }

        static Animation OpacityAnimation(VisualElement element, double from, double to)
        {
            return new Animation(d => element.Opacity = d, from, to);
        }

        /// <summary>
        /// This XAML tap handler takes the same hide path as a tap on the background.
        /// </summary>
        async void ClosePopUp_Tapped(object sender, EventArgs e)
        {
            HideDialog();
        }
    }
}
