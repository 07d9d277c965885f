/*
 * View model for a center-selection detail page whose commands each push a newly created page onto
 * the navigation stack passed to the constructor. The constructor stores that navigation object
 * and binds the three commands to their handlers. SelectedCenter raises a change notice only when
 * its value actually changes.
 */
using LORVORIX.MobileCustomer.Common;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.SelectCenter
{
    public class SelectCenterDetailPageVM : BaseViewModel
    {
        /// <summary>
        /// Navigation is assigned before any command can run, because every handler pushes through
        /// it.
        /// </summary>
        public SelectCenterDetailPageVM(INavigation _Nav) : base(null)
        {
            //Intit Varible
            Navigation = _Nav;
            //Back
            BackCommand = new DelegateCommand(BackCommandAsync);
            AffiliatHospitalCommand = new DelegateCommand(ExecuteAffiliatHospitalCommand);
            SelectProvinceCommand = new DelegateCommand(ExecuteSelectProvinceCommand);
        }
        public DelegateCommand BackCommand { get; }
        public DelegateCommand AffiliatHospitalCommand { get; }
        public DelegateCommand SelectProvinceCommand { get; }
        private string _SelectedCenter;

        public string SelectedCenter
        {
            get { return _SelectedCenter; }
            set
            {
                // Skipping equal values means bound views get no PropertyChanged notice for an
                // assignment that changes nothing.
                if (_SelectedCenter != value)
                {
                    _SelectedCenter = value;
                    OnPropertyChanged("SelectedCenter");
                }
            }
        }
        /// <summary>
        /// Each run pushes a new SelectCenterPage instance onto the stack.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PushAsync(new SelectCenterPage());
        }
        private async void ExecuteAffiliatHospitalCommand(object obj)
        {
            await Navigation.PushAsync(new AffiliatHospital.AffiliatHospitalPage());
        }
        private async void ExecuteSelectProvinceCommand(object obj)
        {
            await Navigation.PushAsync(new SelectProvince.SelectProvincePage());
        }
    }
}
