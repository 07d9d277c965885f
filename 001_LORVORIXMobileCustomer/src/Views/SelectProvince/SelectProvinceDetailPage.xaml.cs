/*
 * Shows the affiliated hospitals of one province. The constructor binds a view model built with
 * this page's Navigation and gives it the province name, and each appearance reloads the list with
 * a fresh cancellation source.
 */
using System.Threading;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.AffiliatHospital;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.SelectProvince
{
    /// <summary>
    /// The affiliated hospitals of the province picked on the province list.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectProvinceDetailPage : ContentPage
    {
        protected SelectProvinceDetailPageVM selectProvinceDetailPageVM;

        public SelectProvinceDetailPage(Province province)
        {
            InitializeComponent();
            selectProvinceDetailPageVM = new SelectProvinceDetailPageVM(Navigation);
            BindingContext = selectProvinceDetailPageVM;
            selectProvinceDetailPageVM.Province = province.ProvinceName;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // A new source is made on every appearance and is set before the load call starts.
            selectProvinceDetailPageVM.CancelTokenSource = new CancellationTokenSource();
            await selectProvinceDetailPageVM.GetAllProvinceHospital();
        }

        async void ProvinceHospitalList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Setting SelectedItem to null below raises ItemSelected again with null, and this
            // check ends that second call. Clearing the selection also lets the same row be tapped
            // again.
            if (e.SelectedItem == null)
                return;
            ((ListView)sender).SelectedItem = null;
            await Navigation.PushAsync(new HospitalDetails(null, e.SelectedItem as AllProvinceHospital, null));
        }
    }
}
