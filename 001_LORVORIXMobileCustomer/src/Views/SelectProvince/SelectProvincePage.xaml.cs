/*
 * Shows a province list whose binding context is a view model built from this page and its
 * navigation stack. Each time the page appears, it gives the view model a fresh cancellation
 * source and awaits the province load. When the page disappears, it cancels that source. Picking a
 * row pushes a detail page for that province.
 */
using LORVORIX.MobileCustomer.Interface;
using LORVORIX.MobileCustomer.Models;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using ListView = Xamarin.Forms.ListView;

namespace LORVORIX.MobileCustomer.Views.SelectProvince {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectProvincePage : ContentPage, INavigationActionBarConfig {
        protected SelectProvincePageVM selectProvincePageVM;
        public int AnimationStyle { get; set; }

        public SelectProvincePage() {
            InitializeComponent();
            AnimationStyle = 0;
            selectProvincePageVM = new SelectProvincePageVM(Navigation, this);
            BindingContext = selectProvincePageVM;
            (this.On<Xamarin.Forms.PlatformConfiguration.iOS>()).SetUseSafeArea(true);
        }

        protected override async void OnAppearing() {
            base.OnAppearing();
            try {
                // A new source is needed on every appearance because the previous one was
                // cancelled in OnDisappearing and a cancelled source cannot be reset.
                selectProvincePageVM.CancelTokenSource = new System.Threading.CancellationTokenSource();
            } catch {

            }
            await selectProvincePageVM.GetProvince();
        }

        async void SelectProvinceList_ItemSelected(object sender, SelectedItemChangedEventArgs e) {
            if(e.SelectedItem == null) {
                return;
            }
            ((ListView)sender).SelectedItem = null;
            var viewModel = e.SelectedItem as Province;
            await Navigation.PushAsync(new SelectProvinceDetailPage(viewModel));
        }

        protected override void OnDisappearing() {
            base.OnDisappearing();
            try {
                // Cancels the source created in OnAppearing. Any exception thrown here is ignored.
                selectProvincePageVM.CancelTokenSource.Cancel();
            } catch {

            }
        }
    }
}
