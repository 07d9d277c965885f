/*
 * View model for a PDF page that holds the document's title and address and offers back, share and
 * download commands. Back pops the page from the navigation passed to the constructor. Share and
 * Download both read PdfFile when they run, passing it to the share plugin as a URL or to
 * LauncherExtension as a Uri.
 */
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using Microsoft.AppCenter.Analytics;
using Plugin.Share;
using Plugin.Share.Abstractions;
using System;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.DownloadDocument
{
    public class PdfWebViewPageVM : BaseViewModel
    {
        string _PdfTitle;
        public DelegateCommand BackCommand { get; }
        public DelegateCommand DownloadCommand { get; }
        public DelegateCommand ShareCommand { get; }

        public string PdfTitle
        {
            get { return _PdfTitle; }
            // Notifies bindings only when the value actually changes, so assigning the same title
            // again causes no refresh.
            set { if (_PdfTitle != value) { _PdfTitle = value; OnPropertyChanged("PdfTitle"); } }
        }

        string _PdfFile;
        public string PdfFile
        {
            get { return _PdfFile; }
            set { if (_PdfFile != value) { _PdfFile = value; OnPropertyChanged("PdfFile"); } }
        }

        public PdfWebViewPageVM(INavigation _Nav) : base(null)
        {
            // The commands below rely on Navigation, which comes from the constructor argument.
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            ShareCommand = new DelegateCommand(ShareCommandCommandAsync);
            DownloadCommand = new DelegateCommand(DownloadCommandAsync);
        }

        async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }
        void ShareCommandCommandAsync(object obj)
        {
            string URL = PdfFile;
            CrossShare.Current.Share(new ShareMessage
            {
                Title = "Share",
                Url = URL
            }, null);
        }
        async void DownloadCommandAsync(object obj)
        {
            string URL = PdfFile;
            try
            {
                // A null or malformed PdfFile makes new Uri throw; the empty catch absorbs that
                // and any launcher failure, so the command silently does nothing.
                await LauncherExtension.Launcher(new Uri(URL));
            }
            catch (Exception) { }
        }
    }
}
