/*
 * A popup page that slides a dialog up from the bottom of its background layer while fading that
 * background in, and reverses both moves to close. Showing raises DialogShowing right away and
 * DialogShow once the slide ends. Hiding starts the reverse animations, pops all popups from
 * navigation, then raises DialogClosing, and raises DialogClosed when the slide-down finishes.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Xamarin.Forms.Device;

namespace LORVORIX.MobileCustomer.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsAndConditionPopPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        public TermsAndConditionPopPage()
        {
            this.InitializeComponent();
            // Tapping anywhere on the background layer dismisses the dialog through the same hide
            // path as the close handler.
            PopUpBgLayout.GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(HideDialog) });
        }

        public event EventHandler DialogClosed;
        public event EventHandler DialogShow;
        public event EventHandler DialogClosing;
        public event EventHandler DialogShowing;

        public void HideDialog()
        {
            this.HideDialogAnimation(this.PopUpDialogLayout, this.PopUpBgLayout);
        }

        public void ShowDialog()
        {
            this.ShowDialogAnimation(this.PopUpDialogLayout, this.PopUpBgLayout);
        }

        protected virtual void OnDialogShow(EventArgs e)
        {
            this.DialogShow?.Invoke(this, e);
        }

        protected virtual void OnDialogClosing(EventArgs e)
        {
            this.DialogClosing?.Invoke(this, e);
        }

        protected virtual void OnDialogShowing(EventArgs e)
        {
            this.DialogShowing?.Invoke(this, e);
        }

        private void ShowDialogAnimation(VisualElement dialog, VisualElement bg)
        {
            // The dialog starts one background-height below its resting place, so with a
            // background 800 high it slides from 800 to 0.
            dialog.TranslationY = bg.Height;
            bg.IsVisible = true;
            dialog.IsVisible = true;
            Animation downAnimation = OpacityAnimation(bg, 0, 0.5);
            Animation dialogAnimation = TransLateYAnimation(dialog, bg.Height, 0);
            // Both animations tick every 16 ms for 200 ms, and the background stops at 0.5
            // opacity, so it stays half transparent.
            this.Animate("showBg", downAnimation, 16, 200, Easing.Linear, (d, f) => { });
            this.Animate("showMenu", dialogAnimation, 16, 200, Easing.Linear, (d, f) =>
            {
                this.OnDialogShow(new EventArgs());
            });
            // This fires as soon as the animations start, before DialogShow, which waits for the
            // slide to finish.
            this.OnDialogShowing(new EventArgs());
        }

        private async void HideDialogAnimation(VisualElement dialog, VisualElement bg)
        {
            Animation downAnimation = OpacityAnimation(bg, 0.5, 0);
            Animation dialogAnimation = TransLateYAnimation(dialog, 0, bg.Height);
            this.Animate("hideBg", downAnimation, 16, 200, Easing.Linear, (d, f) => { });
            this.Animate("hideMenu", dialogAnimation, 16, 200, Easing.Linear, (d, f) =>
            {
                bg.IsVisible = false;
                dialog.IsVisible = false;
                // The dialog is parked below the background again after hiding.
                dialog.TranslationY = this.PopUpBgLayout.Height;

                this.DialogClosed?.Invoke(this, new EventArgs());
            });
            // The pop is not held back until the animations end, so this code does not fix whether
            // DialogClosing or DialogClosed is raised first.
            await this.Navigation.PopAllPopupAsync();
            this.OnDialogClosing(new EventArgs());
        }

        #region general animations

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

        #endregion general animations
        /// <summary>
        /// Runs the same hide path as a tap on the background.
        /// </summary>
        private void Close_Tapped(object sender, EventArgs e)
        {
            this.HideDialog();
        }
    }
}
