/*
 * Slides a dialog up from the bottom over a half-transparent background, and slides it back down
 * when the popup is dismissed. ShowDialog and HideDialog each start two 200 ms linear animations
 * in parallel. One changes the background's opacity and the other changes the dialog's vertical
 * offset; the static helpers build both. A background tap or Close_Tapped leads to HideDialog,
 * which pops every popup after it starts the hide animations. Subscribers follow progress through
 * the showing, shown and closing events raised along these paths.
 */
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Popup {
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class InvalidNumberPopup : global::Rg.Plugins.Popup.Pages.PopupPage {
        
        public InvalidNumberPopup() {
            this.InitializeComponent();
            // The recognizer is added after InitializeComponent because the named layouts are only
            // set once the XAML has loaded. After that, a tap anywhere on the background dismisses
            // the popup.
            this.PopUpBgLayout.GestureRecognizers.Add(new global::Xamarin.Forms.TapGestureRecognizer() { Command = new global::Xamarin.Forms.Command(this.HideDialog)});
        }
        
        public void HideDialog() {
            HideDialogAnimation(PopUpDialogLayout, PopUpBgLayout);
        }
        
        public void ShowDialog() {
            
            ShowDialogAnimation(PopUpDialogLayout, PopUpBgLayout);
        }
        
        public event System.EventHandler DialogClosed;
        
        public event System.EventHandler DialogShow;
        
        public event System.EventHandler DialogClosing;
        
        public event System.EventHandler DialogShowing;
        
        protected virtual void OnDialogShow(System.EventArgs e) {
            var handler = DialogShow;
            if(handler != null) { handler(this, e); }
        }
        
        protected virtual void OnDialogClosing(System.EventArgs e) {
            var handler = DialogClosing;
            if(handler != null) { handler(this, e); }
        }
        
        protected virtual void OnDialogShowing(System.EventArgs e) {
            var handler = DialogShowing;
            if(handler != null) { handler(this, e); }
        }
        
        private void ShowDialogAnimation(Xamarin.Forms.VisualElement dialog, Xamarin.Forms.VisualElement bg) {
            // The dialog starts one background height below its resting place so that it slides up
            // into view. For example, with a background 800 units tall, TranslationY moves from
            // 800 to 0.
            dialog.TranslationY = bg.Height;
            bg.IsVisible = true;
            dialog.IsVisible = true;
            var showbg = OpacityAnimation(bg, 0, 0.5);
            var showMenu = TransLateYAnimation(dialog, bg.Height, 0);
            // Both animations use 16 ms frames over 200 ms, so the fade from 0 to 0.5 and the
            // slide end together. Only the slide's finished callback raises DialogShow.
            this.Animate("showBg", showbg, 16, 200, Xamarin.Forms.Easing.Linear, (d, f) => { }, null);
            this.Animate("showMenu", showMenu, 16, 200, Xamarin.Forms.Easing.Linear, (d, f) => {
                OnDialogShow(new System.EventArgs());
                }, null);
            // Animate returns without waiting, so DialogShowing fires before any frame has run.
            OnDialogShowing(new System.EventArgs());
        }
        
        private async void HideDialogAnimation(Xamarin.Forms.VisualElement dialog, Xamarin.Forms.VisualElement bg) {
            var hideMenu = OpacityAnimation(bg, 0.5, 0);
            var hidebg = TransLateYAnimation(dialog, 0, bg.Height);
            this.Animate("hideBg", hideMenu, 16, 200, Xamarin.Forms.Easing.Linear, (d, f) => {}, null);
            this.Animate("hideMenu", hidebg, 16, 200, Xamarin.Forms.Easing.Linear, (d, f) => {
                bg.IsVisible = false;
                dialog.IsVisible = false;
                // Moving the dialog back below the screen leaves it ready for the next
                // ShowDialogAnimation.
                dialog.TranslationY = PopUpBgLayout.Height;
                OnDialogClosing(new System.EventArgs());
                }, null);
            // The pop is awaited right after the animations start, not after they finish.
            await Rg.Plugins.Popup.Extensions.NavigationExtension.PopAllPopupAsync(Navigation, true);
            OnDialogClosing(new System.EventArgs());
        }
        
        private static Xamarin.Forms.Animation TransLateYAnimation(Xamarin.Forms.VisualElement element, double from, double to) {
            return new Xamarin.Forms.Animation(
                d => element.TranslationY = d, from, to);
        }
        
        private static Xamarin.Forms.Animation TransLateXAnimation(Xamarin.Forms.VisualElement element, double from, double to) {
            return new Xamarin.Forms.Animation(
                d => element.TranslationX = d, from, to);
        }
        
        private static Xamarin.Forms.Animation OpacityAnimation(Xamarin.Forms.VisualElement element, double from, double to) {
            return new Xamarin.Forms.Animation(
                f => element.Opacity=  f, from, to);
        }
        
        /// <summary>
        /// Dismisses the popup the same way a background tap does.
        /// </summary>
        private void Close_Tapped(object sender, System.EventArgs e) {
            HideDialog();
        }
    }
}
