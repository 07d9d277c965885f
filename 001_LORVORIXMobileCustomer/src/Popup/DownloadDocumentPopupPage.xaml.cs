/*
 * Shows a popup for one document that slides up over a half-opaque background and lets the user
 * open the document's first attachment or dismiss the popup. The background tap, close, cancel and
 * download handlers all end in HideDialog, which animates the dialog out and pops the popups from
 * navigation. The show and hide helpers both work on PopUpDialogLayout and PopUpBgLayout, and they
 * raise the DialogShowing, DialogShow and DialogClosing events around the animations. ShowDialog
 * makes both layouts visible itself before it animates them.
 */
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using Rg.Plugins.Popup.Pages;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DownloadDocumentPopupPage : PopupPage
    {
        public event EventHandler DialogClosed;
        public event EventHandler DialogShow;
        public event EventHandler DialogClosing;
        public event EventHandler DialogShowing;

        public string SelectedItem;
        DocumentModel _AllDocument;

        public DownloadDocumentPopupPage(DocumentModel allDocument)
        {
            InitializeComponent();
            // Tapping the dimmed background closes the popup, just as the close and cancel buttons
            // do.
            PopUpBgLayout.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(HideDialog)
            });

            _AllDocument = allDocument;
            // allDocument must be non-null, because its Name is read here straight away.
            txtSelectedDocument.Text = _AllDocument.Name;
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
            // Places the dialog one background-height below its resting place so it slides up into
            // view. For example, with bg.Height 800, TranslationY goes from 800 to 0 over 200 ms
            // in 16 ms steps.
            dialog.TranslationY = bg.Height;
            bg.IsVisible = true;
            dialog.IsVisible = true;

            // The background fades only to 0.5 opacity, so the page behind it stays partly
            // visible.
            Animation showBg = OpacityAnimation(bg, 0, 0.5);
            Animation showMenu = TransLateYAnimation(dialog, bg.Height, 0);

            this.Animate("showBg", showBg, 16, 200, Easing.Linear);
            this.Animate("showMenu", showMenu, 16, 200, Easing.Linear, (v, b) =>
            {
                OnDialogShow(new EventArgs());
            });

            // DialogShowing is raised as soon as the animations start, while DialogShow waits for
            // the slide to finish.
            OnDialogShowing(new EventArgs());
        }

        private async void HideDialogAnimation(VisualElement dialog, VisualElement bg)
        {
            Animation hideBg = OpacityAnimation(bg, 0.5, 0);
            Animation hideMenu = TransLateYAnimation(dialog, 0, bg.Height);

            this.Animate("hideBg", hideBg, 16, 200, Easing.Linear);
            this.Animate("hideMenu", hideMenu, 16, 200, Easing.Linear, (v, b) =>
            {
                bg.IsVisible = false;
                dialog.IsVisible = false;

                // Puts the dialog back below the screen so that a later ShowDialog starts its
                // slide from the same place.
                dialog.TranslationY = PopUpBgLayout.Height;
                OnDialogClosing(new EventArgs());
            });
            // Removes every popup on the navigation stack, not only this page, and it starts while
            // the 200 ms hide animation is still running.
            await Rg.Plugins.Popup.Extensions.NavigationExtension.PopAllPopupAsync(this.Navigation);
            OnDialogClosing(new EventArgs());
        }

        private static Animation TransLateYAnimation(VisualElement element, double from, double to)
        {
            return new Animation(
                d => element.TranslationY = d, from, to);
        }

        private static Animation TransLateXAnimation(VisualElement element, double from, double to)
        {
            return new Animation(
                d => element.TranslationX = d, from, to);
        }

        private static Animation OpacityAnimation(VisualElement element, double from, double to)
        {
            return new Animation(
                f => element.Opacity = f, from, to);
        }


        private void Close_Tapped(object sender, EventArgs e)
        {
            HideDialog();
        }

        private void BtnCancel_Tapped(object sender, EventArgs e)
        {
            HideDialog();
        }

        private async void BtnDownload_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Only the first attachment's Url is launched, and a null or empty attachment list
                // skips straight to hiding.
                if (_AllDocument.Attachments != null && _AllDocument.Attachments.Count > 0)
                {
                    await LauncherExtension.Launcher(_AllDocument.Attachments.First().Url);
                }

            }
            catch (Exception)
            {

            }
            // Runs whether the launch worked, threw an exception that was swallowed, or was
            // skipped, so the download button closes the popup in every case.
            HideDialog();
        }
    }
}
