/*
 * Holds the display text for one claim's detail page as string properties that a bound view can
 * read and set, and lets the page go back. Each setter compares the new value with the stored one
 * and raises a change notification named after its property only when they differ, so assigning
 * the same text again does not refresh the view. The constructor stores the navigation object that
 * the back command later uses to pop the page. No property is filled here, so callers assign the
 * values after construction.
 */
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Helpers;
using System;
using Acr.UserDialogs;
using Plugin.Settings;
using Plugin.FirebasePushNotification;
using Xamarin.Forms;
using Xamarin.Essentials;
using FFImageLoading.Forms;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    /// <summary>
    /// All values, including amounts and dates, are kept as ready-made strings, so any formatting
    /// or parsing has to happen before they are assigned.
    /// </summary>
    public class DetailsCaseNoBluePageVM : BaseViewModel
    {
        /// <summary>
        /// The navigation object is kept here because the back command reads it later when it
        /// leaves the page.
        /// </summary>
        public DetailsCaseNoBluePageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;

            BackCommand = new DelegateCommand(BackCommandAsync);
        }
        private string _HeadCaseNo;
        public string HeadCaseNo
        {

            get
            {
                return _HeadCaseNo;
            }
            set
            {
                // This compares string values, so setting HeadCaseNo to "A" twice raises one
                // notification, and setting null when it is already null raises none.
                if (_HeadCaseNo != value)
                {
                    _HeadCaseNo = value;
                    // The name passed must match the property name exactly for bindings to
                    // refresh, and each setter below repeats this pattern with its own name.
                    OnPropertyChanged("HeadCaseNo");
                }
            }
        }
        private string _BatchNo;
        public string BatchNo
        {

            get
            {
                return _BatchNo;
            }
            set
            {
                if (_BatchNo != value)
                {
                    _BatchNo = value;
                    OnPropertyChanged("BatchNo");
                }
            }
        }
        private string _CaseNo;
        public string CaseNo
        {

            get
            {
                return _CaseNo;
            }
            set
            {
                if (_CaseNo != value)
                {
                    _CaseNo = value;
                    OnPropertyChanged("CaseNo");
                }
            }
        }
        private string _ClaimDate;
        public string ClaimDate
        {

            get
            {
                return _ClaimDate;
            }
            set
            {
                if (_ClaimDate != value)
                {
                    _ClaimDate = value;
                    OnPropertyChanged("ClaimDate");
                }
            }
        }
        private string _TreatMent;
        public string TreatMent
        {

            get
            {
                return _TreatMent;
            }
            set
            {
                if (_TreatMent != value)
                {
                    _TreatMent = value;
                    OnPropertyChanged("TreatMent");
                }
            }
        }
        private string _MedicalCare;
        public string MedicalCare
        {

            get
            {
                return _MedicalCare;
            }
            set
            {
                if (_MedicalCare != value)
                {
                    _MedicalCare = value;
                    OnPropertyChanged("MedicalCare");
                }
            }
        }
        /// <summary>
        /// The amount is text, so it is shown exactly as given, with no rounding or currency
        /// formatting applied here.
        /// </summary>
        private string _ClaimAmount;
        public string ClaimAmount
        {

            get
            {
                return _ClaimAmount;
            }
            set
            {
                if (_ClaimAmount != value)
                {
                    _ClaimAmount = value;
                    OnPropertyChanged("ClaimAmount");
                }
            }
        }
        private string _DateOfPay;
        public string DateOfPay
        {

            get
            {
                return _DateOfPay;
            }
            set
            {
                if (_DateOfPay != value)
                {
                    _DateOfPay = value;
                    OnPropertyChanged("DateOfPay");
                }
            }
        }
        private string _HowToPay;
        public string HowToPay
        {

            get
            {
                return _HowToPay;
            }
            set
            {
                if (_HowToPay != value)
                {
                    _HowToPay = value;
                    OnPropertyChanged("HowToPay");
                }
            }
        }
        private string _AccNo;
        public string AccNo
        {

            get
            {
                return _AccNo;
            }
            set
            {
                if (_AccNo != value)
                {
                    _AccNo = value;
                    OnPropertyChanged("AccNo");
                }
            }
        }
        private string _AccName;
        public string AccName
        {

            get
            {
                return _AccName;
            }
            set
            {
                if (_AccName != value)
                {
                    _AccName = value;
                    OnPropertyChanged("AccName");
                }
            }
        }

        /// <summary>
        /// It has no setter and is created once in the constructor, so bindings see a single
        /// command instance for the view model's lifetime.
        /// </summary>
        public DelegateCommand BackCommand { get; }

        /// <summary>
        /// The command argument is ignored, and the method awaits PopAsync to remove the top page
        /// from the navigation stack given to the constructor.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }
    }
}
