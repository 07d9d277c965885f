/*
 * Shows an alert popup whose dialog slides up from the bottom over a fading backdrop, and slides
 * away again when the backdrop is tapped. ShowDialog and HideDialog each start a pair of 200 ms
 * animations on the dialog and background layouts. Opening raises DialogShowing and DialogShow,
 * and closing raises DialogClosing. Closing also pops all popups off the navigation stack. Passing
 * "NoMember" to the constructor replaces the message text.
 */
using System;
using System.Linq;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Popup {
    /// <summary>
    /// App Defined Popup for App use
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccessAlertPopup : PopupPage {

        public event EventHandler DialogClosed;
        /// <summary>
        /// DialogShow fires when the slide-in finishes, while DialogShowing fires as soon as both
        /// animations have been started, so DialogShowing comes first.
        /// </summary>
        public event EventHandler DialogShow;
        public event EventHandler DialogClosing;
        public event EventHandler DialogShowing;

        /// <summary>
        /// Constructor
        /// </summary>
        public AccessAlertPopup (string _page = null) {
            InitializeComponent ();

            // A tap anywhere on the backdrop runs the same hide path as Close_Tapped.
            this.PopUpBgLayout.GestureRecognizers.Add (new TapGestureRecognizer () {
                Command = new Command (this.HideDialog),
            });

            // Any other value, including the null default, keeps the message set by the XAML.
            if (_page == "NoMember") {
                msg.Text = AppResource.LabelNotMember;
            }

        }

        /// <summary>
        /// Hide dialog
        /// </summary>
        public void HideDialog () => this.HideDialogAnimation (this.PopUpDialogLayout, this.PopUpBgLayout);

        /// <summary>
        /// Show Dialog
        /// </summary>
        public void ShowDialog () => this.ShowDialogAnimation (this.PopUpDialogLayout, this.PopUpBgLayout);

        /// <summary>
        /// Event For OnDialog Show
        /// </summary>
        protected virtual void OnDialogShow (EventArgs e) => DialogShow?.Invoke (this, e);

        /// <summary>
        /// Event For OnDialog Closing
        /// </summary>
        protected virtual void OnDialogClosing (EventArgs e) => DialogClosing?.Invoke (this, e);

        /// <summary>
        /// Called by ShowDialogAnimation right after it starts the show animations.
        /// </summary>
        protected virtual void OnDialogShowing (EventArgs e) => DialogShowing?.Invoke (this, e);

        /// <summary>
        /// Show Dialog With Animation
        /// </summary>
        private void ShowDialogAnimation (VisualElement dialog, VisualElement bg) {
            // Places the dialog one full background height down, just off screen. For example, a
            // height of 800 starts it at TranslationY 800 and animates it to 0.
            dialog.TranslationY = bg.Height;
            bg.IsVisible = true;
            dialog.IsVisible = true;

            Animation showbg = OpacityAnimation (bg, 0.0, 0.5);
            Animation showMenu = TransLateYAnimation (dialog, bg.Height, 0);

            // A rate of 16 ms over a length of 200 ms gives about 12 frames. Animate returns at
            // once, so both animations run together.
            this.Animate ("showBg", showbg, 16, 200, Easing.Linear, (v, x) => { });

            this.Animate ("showMenu", showMenu, 16, 200, Easing.Linear, (v, x) => {
                this.OnDialogShow (new EventArgs ());
            });
            this.OnDialogShowing (new EventArgs ());
        }

        /// <summary>
        /// Hide Dialog With Animation
        /// </summary>
        private async void HideDialogAnimation (VisualElement dialog, VisualElement bg) {
            // Fades the backdrop from 0.5 back to 0, the reverse of the show animation.
            Animation hidebg = OpacityAnimation (bg, 0.5, 0.0);
            Animation hideMenu = TransLateYAnimation (dialog, 0, bg.Height);

            this.Animate ("hideBg", hidebg, 16, 200, Easing.Linear, (v, x) => { });

            // When the slide-out ends, both layouts are hidden and the dialog is moved back off
            // screen, so the next ShowDialog starts from the same position.
            this.Animate ("hideMenu", hideMenu, 16, 200, Easing.Linear, (v, x) => {
                bg.IsVisible = false;
                dialog.IsVisible = false;
                dialog.TranslationY = this.PopUpBgLayout.Height;
                this.OnDialogClosing (new EventArgs ());
            });

            // This starts right after the animations begin, so the pop runs alongside the
            // slide-out. DialogClosing is raised again below once the pop completes, separately
            // from the animation callback.
            await Navigation.PopAllPopupAsync(true);
            this.OnDialogClosing (new EventArgs ());
        }

        /// <summary>
        /// Animation For translate Y 
        /// </summary>
        private static Animation TransLateYAnimation (VisualElement element, double from, double to) =>
            new Animation (
                d => element.TranslationY = d,
                from,
                to
            );

        /// <summary>
        /// Animation For translate X 
        /// </summary>
        private static Animation TransLateXAnimation (VisualElement element, double from, double to) =>
            new Animation (
                d => element.TranslationX = d,
                from,
                to
            );

        /// <summary>
        /// Opacity Animation 
        /// </summary>
        private static Animation OpacityAnimation (VisualElement element, double from, double to) =>
            new Animation (
                d => element.Opacity = d,
                from,
                to
            );

        /// <summary>
        /// Assign Close to TapGesture
        /// </summary>
        void Close_Tapped (System.Object sender, System.EventArgs e) {
            this.HideDialog ();
        }

    }
}
