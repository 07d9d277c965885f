/*
 * Shows a detail page for one chosen center: the constructor builds a view model with the page's
 * navigation, makes it the binding context, turns on the iOS safe area and fills the hospital list
 * with fixed entries. It then copies the chosen center's name into the view model. Selecting a
 * list row only clears the selection again.
 */
using System.Collections.ObjectModel;

using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using ListView = Xamarin.Forms.ListView;

namespace LORVORIX.MobileCustomer.Views.SelectCenter
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectCenterDetailPage : ContentPage
    {
        /// <summary>
        /// The same object is the BindingContext, so values written here reach the XAML bindings.
        /// </summary>
        protected SelectCenterDetailPageVM selectCenterDetailVM;
        public SelectCenterDetailPage(SelectCenterList selectedCenterList)
        {
            InitializeComponent();
            // The view model gets this page's Navigation so it can push or pop pages itself.
            selectCenterDetailVM = new SelectCenterDetailPageVM(Navigation);
            BindingContext = selectCenterDetailVM;
            On<iOS>().SetUseSafeArea(true);
            // The list is filled from ten fixed entries built here, not from the view model.
            AllHospitalList.ItemsSource = new ObservableCollection<HospitalList>
            {
                new HospitalList { HospitalName = "Hospital",HospitalNo = "0-2185-1444" },
                new HospitalList { HospitalName = "Hospital",HospitalNo = "0-2711-8000" },
                new HospitalList { HospitalName = "Hospital",HospitalNo = "0-2391-0011" },
                new HospitalList { HospitalName = "Hospital",HospitalNo = "0-2381-2006-2" },
                new HospitalList { HospitalName = "Hospital",HospitalNo = "0-2381-1444" },
				new HospitalList { HospitalName = "Hospital",HospitalNo = "0-2185-1444" },
                new HospitalList { HospitalName = "Hospital",HospitalNo = "0-2711-8000" },
                new HospitalList { HospitalName = "Hospital",HospitalNo = "0-2391-0011" },
                new HospitalList { HospitalName = "Hospital",HospitalNo = "0-2381-2006-2" },
                new HospitalList { HospitalName = "Hospital",HospitalNo = "0-2381-1444" }
            };

            // With a null argument, SelectedCenter keeps the view model's default value.
            if (selectedCenterList != null)
            {
                // Update the Selected Center Name from the List Page.
                selectCenterDetailVM.SelectedCenter = selectedCenterList.HospitalName;
            }

        }

        // Deselects the list item in the ListView 
        private async void AllHospitalList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem below raises ItemSelected again with a null item, and this
            // return ends that second call.
            if (e.SelectedItem == null)
            {
                return;
            }
            ((ListView)sender).SelectedItem = null;
        }
    }
}
