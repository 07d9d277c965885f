/*
 * View model for a hospital details page. It holds bindable strings for the hospital's name,
 * address, call text, coordinates and phone number, and exposes three commands that act on them.
 * Back pops the current page from the navigation stack given to the constructor. The route command
 * turns the stored latitude and longitude strings into numbers and opens the device map in driving
 * mode. The call command dials PhoneNumber.
 */
using LORVORIX.MobileCustomer.Common;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using LORVORIX.MobileCustomer.Helpers;

namespace LORVORIX.MobileCustomer.Views.AffiliatHospital
{
    public class HospitalDetailsVM : BaseViewModel
    {
        public HospitalDetailsVM(INavigation _Nav) : base(null)
        {
            // BackCommandAsync pops from this navigation stack, so the instance passed in must
            // belong to the page that shows this view model.
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            TravelRouteCommand = new DelegateCommand(ExecuteTravelRouteCommand);
            CallCommand = new DelegateCommand(ExecuteCallCommand);
        }

        public DelegateCommand BackCommand { get; }
        public DelegateCommand TravelRouteCommand { get; }
        public DelegateCommand CallCommand { get; }

        private string _HosName;
        public string HosName
        {
            get => _HosName;
            set
            {
                // Assigning the same value skips OnPropertyChanged, so bindings refresh only on a
                // real change; the other setters follow the same pattern.
                if (_HosName != value)
                {
                    _HosName = value;
                    OnPropertyChanged(nameof(HosName));
                }
            }
        }
        private string _Address;
        public string Address
        {
            get => _Address;
            set
            {
                if (_Address != value)
                {
                    _Address = value;
                    OnPropertyChanged(nameof(Address));
                }
            }
        }
        private string _Call;
        public string Call
        {
            get => _Call;
            set
            {
                if (_Call != value)
                {
                    _Call = value;
                    OnPropertyChanged(nameof(Call));
                }
            }
        }
        private string _HospitalLat;
        public string HospitalLat
        {
            get => _HospitalLat;
            set
            {
                if (_HospitalLat != value)
                {
                    _HospitalLat = value;
                    OnPropertyChanged(nameof(HospitalLat));
                }
            }
        }
        private string _HospitalLog ;
        public string HospitalLog
        {
            get => _HospitalLog;
            set
            {
                if (_HospitalLog != value)
                {
                    _HospitalLog = value;
                    OnPropertyChanged(nameof(HospitalLog));
                }
            }
        }
        private string _PhoneNumber;
        public string PhoneNumber
        {
            get => _PhoneNumber;
            set
            {
                if (_PhoneNumber != value)
                {
                    _PhoneNumber = value;
                    OnPropertyChanged(nameof(PhoneNumber));
                }
            }
        }
        #region Commands
        /// <summary>
        /// Exceptions from PopAsync are not returned to the command caller, because the method is
        /// async void.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }
        private async void ExecuteTravelRouteCommand(object obj)
        {
            await Map.OpenAsync(Convert.ToDouble(HospitalLat),Convert.ToDouble(HospitalLog), new MapLaunchOptions { NavigationMode = NavigationMode.Driving });
        }
        private void ExecuteCallCommand(object obj)
        {
            // The number comes from PhoneNumber, not Call, so "12345" becomes the URI "tel:12345".
            LauncherExtension.Launcher(new Uri("tel:" + PhoneNumber));
        }
        #endregion
    }

    
}
