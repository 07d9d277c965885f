/*
 * Shows a list of five fixed policy entries, each starting with the same text and background
 * colors, on a page bound to a view model that is given this page's navigation. Tapping a row
 * clears the selection at once.
 */
using LORVORIX.MobileCustomer.Models;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;
using ListView = Xamarin.Forms.ListView;

namespace LORVORIX.MobileCustomer.Views.ElectronicPolicy
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ElectronicPolicyPage : ContentPage
    {
        protected ElectronicPolicyPageVM electronicPolicyPageVM;
        ObservableCollection<SelectPolicyModel> SelectPolicyList = new ObservableCollection<SelectPolicyModel>();

        public ElectronicPolicyPage()
        {
            InitializeComponent();
            electronicPolicyPageVM = new ElectronicPolicyPageVM(Navigation);
            BindingContext = electronicPolicyPageVM;
            // Keeps the page content inside the iOS safe area, clear of the status bar and notch.
            On<iOS>().SetUseSafeArea(true);

            SelectPolicyList = new ObservableCollection<SelectPolicyModel>
              {  new SelectPolicyModel{ PolicyNo= "A1762444555" ,TextColor="#606060", BackgroundColor = "#ffffff" },
                 new SelectPolicyModel{ PolicyNo= "B6465651611" ,TextColor="#606060", BackgroundColor = "#ffffff" },
                 new SelectPolicyModel{ PolicyNo= "D4616151115" ,TextColor="#606060", BackgroundColor = "#ffffff" },
                 new SelectPolicyModel{ PolicyNo= "F1646644617" ,TextColor="#606060", BackgroundColor = "#ffffff" },
                 new SelectPolicyModel{ PolicyNo= "X9216466465" ,TextColor="#606060", BackgroundColor = "#ffffff" }


              };

            // Because the source is an ObservableCollection, later adds or removes on
            // SelectPolicyList show up in the list without reassigning it.
            Electroniclst.ItemsSource = SelectPolicyList;

        }
        void Electroniclst_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Setting SelectedItem to null raises this event again with null, so the check stops
            // that second call. Clearing also lets the same row fire again on its next tap.
            if (e.SelectedItem != null)
            {
                ((ListView)sender).SelectedItem = null;
            }
        }
    }
}
