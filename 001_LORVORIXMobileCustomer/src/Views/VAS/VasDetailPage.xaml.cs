/*
 * Shows the detail screen for one value-added service. The constructor creates the page's view
 * model with this page's navigation, makes it the binding context, and copies the passed service
 * model and its display settings onto it.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.ViewModels;
using Plugin.Settings;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.Models;
using PanCardView.EventArgs;
using System.Net.NetworkInformation;

namespace LORVORIX.MobileCustomer.Views.VAS
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VasDetailPage : ContentPage
    {
        VasDetailPageVM vasDetailPageVM;

        public VasDetailPage(VasReponseModel additionalServicesModel)
        {
            InitializeComponent();

            vasDetailPageVM = new VasDetailPageVM(Navigation);
            // On iOS, safe-area insets keep the layout clear of the status bar and notch.
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
            BindingContext = vasDetailPageVM;
            vasDetailPageVM.ServiceData = additionalServicesModel;
            // Besides the whole model in ServiceData, each display field is copied onto its own
            // view-model property.
            vasDetailPageVM.ImageShowCollection = additionalServicesModel.ImageShowCollection;
            vasDetailPageVM.FileShow = additionalServicesModel.FileShow;
            vasDetailPageVM.TitleShow = additionalServicesModel.TitleShow;
            vasDetailPageVM.DetailShow = additionalServicesModel.DetailShow;
            vasDetailPageVM.Contact = additionalServicesModel.Contact;
            vasDetailPageVM.HasFile = additionalServicesModel.HasFile;
        }
        /// <summary>
        /// Only defers to the base behaviour.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
