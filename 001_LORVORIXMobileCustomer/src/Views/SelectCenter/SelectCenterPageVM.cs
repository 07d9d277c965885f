/*
 * A view model whose commands each push a new page onto the INavigation passed to the constructor.
 * BackCommand pushes a search page built with a null argument. SelectCenterList holds one hospital
 * name per item.
 */
using System;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Views.AffiliatHospital;
using LORVORIX.MobileCustomer.Views.SearchHospital;
using LORVORIX.MobileCustomer.Views.SelectProvince;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.SelectCenter
{
    public class SelectCenterPageVM : BaseViewModel
    {
        /// <summary>
        /// The base constructor gets null. Navigation must be set here because every command
        /// handler calls PushAsync on it.
        /// </summary>
        public SelectCenterPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            AffiliatHospitalCommand = new DelegateCommand(ExecuteAffiliatHospitalCommand);
            SelectProvinceCommand = new DelegateCommand(ExecuteSelectProvinceCommand);
        }
        public DelegateCommand BackCommand { get; }
        public DelegateCommand AffiliatHospitalCommand { get; }
        public DelegateCommand SelectProvinceCommand{ get; }

        /// <summary>
        /// The handler is async void, so the DelegateCommand cannot await it.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PushAsync(new SearchHospitalPage(null));
        }

        private async void ExecuteAffiliatHospitalCommand(object obj)
        {
            await Navigation.PushAsync(new AffiliatHospitalPage());
        }

        private async void ExecuteSelectProvinceCommand(object obj)
        {
            await Navigation.PushAsync(new SelectProvincePage());
        }
    }

    /// <summary>
    /// Each instance holds one hospital name.
    /// </summary>
    public class SelectCenterList
    {
        public string HospitalName { get; set; }
    }
}
