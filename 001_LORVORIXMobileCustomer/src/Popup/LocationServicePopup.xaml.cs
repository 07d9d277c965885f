/*
 * A location-permission prompt shown as a popup: it records the user's choice as a "true" or
 * "false" string in a shared setting and then either opens a system settings screen or moves on to
 * a hospital search page. The constructor resets that setting to "false" and stores a caller-given
 * mode string that later picks which settings screen to open. Tapping the backdrop or the close
 * control pops every open popup. The animation helpers slide the dialog in from below while fading
 * the backdrop, and raise the showing and show events around that animation.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Views;

namespace LORVORIX.MobileCustomer.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocationServicePopup : PopupPage
    {
        public event EventHandler DialogClosed;
        public event EventHandler DialogShow;
        public event EventHandler DialogClosing;
        public event EventHandler DialogShowing;
        int j = 1;
        string IsPage = "";

        public LocationServicePopup(string _value)
        {
            InitializeComponent();
            // Starting at "false" means that only the allow button ever records "true"; closing
            // the popup any other way leaves it "false".
            Helpers.Settings.GeneralAllowLocation = "false";
            IsPage = _value;

            // Backdrop taps go through HideDialog, which does not write the setting, so the
            // constructor's "false" stays in place.
            PopUpBgLayout.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(HideDialog),
            });
        }

        public async void HideDialog()
        {
            await Navigation.PopAllPopupAsync(true);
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
            // The dialog starts offset by the backdrop's height so it rises into view. For
            // example, with a height of 800 it moves from 800 to 0 over 200 ms while the backdrop
            // opacity goes from 0 to 0.5.
            dialog.TranslationY = bg.Height;
            bg.IsVisible = true;
            dialog.IsVisible = true;
            var opacity = OpacityAnimation(bg, 0, .5);
            var show = TransLateYAnimation(dialog, bg.Height, 0);
            this.Animate("showBg", opacity, length: 200, easing: Easing.Linear);
            // DialogShow fires only when the slide completes, while DialogShowing below fires as
            // soon as both animations start.
            this.Animate("showMenu", show, length: 200, easing: Easing.Linear, finished: (d, f) =>
            {
                OnDialogShow(new EventArgs());
            });
            OnDialogShowing(new EventArgs());
        }

        private async void HideDialogAnimation(VisualElement dialog, VisualElement bg)
        {
            var opacity = OpacityAnimation(bg, 0.5, 0);
            var hide = TransLateYAnimation(dialog, 0, bg.Height);
            this.Animate("hideBg", opacity, length: 200, easing: Easing.Linear);
            // Resetting the offset to the backdrop height leaves the dialog ready for the next
            // slide-in from below.
            this.Animate("hideMenu", hide, length: 200, easing: Easing.Linear, finished: (d, f) =>
            {
                bg.IsVisible = false;
                dialog.IsVisible = false;
                dialog.TranslationY = PopUpBgLayout.Height;
                OnDialogClosing(new EventArgs());
            });

            await Navigation.PopAllPopupAsync(true);

            OnDialogClosing(new EventArgs());
        }

        /// <summary>
        /// The Animation turns its progress into a value between from and to and writes it to
        /// TranslationY on every tick.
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

        private void Close_Tapped(object sender, EventArgs e)
        {
            Helpers.Settings.GeneralAllowLocation = "false";
            HideDialog();
        }

        private async void BtnAllowed_Tapped(object sender, EventArgs e)
        {
            // HideDialog is not awaited, so the setting is written and the settings screen opened
            // while the popups are still closing.
            HideDialog();
            Helpers.Settings.GeneralAllowLocation = "true";
            // The match is exact and case-sensitive: only "ServiceDisabled" opens the device
            // location-service screen, and every other mode, "" included, opens the app's
            // settings.
            if (IsPage == "ServiceDisabled")
            {
                DependencyService.Get<ILocationTrack>().GoToLocationServiceSetting();
            }
            else
            {
                DependencyService.Get<ILocationTrack>().GoToAppSetting();
            }
        }

        private async void BtnNotAllowed_Tapped(object sender, EventArgs e)
        {
            HideDialog();
            Helpers.Settings.GeneralAllowLocation = "false";

            // The search page is pushed onto this popup's Navigation stack once HideDialog has
            // been started.
            await Navigation.PushAsync(new Views.SearchHospital.SearchHospitalPage(null, false));
        }
    }
}
