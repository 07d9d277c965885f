/*
 * A slide-up popup: the dialog rises from below while the background fades in to half opacity, and
 * hiding plays the reverse before the popup stack is popped. Tapping the background, the close
 * control or the register control starts the hide path, and register also pushes a nationality
 * page. Show and hide raise events when their animations start and end, so subscribers can react.
 */
using System;
using System.Linq;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Views.Nationality;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace LORVORIX.MobileCustomer.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProspectPopup : PopupPage
    {
        public event EventHandler DialogClosed;
        public event EventHandler DialogShow;
        public event EventHandler DialogClosing;
        public event EventHandler DialogShowing;
        public ProspectPopup()
        {
            InitializeComponent();

            // Taps on the dimmed background outside the dialog close it the same way the close
            // control does.
            PopUpBgLayout.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(HideDialog),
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
        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="dialog">Dialog.</param>
        /// <param name="bg">Background.</param>
        private void ShowDialogAnimation(VisualElement dialog, VisualElement bg)
        {
            // Starting TranslationY at the background height puts the dialog just below view; with
            // an 800-high background it slides from 800 up to 0.
            dialog.TranslationY = bg.Height;
            bg.IsVisible = true;
            dialog.IsVisible = true;
            Animation animBg = OpacityAnimation(bg, 0, 0.5);
            Animation animDialog = TransLateYAnimation(dialog, bg.Height, 0);
            // Each animation updates every 16 ms for 200 ms, about 12 frames; the distinct handle
            // names let both run at once, since reusing a name would cancel the running one.
            this.Animate("showBg", animBg, 16, 200, Easing.Linear, (x, y) => { });
            this.Animate("showMenu", animDialog, 16, 200, Easing.Linear, (x, y) => {
                OnDialogShow(new EventArgs());
            });
            // DialogShowing fires as soon as the animations start, before DialogShow, which waits
            // for the slide's finished callback.
            OnDialogShowing(new EventArgs());

        }
        private async void HideDialogAnimation(VisualElement dialog, VisualElement bg)
        {
            Animation animBg = OpacityAnimation(bg, 0.5, 0);
            Animation animDialog = TransLateYAnimation(dialog, 0, bg.Height);
            // Hiding reverses the show values: opacity goes from 0.5 to 0 and the dialog drops
            // from 0 to the background height.
            this.Animate("hideBg", animBg, 16, 200, Easing.Linear, (x, y) => { });
            this.Animate("hideMenu", animDialog, 16, 200, Easing.Linear, (x, y) =>
            {
                bg.IsVisible = false;
                dialog.IsVisible = false;
                // After hiding, the dialog is left parked below the background.
                dialog.TranslationY = PopUpBgLayout.Height;
                OnDialogClosing(new EventArgs());
            });
            // Animate returns at once, so popping starts while the 200 ms animations are still
            // running.
            await Navigation.PopAllPopupAsync(true);

            OnDialogClosing(new EventArgs());
        }
        /// <summary>
        /// These helpers wrap a property setter in an Animation that interpolates from the first
        /// value to the second.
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

        private void Close_Tapped(object sender, EventArgs e)
        {
            HideDialog();
        }

        private async void Register_Tapped(object sender, EventArgs e)
        {
            HideDialog();

            // HideDialog returns without waiting for its animation, so this push starts right
            // after the hide begins.
            await Navigation.PushAsync(new ChooseNationalityPage(null));
        }
    }
}
