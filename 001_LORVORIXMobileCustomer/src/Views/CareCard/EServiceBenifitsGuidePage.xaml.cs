/*
 * Displays a PDF inside the PdfWebview element, with a new EServiceBenifitsGuidePageVM as binding
 * context. The parameterless constructor sets up the page without loading anything. The string
 * constructor also stores the address on the view model and loads it. The Navigating and Navigated
 * handlers toggle SecondGrd, so it shows only while the web view is loading.
 */
using LORVORIX.MobileCustomer.Helpers;
using System;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using System.Net.NetworkInformation;
namespace LORVORIX.MobileCustomer.Views.CareCard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EServiceBenifitsGuidePage : ContentPage
    {
       

        protected EServiceBenifitsGuidePageVM EServiceBenifitsGuideVM;
        int _currentIndex;
        public EServiceBenifitsGuidePage() 
        {


            try
            {
                InitializeComponent();

                EServiceBenifitsGuideVM = new EServiceBenifitsGuidePageVM(this.Navigation);
                this.BindingContext = EServiceBenifitsGuideVM;
                On<iOS>().SetUseSafeArea(true);
                this.PdfWebview.Navigating += PdfWebview_Navigating;
                this.PdfWebview.Navigated += PdfWebview_Navigated;

            }
            catch (Exception ex)
            { 
	
            }
        
           
        }

        /// <summary>
        /// Navigated is raised after each load, successful or not, so SecondGrd is hidden again
        /// even after a failure.
        /// </summary>
        private void PdfWebview_Navigated(object sender, WebNavigatedEventArgs e)
        {
            this.SecondGrd.IsVisible = false;
        }

        private void PdfWebview_Navigating(object sender, WebNavigatingEventArgs e)
        {
            this.SecondGrd.IsVisible = true;
        }

        public EServiceBenifitsGuidePage(string _pdfUri)
       { 
            try
            {
                InitializeComponent();

                EServiceBenifitsGuideVM = new EServiceBenifitsGuidePageVM(this.Navigation);
                this.BindingContext = EServiceBenifitsGuideVM;

                On<iOS>().SetUseSafeArea(true);
                // The handlers are attached before Source is set, so the first load also toggles
                // SecondGrd.
                this.PdfWebview.Navigating += PdfWebview_Navigating;
                this.PdfWebview.Navigated += PdfWebview_Navigated;
                EServiceBenifitsGuideVM.PdfFile = _pdfUri;
                // new Uri throws on a null, relative or malformed string, and the catch then
                // leaves the web view without a source; AbsoluteUri gives the escaped form, for
                // example a space becomes %20.
                this.PdfWebview.Source = new Uri(EServiceBenifitsGuideVM.PdfFile).AbsoluteUri;
            }
            catch (Exception ex)
            { 
	
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
        

        }
    }
}
