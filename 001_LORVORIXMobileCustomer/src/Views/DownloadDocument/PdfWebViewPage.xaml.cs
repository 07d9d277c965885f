/*
 * Loads a PDF address into a web view, with the title and address kept on a view model bound to
 * the page. While the web view loads, it shows the SecondGrd overlay on Navigating and hides it on
 * Navigated.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.DownloadDocument
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PdfWebViewPage : ContentPage
    {
        protected PdfWebViewPageVM pdfWebViewPageVM;
        public PdfWebViewPage(string _pdfUri , string _title)
        {
            try
            {
                this.InitializeComponent();
                pdfWebViewPageVM = new PdfWebViewPageVM(this.Navigation);
                BindingContext = pdfWebViewPageVM;
                On<iOS>().SetUseSafeArea(true);
                // The handlers are attached before Source is set, so the first load already
                // toggles the overlay.
                PdfWebview.Navigating += PdfWebview_Navigating;
                PdfWebview.Navigated += PdfWebview_Navigated;
                pdfWebViewPageVM.PdfTitle = _title;
                pdfWebViewPageVM.PdfFile = _pdfUri;
               
                PdfWebview.Source = (string.IsNullOrWhiteSpace(pdfWebViewPageVM.PdfFile) ? new Uri("about://blank").AbsoluteUri : new Uri(pdfWebViewPageVM.PdfFile).AbsoluteUri);
                
            }
            catch (Exception)
            {

            }
            
        }

        private void PdfWebview_Navigated(object sender, WebNavigatedEventArgs e)
        {
            SecondGrd.IsVisible = false;
        }

        private void PdfWebview_Navigating(object sender, WebNavigatingEventArgs e)
        {
            SecondGrd.IsVisible = true;
        }
    }
}
