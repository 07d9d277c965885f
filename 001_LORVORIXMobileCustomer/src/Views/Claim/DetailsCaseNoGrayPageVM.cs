/*
 * Holds the fields of a claim details page as bindable strings, with a back command that leaves
 * the page. Each of the eleven string properties stores its value and raises a change notification
 * under its own name only when the new value differs from the stored one. The constructor passes
 * null to the base view model and keeps the given navigation object, which the back command later
 * uses to pop the current page.
 */
using System;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    public class DetailsCaseNoGrayPageVM : BaseViewModel
    {
        /// <summary>
        /// Navigation and BackCommand are both set here, so the command can use navigation as soon
        /// as the view model exists.
        /// </summary>
        public DetailsCaseNoGrayPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new Common.DelegateCommand(BackCommandAsync);
        }

        private string _HeadCaseNo;
        public string HeadCaseNo
        {
            get { return _HeadCaseNo; }
            set
            {
                // Strings compare by value here, so assigning equal text, or null over null,
                // raises no event.
                if (_HeadCaseNo != value)
                {
                    _HeadCaseNo = value;
                    // The literal must match the property name exactly, or bound controls will not
                    // refresh when the value changes.
                    OnPropertyChanged("HeadCaseNo");
                }
            }
        }

        private string _BatchNo;
        public string BatchNo
        {
            get { return _BatchNo; }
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
            get { return _CaseNo; }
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
            get { return _ClaimDate; }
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
            get { return _TreatMent; }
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
            get { return _MedicalCare; }
            set
            {
                if (_MedicalCare != value)
                {
                    _MedicalCare = value;
                    OnPropertyChanged("MedicalCare");
                }
            }
        }

        private string _ClaimAmount;
        /// <summary>
        /// Kept as text: nothing here parses or formats the amount, so the caller supplies it ready
        /// to show.
        /// </summary>
        public string ClaimAmount
        {
            get { return _ClaimAmount; }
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
            get { return _DateOfPay; }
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
            get { return _HowToPay; }
            set
            {
                if (_HowToPay != value)
                {
                    _HowToPay = value;
                    OnPropertyChanged("HowToPay");
                }
            }
        }

        /// <summary>
        /// Like the other fields, the account number is stored and shown exactly as the caller sets
        /// it.
        /// </summary>
        private string _AccNo;
        public string AccNo
        {
            get { return _AccNo; }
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
            get { return _AccName; }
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
        /// Get-only, so it can only be assigned in the constructor and stays the same instance for
        /// this view model's life.
        /// </summary>
        public Common.DelegateCommand BackCommand { get; }
        /// <summary>
        /// The command argument is ignored, and being async void, callers cannot await the pop or
        /// catch its exceptions.
        /// </summary>
        async void BackCommandAsync(object obj)

        {
            // Removes the top page from the stack held by the navigation object given to the
            // constructor.
            await Navigation.PopAsync();
        }
    }
}
