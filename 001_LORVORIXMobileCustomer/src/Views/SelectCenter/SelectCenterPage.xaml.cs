/*
 * Lists fixed hospital names and, on a tap, clears the selection and pushes a detail page for that
 * entry; the view model shares the page's navigation and serves as the binding context.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using ListView = Xamarin.Forms.ListView;

namespace LORVORIX.MobileCustomer.Views.SelectCenter
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectCenterPage : ContentPage
    {
        protected SelectCenterPageVM selectCenterPageVM;

        public SelectCenterPage()
        {
            InitializeComponent();
            // Passing Navigation lets the view model push onto this page's own stack.
            selectCenterPageVM = new SelectCenterPageVM(Navigation);
            BindingContext = selectCenterPageVM;

            // Applies iOS safe-area insets; other platforms ignore this setting.
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);

            SelectCentelst.ItemsSource = new ObservableCollection<SelectCenterList>
            {
                new SelectCenterList{  HospitalName="Pediatric Hospital"},
                new SelectCenterList{  HospitalName="Ophthalmology Hospital"},
                new SelectCenterList{  HospitalName="Psychiatry Hospital"},
                new SelectCenterList{  HospitalName="Forensic Hospital"},
                new SelectCenterList{  HospitalName="Pathology Hospital"},
                new SelectCenterList{  HospitalName="Otolaryngology Hospital"},
                new SelectCenterList{ HospitalName="Orthopedic Hospital"}

            };
        }

        private async void SelectCentelst_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {


            // Clearing the selection below raises this handler again with null; returning here
            // stops a second navigation.
            if (e.SelectedItem == null)
            {
                return;
            }

            var list = (ListView)sender;
            // Deselecting lets the same row be tapped again and still raise the event.
            list.SelectedItem = null;

            // Yields null if the selected object isn't a SelectCenterList; that null is then
            // passed to the detail page.
            var item = e.SelectedItem as SelectCenterList;

            await Navigation.PushAsync(new SelectCenterDetailPage(item));
        }

    }
}
