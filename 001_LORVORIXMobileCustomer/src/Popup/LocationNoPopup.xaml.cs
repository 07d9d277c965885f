/*
 * Asks the user whether the app may use their location, as a popup that slides up from the bottom
 * over a dimmed background. Allowing records the choice in Constants and Settings, then checks the
 * platform's location status through ILocationTrack. An authorized status stores the last known
 * coordinates and opens the hospital search. A disabled or denied status opens a
 * LocationServicePopup instead. Declining records the refusal and opens the search page without
 * location.
 */
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Views.SearchHospital;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocationNoPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public static int IsVersion = 10200;
        /// <summary>
        /// Set only when the status check reports "ServiceDisabled" or "AppDenied".
        /// </summary>
        private LocationServicePopup LocationServicePopupPage;

        public event EventHandler DialogClosed;
        public event EventHandler DialogShow;
        public event EventHandler DialogClosing;
        public event EventHandler DialogShowing;

        int j = 1;

        public LocationNoPopup()
        {
            InitializeComponent();
            // Tapping the dimmed background dismisses the popup, the same as the close control.
            PopUpBgLayout.GestureRecognizers.Add(
                      new TapGestureRecognizer
                      {
                          Command = new Command(() => HideDialog())
                      }
                      );
        }

        /// <summary>
        /// PopAllPopupAsync removes every popup on the stack, not just this one. Callers cannot
        /// await this async void method.
        /// </summary>
        public async void HideDialog()
        {
            await Navigation.PopAllPopupAsync();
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

        void ShowDialogAnimation(VisualElement dialog, VisualElement bg)
        {
            // The dialog starts one background height below its resting place, so it slides in
            // from off screen. The background must already be laid out for this height to be
            // meaningful.
            dialog.TranslationY = bg.Height;
            bg.IsVisible = true;
            dialog.IsVisible = true;
            var oa = OpacityAnimation(bg, 0, 0.5);
            var ta = TransLateYAnimation(dialog, bg.Height, 0);
            // Both animations run for 200 ms with a 16 ms frame rate. The background fades to half
            // opacity while the dialog slides to 0.
            oa.Commit(this, "showBg", 16, 200, Easing.Linear, (d, f) =>
            {
            });
            ta.Commit(this, "showMenu", 16, 200, Easing.Linear, (d, f) =>
            {
                // DialogShow fires only when the slide finishes. DialogShowing fires first,
                // because Commit returns without waiting.
                OnDialogShow(new EventArgs());
            });
            OnDialogShowing(new EventArgs());
        }

        async void HideDialogAnimation(VisualElement dialog, VisualElement bg)
        {
            var oa = OpacityAnimation(bg, 0.5, 0);
            var ta = TransLateYAnimation(dialog, 0.0, bg.Height);
            oa.Commit(this, "hideBg", 16, 200, Easing.Linear, (d, f) =>
            {
            });
            ta.Commit(this, "hideMenu", 16, 200, Easing.Linear, (d, f) =>
            {
                bg.IsVisible = false;
                dialog.IsVisible = false;
                // The dialog is moved back below the screen, so a later ShowDialog slides in from
                // the same starting point.
                dialog.TranslationY = PopUpBgLayout.Height;
                OnDialogClosing(new EventArgs());
            });
            await Navigation.PopAllPopupAsync();
            OnDialogClosing(new EventArgs());
        }

        static Animation TransLateYAnimation(VisualElement element, double from, double to)
        {
            // The callback writes each interpolated value between from and to straight onto the
            // element.
            return new Animation((d) =>
            {
                element.TranslationY = d;
            }, from, to);
        }

        static Animation TransLateXAnimation(VisualElement element, double from, double to)
        {
            return new Animation((d) =>
            {
                element.TranslationX = d;
            }, from, to);
        }

        static Animation OpacityAnimation(VisualElement element, double from, double to)
        {
            return new Animation((d) =>
            {
                element.Opacity = d;
            }, from, to);
        }

        private void Close_Tapped(object sender, EventArgs e)
        {
            HideDialog();
        }

        private async void BtnAllowed_Tapped(object sender, EventArgs e)
        {
            // The dismissal is not awaited, so it runs alongside the flag updates and navigation
            // below.
            HideDialog();
            Constants.IsLocationOn = true;
            Settings.GeneralIsLocation = "true";
            Settings.GeneralIsFirstTime = "false";
            Constants.GettingLocation = true;
            var Location = DependencyService.Get<ILocationTrack>().LocationServicesEnabled();
            // If the status is anything other than the three checked strings, nothing is pushed
            // and the user stays on the current page.
            if (Location == "AppAuthorized")
            {
                var location = await Xamarin.Essentials.Geolocation.GetLastKnownLocationAsync();
                // The last known location can be null when no cached fix exists. In that case the
                // previous coordinates in Constants are kept.
                if (location != null)
                {
                    Constants.CurrentOriginLattitude = location.Latitude;
                    Constants.CurrentOriginLongitude = location.Longitude;
                }
                Settings.GeneralAllowLocation = "true";
                await Navigation.PushAsync(new SearchHospitalPage(string.Empty));
            }
            else if (Location == "ServiceDisabled" || Location == "AppDenied")
            {
                LocationServicePopupPage = new LocationServicePopup(Location);
                await Navigation.PushPopupAsync(LocationServicePopupPage, true);
            }
        }

        private async void BtnNotAllowed_Tapped(object sender, EventArgs e)
        {
            HideDialog();
            Constants.IsLocationOn = false;
            Constants.GettingLocation = false;
            Settings.GeneralIsLocation = "false";
            Settings.GeneralIsFirstTime = "false";
            // This uses the parameterless constructor, whereas the allowed path passes
            // string.Empty.
            await Navigation.PushAsync(new SearchHospitalPage());
        }
    }
}
