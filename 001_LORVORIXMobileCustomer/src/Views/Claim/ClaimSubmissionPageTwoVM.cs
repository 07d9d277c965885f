/*
 * View model for the second step of a claim submission. It holds five bindable image collections,
 * the look of the Continue button, and a page type string. Back empties the matching image lists
 * kept in the static Constants class and leaves the page. Continue runs only when the button
 * colour shows it is active. It then resets the bank account state in Constants and opens the
 * third step with the same page type. Constants is state shared across pages, so both commands
 * change what later pages see.
 */
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    public class ClaimSubmissionPageTwoVM : BaseViewModel
    {
        /// <summary>
        /// Page type string that is handed unchanged to ClaimSubmissionPageThree when Continue
        /// runs.
        /// </summary>
        private string _IsPageType;
        private bool _ContinueBtnState;
        /// <summary>
        /// Continue starts grey (#D7D7D7 background, #AFAFAF text, grey arrow).
        /// ContinueCommandAsync checks this colour, so the button does nothing until
        /// ContinueBtnColor is set to #150F96.
        /// </summary>
        private Color _ContinueBtnColor = Color.FromHex("#D7D7D7");
        private Color _ContinueBtnColorText = Color.FromHex("#AFAFAF");
        private string _ContinueBtnArrow = "lightGrayArrow.png";


        /// <summary>
        /// One bindable collection per document type. These are separate from the same-named lists
        /// in Constants, which Back clears.
        /// </summary>
        private ObservableCollection<OnlineClaimImageList> _IDCardImageListPictureList;
        private ObservableCollection<OnlineClaimImageList> _MedicalCertificateList;
        private ObservableCollection<OnlineClaimImageList> _ReceiptList;
        private ObservableCollection<OnlineClaimImageList> _ClaimFormList;
        private ObservableCollection<OnlineClaimImageList> _OtherDocList;

        /// <summary>
        /// The base view model gets null. The navigation handed in here is what both commands later
        /// use to push and pop pages.
        /// </summary>
        public ClaimSubmissionPageTwoVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            ContinueCommand = new DelegateCommand(ContinueCommandAsync);
            // All five collections start empty rather than null, so bindings and callers can add
            // items without checking for null first.
            IDCardImageListPictureList = new ObservableCollection<OnlineClaimImageList>();
            MedicalCertificateList = new ObservableCollection<OnlineClaimImageList>();
            ReceiptList = new ObservableCollection<OnlineClaimImageList>();
            ClaimFormList = new ObservableCollection<OnlineClaimImageList>();
            OtherDocList = new ObservableCollection<OnlineClaimImageList>();


        }

        public string IsPageType
        {
            get { return _IsPageType; }
            set
            {
                // Like every setter here, this raises PropertyChanged only when the value actually
                // changes. Setting the same value again does not notify the view.
                if (_IsPageType != value)
                {
                    _IsPageType = value;
                    OnPropertyChanged("IsPageType");
                }
            }
        }
        public bool ContinueBtnState
        {
            get { return _ContinueBtnState; }
            set
            {
                if (_ContinueBtnState != value)
                {
                    _ContinueBtnState = value;
                    OnPropertyChanged("ContinueBtnState");
                }
            }
        }
        public Color ContinueBtnColor
        {
            get { return _ContinueBtnColor; }
            set
            {
                if (_ContinueBtnColor != value)
                {
                    _ContinueBtnColor = value;
                    OnPropertyChanged("ContinueBtnColor");
                }
            }
        }
        public Color ContinueBtnColorText
        {
            get { return _ContinueBtnColorText; }
            set
            {
                if (_ContinueBtnColorText != value)
                {
                    _ContinueBtnColorText = value;
                    OnPropertyChanged("ContinueBtnColorText");
                }
            }
        }
        public string ContinueBtnArrow
        {
            get { return _ContinueBtnArrow; }
            set
            {
                if (_ContinueBtnArrow != value)
                {
                    _ContinueBtnArrow = value;
                    OnPropertyChanged("ContinueBtnArrow");
                }
            }
        }

        public ObservableCollection<OnlineClaimImageList> IDCardImageListPictureList
        {
            get { return _IDCardImageListPictureList; }
            set
            {
                if (_IDCardImageListPictureList != value)
                {
                    _IDCardImageListPictureList = value;
                    OnPropertyChanged("IDCardImageListPictureList");
                }
            }
        }
        public ObservableCollection<OnlineClaimImageList> MedicalCertificateList
        {
            get { return _MedicalCertificateList; }
            set
            {
                if (_MedicalCertificateList != value)
                {
                    _MedicalCertificateList = value;
                    OnPropertyChanged("MedicalCertificateList");
                }
            }
        }
        public ObservableCollection<OnlineClaimImageList> ReceiptList
        {
            get { return _ReceiptList; }
            set
            {
                if (_ReceiptList != value)
                {
                    _ReceiptList = value;
                    OnPropertyChanged("ReceiptList");
                }
            }
        }
        public ObservableCollection<OnlineClaimImageList> ClaimFormList
        {
            get { return _ClaimFormList; }
            set
            {
                if (_ClaimFormList != value)
                {
                    _ClaimFormList = value;
                    OnPropertyChanged("ClaimFormList");
                }
            }
        }
        public ObservableCollection<OnlineClaimImageList> OtherDocList
        {
            get { return _OtherDocList; }
            set
            {
                if (_OtherDocList != value)
                {
                    _OtherDocList = value;
                    OnPropertyChanged("OtherDocList");
                }
            }
        }
        public DelegateCommand BackCommand { get; }
        public DelegateCommand ContinueCommand { get; }

        /// <summary>
        /// async void suits a command handler, but any exception thrown by PopAsync is not seen by
        /// the caller.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            try
            {
                // Clears the image lists shared in Constants, so photos picked in this flow are
                // not carried over when the user returns to this step later.
                Constants.iDCardImageListPictureList.Clear();
                Constants.medicalList.Clear();
                Constants.recieptList.Clear();
                Constants.claimFormList.Clear();
                Constants.otherDocList.Clear();
            }
            catch
            {
                // Reached if any Clear throws, for example because one list is already null. Every
                // shared list is then set to null, so later code must allow for null lists as well
                // as empty ones.
                Constants.iDCardImageListPictureList = null;
                Constants.medicalList = null;
                Constants.recieptList = null;
                Constants.claimFormList = null;
                Constants.otherDocList = null;
            }

            // Runs after either branch, so Back always leaves the page even when clearing failed.
            await Navigation.PopAsync();

        }

        private async void ContinueCommandAsync(object obj)
        {

            // The exact colour value acts as the enabled flag. Any other colour, including the
            // grey default, makes Continue do nothing.
            if (ContinueBtnColor == Color.FromHex("#150F96"))
            {
                // Resets the bank step state before going on. Page three then starts with no bank
                // data and a new empty bank account model in place of the previous one.
                Constants.HasBankData = false;
                Constants.AddNewBank = false;
                Constants.AddBankFlag = null;

                Constants.BankAcountData = new BankaccoutPageModel();
                Constants.BankAcountDataPre = new BankaccoutPageModel();
                Constants.BankaccoutPageList = new ObservableCollection<OnlineClaimImageList>();

                // The second argument is null; page three gets only the page type from this step.
                await Navigation.PushAsync(new ClaimSubmissionPageThree(IsPageType, null));
            }
        }
    }
}
