/*
 * Holds the attachment images for an online claim in six separate lists, one for each kind of
 * document: bank account, ID card, medical certificate, receipt, claim form and other documents.
 * Each list is an observable collection exposed through a property that raises a change
 * notification when a new list is assigned, so a bound page can show and refresh each group on its
 * own. The back and continue commands both pop the current page from the navigation stack given to
 * the constructor.
 */
using System;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    public class OnlineClaimAttachmentPageVM : BaseViewModel
    {
        public string pagetype;

        /// <summary>
        /// The base is given null, and the page's navigation object is kept in Navigation, which
        /// both command handlers use to leave the page.
        /// </summary>
        public OnlineClaimAttachmentPageVM(Xamarin.Forms.INavigation _Nav) : base(null)
        {
            Navigation = _Nav;

            // The commands wrap the private handlers below, so a bound button runs the matching
            // handler with the command parameter as obj, which both handlers ignore.
            BackCommand = new Common.DelegateCommand(BackCommandAsync);
            ContinueCommand = new Common.DelegateCommand(ContinueCommandAsync);

            // Every list starts empty rather than null, so bindings and callers can add items or
            // enumerate at once without a null check.
            BankaccoutPageList = new System.Collections.ObjectModel.ObservableCollection<Models.OnlineClaimImageList>();
            IDCardImageListPictureList = new System.Collections.ObjectModel.ObservableCollection<Models.OnlineClaimImageList>();
            MedicalCertificateList = new System.Collections.ObjectModel.ObservableCollection<Models.OnlineClaimImageList>();
            ReceiptList = new System.Collections.ObjectModel.ObservableCollection<Models.OnlineClaimImageList>();
            ClaimFormList = new System.Collections.ObjectModel.ObservableCollection<Models.OnlineClaimImageList>();
            OtherDocList = new System.Collections.ObjectModel.ObservableCollection<Models.OnlineClaimImageList>();

        }

        private System.Collections.ObjectModel.ObservableCollection<Models.OnlineClaimImageList> _BankaccoutPageList;
        public System.Collections.ObjectModel.ObservableCollection<Models.OnlineClaimImageList> BankaccoutPageList
        {
            get
            {
                return _BankaccoutPageList;
            }
            set
            {
                // This is a reference comparison, so assigning the same collection again raises
                // nothing. Items added to or removed from the existing collection are reported
                // through the collection's own change events, not through this property's
                // notification.
                if (_BankaccoutPageList != value)
                {
                    _BankaccoutPageList = value;
                    OnPropertyChanged("BankaccoutPageList");
                }
            }
        }
        private System.Collections.ObjectModel.ObservableCollection<Models.OnlineClaimImageList> _IDCardImageListPictureList;
        public System.Collections.ObjectModel.ObservableCollection<Models.OnlineClaimImageList> IDCardImageListPictureList
        {
            get
            {
                return _IDCardImageListPictureList;
            }
            set
            {
                if (_IDCardImageListPictureList != value)
                {
                    _IDCardImageListPictureList = value;
                    OnPropertyChanged("IDCardImageListPictureList");
                }
            }
        }
        private System.Collections.ObjectModel.ObservableCollection<Models.OnlineClaimImageList> _MedicalCertificateList;
        public System.Collections.ObjectModel.ObservableCollection<Models.OnlineClaimImageList> MedicalCertificateList
        {
            get
            {
                return _MedicalCertificateList;
            }
            set
            {
                if (_MedicalCertificateList != value)
                {
                    _MedicalCertificateList = value;
                    OnPropertyChanged("MedicalCertificateList");
                }
            }
        }
        private System.Collections.ObjectModel.ObservableCollection<Models.OnlineClaimImageList> _ReceiptList;
        public System.Collections.ObjectModel.ObservableCollection<Models.OnlineClaimImageList> ReceiptList
        {
            get
            {
                return _ReceiptList;
            }
            set
            {
                if (_ReceiptList != value)
                {
                    _ReceiptList = value;
                    OnPropertyChanged("ReceiptList");
                }
            }
        }
        private System.Collections.ObjectModel.ObservableCollection<Models.OnlineClaimImageList> _ClaimFormList;
        public System.Collections.ObjectModel.ObservableCollection<Models.OnlineClaimImageList> ClaimFormList
        {
            get
            {
                return _ClaimFormList;
            }
            set
            {
                if (_ClaimFormList != value)
                {
                    _ClaimFormList = value;
                    OnPropertyChanged("ClaimFormList");
                }
            }
        }
        private System.Collections.ObjectModel.ObservableCollection<Models.OnlineClaimImageList> _OtherDocList;
        public System.Collections.ObjectModel.ObservableCollection<Models.OnlineClaimImageList> OtherDocList
        {
            get
            {
                return _OtherDocList;
            }
            set
            {
                if (_OtherDocList != value)
                {
                    _OtherDocList = value;
                    OnPropertyChanged("OtherDocList");
                }
            }
        }


        public Common.DelegateCommand BackCommand { get; }
        private async void BackCommandAsync(object obj)
        {
            // Passing false pops the page without the transition animation.
            await Navigation.PopAsync(false);
        }

        public Common.DelegateCommand ContinueCommand { get; }
        private async void ContinueCommandAsync(object obj)
        {
            // Continue leaves the page the same way as Back, but with the default pop animation,
            // returning to the previous page on the stack.
            await Navigation.PopAsync();
        }



    }
}
