/*
 * A bottom-sheet popup that slides a dialog up from the bottom over a dimmed background and slides
 * it back down when closed, raising events at each step. ShowDialog and HideDialog pass the two
 * layouts to the private animation routines. Each routine runs two 200 ms linear animations on the
 * page, one for background opacity and one for the dialog's vertical offset. The offset is
 * measured by the background's height. Hiding also pops every popup, and both the close tap and
 * the back button hide the dialog and then pop the page stack.
 */
using System;
using System.Linq;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoTelemedAppAvailablePopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public event EventHandler DialogClosed;
        public event EventHandler DialogShow;
        public event EventHandler DialogClosing;
        public event EventHandler DialogShowing;

        public NoTelemedAppAvailablePopup()
        {
            InitializeComponent();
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
            // Start the dialog one background height lower, so it slides up from below the visible
            // area.
            dialog.TranslationY = bg.Height;
            bg.IsVisible = true;
            dialog.IsVisible = true;
            // The background only reaches half opacity, so the content behind stays visible but
            // dimmed.
            Animation bgAnimation = OpacityAnimation(bg, 0, .5);
            Animation menuAnimation = TransLateYAnimation(dialog, bg.Height, 0);
            // A 16 ms rate over 200 ms gives about 12 frames; each animation has its own name, so
            // both run together.
            this.Animate("showBg", bgAnimation, rate: 16, length: (uint)200, easing: Easing.Linear, finished: (d, f) => { });
            this.Animate("showMenu", menuAnimation, rate: 16, length: (uint)200, easing: Easing.Linear, finished: (d, f) =>
            {
                // DialogShow fires only when the slide ends, but Animate returns at once, so
                // DialogShowing below fires first.
                OnDialogShow(new EventArgs());
            });
            OnDialogShowing(new EventArgs());
        }

        private async void HideDialogAnimation(VisualElement dialog, VisualElement bg)
        {
            Animation bgAnimation = OpacityAnimation(bg, .5, 0);
            Animation menuAnimation = TransLateYAnimation(dialog, 0, bg.Height);
            this.Animate("hideBg", bgAnimation, rate: 16, length: (uint)200, easing: Easing.Linear, finished: (d, f) => { });
            this.Animate("hideMenu", menuAnimation, rate: 16, length: (uint)200, easing: Easing.Linear, finished: (d, f) =>
            {
                // Reset the offset to the starting position so the next ShowDialog slides up from
                // the same place.
                bg.IsVisible = false;
                dialog.IsVisible = false;
                dialog.TranslationY = PopUpBgLayout.Height;
                OnDialogClosing(new EventArgs());
            });
            // This await does not wait for the animations, so this DialogClosing can fire before
            // the one in the hideMenu callback.
            await Navigation.PopAllPopupAsync();
            OnDialogClosing(new EventArgs());
        }

        private static Animation TransLateYAnimation(VisualElement element, double from, double to)
        {
            // Returns an Animation that has not started; each tick writes the current value into
            // TranslationY.
            return new Animation((d) => element.TranslationY = d, from, to);
        }

        private static Animation TransLateXAnimation(VisualElement element, double from, double to)
        {
            return new Animation((d) => element.TranslationX = d, from, to);
        }

        private static Animation OpacityAnimation(VisualElement element, double from, double to)
        {
            return new Animation((d) => element.Opacity = d, from, to);
        }

        private async void Close_Tapped(object sender, EventArgs e)
        {
            // HideDialog returns at its first await, so the page pop below starts while the
            // slide-out is still running.
            HideDialog();
            await Navigation.PopAsync(false);
        }

        protected override bool OnBackButtonPressed()
        {
            HideDialog();
            Navigation.PopAsync(false);
            return true; // return true to prevent back navigation
        }
    }
}
