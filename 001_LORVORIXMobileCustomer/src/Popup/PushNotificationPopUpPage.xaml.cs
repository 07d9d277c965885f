/*
 * Asks the user whether to allow push notifications, stores the answer and then moves on to login
 * or nationality selection. The constructor picks a label from the stored user id, and that label
 * later decides which page follows. ShowDialog and HideDialog fade the background and slide the
 * dialog vertically, raising the showing, show and closing events along the way. Either answer
 * hides the dialog before pushing the next page.
 */
using System;
using System.Linq;
using LORVORIX.MobileCustomer.Helpers;
using Plugin.FirebasePushNotification;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PushNotificationPopUpPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Holds one of two resource labels chosen in the constructor, and the tap handlers compare
        /// it with AppResource.LabelMySolrarioLanding to pick the next page.
        /// </summary>
        public string RegisterFusionLogin;
        public PushNotificationPopUpPage()
        {  
            InitializeComponent();
            // Tapping the background layout runs HideDialog, so tapping outside the dialog closes
            // it.
            PopUpBgLayout.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(HideDialog) });
            // A non-empty stored user id selects the landing label, which later leads to the login
            // page; otherwise the register label leads to nationality selection.
            if (!string.IsNullOrEmpty(Settings.GeneralUserId))
            {
                RegisterFusionLogin = AppResource.LabelMySolrarioLanding;
            }
            else
            {
                RegisterFusionLogin = AppResource.LabelRegister;
            }
        }
         
        public event EventHandler DialogClosed;
        public event EventHandler DialogShow;
        public event EventHandler DialogClosing;

        public event EventHandler DialogShowing;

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
            // The dialog starts shifted down by the background's full height, so sliding it to 0
            // brings it up into view.
            dialog.TranslationY = bg.Height;
            bg.IsVisible = true;
            dialog.IsVisible = true;
            var bgTask = OpacityAnimation(bg, 0, 0.5);
            var task = TransLateYAnimation(dialog, bg.Height, 0);
            // Both animations use a 16 ms rate and 200 ms length, so the background fades from 0
            // to 0.5 opacity while the dialog slides.
            this.Animate("showBg", bgTask, 16, 200, Easing.Linear, (d, f) => { });
            this.Animate("showMenu", task, 16, 200, Easing.Linear, (d, f) =>
            {
                OnDialogShow(new EventArgs());
            });
            // DialogShowing fires as soon as the animations are started, while DialogShow fires
            // only from the slide's finished callback.
            OnDialogShowing(new EventArgs());
        }

        private async void HideDialogAnimation(VisualElement dialog, VisualElement bg)
        {
            var bgTask = OpacityAnimation(bg, 0.5, 0);
            var task = TransLateYAnimation(dialog, 0, bg.Height);
            // This reverses the show sequence: the background fades from 0.5 to 0 while the dialog
            // slides from 0 down to the background height.
            this.Animate("hideBg", bgTask, 16, 200, Easing.Linear, (d, f) => { });
            this.Animate("hideMenu", task, 16, 200, Easing.Linear, (d, f) =>
            {
                // The finished callback hides both elements and parks the dialog below the screen,
                // so the next show starts from the same position.
                bg.IsVisible = false;
                dialog.IsVisible = false;
                dialog.TranslationY = PopUpBgLayout.Height;
                OnDialogClosing(new EventArgs());
            });
            // Animate does not wait for the animation, so the popups are popped while the hide
            // animation may still be running.
            await Navigation.PopAllPopupAsync(true);
            OnDialogClosing(new EventArgs());
        }

        /// <summary>
        /// Each helper returns an Animation whose callback sets one property to each interpolated
        /// value from 'from' to 'to'.
        /// </summary>
        static Animation TransLateYAnimation(VisualElement element, double from, double to)
        {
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
        private async void DoesNotAllow_Tapped(object sender, EventArgs e)
        {
            // Both settings are stored as the string "false", and only this handler unsubscribes
            // from the "general" topic.
            Settings.GeneralPushNotificationEnable = "false";
            Settings.GeneralOpenNotificationEnabled = "false";
            CrossFirebasePushNotification.Current.Unsubscribe("general");
            // The landing label sends a returning user to login; otherwise the nationality page
            // opens with a null argument.
            if (RegisterFusionLogin == AppResource.LabelMySolrarioLanding)
            {
                HideDialog();
               await Navigation.PushAsync( new Views.Login.LoginPage());
            }
            else
            {
                HideDialog();
                await Navigation.PushAsync(  new Views.Nationality.ChooseNationalityPage(null));                                
            }
        }
        private  async void Allow_Tapped(object sender, EventArgs e)
        {
            // Allow stores "true" for both settings, subscribes to no topic here, and routes
            // exactly like DoesNotAllow_Tapped.
            Settings.GeneralPushNotificationEnable = "true";
            Settings.GeneralOpenNotificationEnabled = "true"; 
            if (RegisterFusionLogin == AppResource.LabelMySolrarioLanding)
            {
                HideDialog();
                await Navigation.PushAsync(new Views.Login.LoginPage());
            }
            else
            {
                HideDialog();
               await Navigation.PushAsync(new Views.Nationality.ChooseNationalityPage(null));
            }
             
        }
    }
}
