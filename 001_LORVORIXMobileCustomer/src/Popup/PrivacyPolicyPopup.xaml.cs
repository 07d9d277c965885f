/*
 * Slides a dialog up from the bottom over a half-opaque background, and slides it back down when
 * dismissed. Showing places the dialog one background-height below its resting spot, makes both
 * views visible, then runs a 200 ms fade and a 200 ms slide together. Hiding reverses both
 * animations and pops every popup off the navigation stack. Tapping the background and the close
 * handler both go through HideDialog. DialogShowing is raised as the show animations start, and
 * DialogShow is raised when the slide finishes.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Popup
{
    public partial class PrivacyPolicyPopup : PopupPage
    {
        public event EventHandler DialogClosed;
        public event EventHandler DialogShow;
        public event EventHandler DialogClosing;
        public event EventHandler DialogShowing;

        public PrivacyPolicyPopup()
        {
            InitializeComponent();
            // Tapping the dimmed background dismisses the popup through the same path as the close
            // handler.
            PopUpBgLayout.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(HideDialog)
            });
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

        void ShowDialogAnimation(VisualElement dialog, VisualElement bg)
        {
            // The start offset equals the background height, so the dialog begins just below the
            // visible area. For example, a height of 800 slides the dialog from 800 to 0.
            dialog.TranslationY = bg.Height;
            bg.IsVisible = true;
            dialog.IsVisible = true;

            var bgAnimation = OpacityAnimation(bg, 0, 0.5);
            var dialogAnimation = TransLateYAnimation(dialog, bg.Height, 0);

            // The two animations have distinct names, so both run at the same time.
            this.Animate("showBg", bgAnimation,
                length: 200);

            this.Animate("showMenu", dialogAnimation,
                 length: 200,
                 finished: (d, f) => OnDialogShow(new EventArgs())
                 );
            // This event fires as soon as the animations have started, before either one
            // completes.
            OnDialogShowing(new EventArgs());
        }

        async void HideDialogAnimation(VisualElement dialog, VisualElement bg)
        {
            var bgAnimation = OpacityAnimation(bg, 0.5, 0);
            var dialogAnimation = TransLateYAnimation(dialog, 0, bg.Height);

            this.Animate("hideBg", bgAnimation,
                length: 200);
            this.Animate("hideMenu", dialogAnimation,
                length: 200,
                finished: (d, f) =>
                {
                    bg.IsVisible = false;
                    dialog.IsVisible = false;
                    // Puts the dialog back below the visible area after the slide-out.
                    dialog.TranslationY = PopUpBgLayout.Height;
                    OnDialogClosing(new EventArgs());
                });
            // Animate returns at once, so the popup stack is popped while the slide-out is still
            // starting.
            await Navigation.PopAllPopupAsync();
            OnDialogClosing(new EventArgs());
        }

        static Animation TransLateYAnimation(VisualElement element, double from, double to)
        {
            // The callback receives each interpolated value from the start value to the end value
            // and writes it to the element.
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
        void Close_Tapped(object sender, System.EventArgs e)
        {
            this.HideDialog();
        }
    }
}
