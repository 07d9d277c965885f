/*
 * View model for a pending claim case. It holds the case's display fields and the messages that
 * ask for documents. The continue command gathers every attached file from those messages into the
 * shared pending-claim request and sends it through the base class's business service. On the
 * success code it clears the shared image list and leaves the page. The command acts only after
 * other code has switched the button to the active colour.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    /// <summary>
    /// Display state for a pending claim case: its fields, the messages asking for documents, and
    /// the continue button that sends the attached documents.
    /// </summary>
    public class DetailsCaseNoOrangePageVM : BaseViewModel
    {
        public DetailsCaseNoOrangePageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            ContinueCommand = new DelegateCommand(ContinueCommandAsync);
        }

        public DelegateCommand BackCommand { get; }
        public DelegateCommand ContinueCommand { get; }

        string _HeadCaseNo, _BatchNo, _CaseNo, _ClaimDate, _TreatMent, _MedicalCare, _ClaimAmount, _DateOfPay, _HowToPay, _AccNo, _AccName;
        public string HeadCaseNo { get => _HeadCaseNo; set { _HeadCaseNo = value; OnPropertyChanged(); } }
        /// <summary>
        /// Raises no change notification; it is read only when the request is built.
        /// </summary>
        public string MemberNo { get; set; }
        public string BatchNo { get => _BatchNo; set { _BatchNo = value; OnPropertyChanged(); } }
        public string CaseNo { get => _CaseNo; set { _CaseNo = value; OnPropertyChanged(); } }
        public string ClaimDate { get => _ClaimDate; set { _ClaimDate = value; OnPropertyChanged(); } }
        public string TreatMent { get => _TreatMent; set { _TreatMent = value; OnPropertyChanged(); } }
        public string MedicalCare { get => _MedicalCare; set { _MedicalCare = value; OnPropertyChanged(); } }
        public string ClaimAmount { get => _ClaimAmount; set { _ClaimAmount = value; OnPropertyChanged(); } }
        public string DateOfPay { get => _DateOfPay; set { _DateOfPay = value; OnPropertyChanged(); } }
        public string HowToPay { get => _HowToPay; set { _HowToPay = value; OnPropertyChanged(); } }
        public string AccNo { get => _AccNo; set { _AccNo = value; OnPropertyChanged(); } }
        public string AccName { get => _AccName; set { _AccName = value; OnPropertyChanged(); } }

        bool _HasMessage;
        public bool HasMessage { get => _HasMessage; set { _HasMessage = value; OnPropertyChanged(); } }

        /// <summary>
        /// Starts as an empty collection, so the continue command can enumerate it before any
        /// messages are loaded.
        /// </summary>
        ObservableCollection<Message> _MessageList = new ObservableCollection<Message>();
        public ObservableCollection<Message> MessageList { get => _MessageList; set { _MessageList = value; OnPropertyChanged(); } }

        /// <summary>
        /// The button starts in the grey, inactive colours. ContinueCommandAsync compares
        /// ContinueBtnColor with "#150F96" exactly, so code that enables the button must set that
        /// same value.
        /// </summary>
        Color _ContinueBtnColor = Color.FromHex("#D7D7D7"), _ContinueBtnColorText = Color.FromHex("#AFAFAF");
        string _ContinueBtnArrow = "lightGrayArrow.png";
        public Color ContinueBtnColor { get => _ContinueBtnColor; set { _ContinueBtnColor = value; OnPropertyChanged(); } }
        public Color ContinueBtnColorText { get => _ContinueBtnColorText; set { _ContinueBtnColorText = value; OnPropertyChanged(); } }
        public string ContinueBtnArrow { get => _ContinueBtnArrow; set { _ContinueBtnArrow = value; OnPropertyChanged(); } }

        async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Sends every attached document of this case in one request; acts only while the button
        /// has the active colour, that is when each message asking for a document has one.
        /// </summary>
        async void ContinueCommandAsync(object obj)
        {
            if (ContinueBtnColor != Color.FromHex("#150F96") || _businessCode == null)
                return;
            try
            {
                // The shared request is replaced on every press, so files from an earlier attempt
                // are not carried over. It is filled before the loader appears.
                Constants.ClaimPendingData = new ClaimPendingAttachmentRequestModel { MemberNo = MemberNo, BatchNo = BatchNo, CaseNo = CaseNo };
                // Messages with no attachment list are skipped, and the files of all other
                // messages are flattened in order. For "scan.pdf" the extension ".pdf" loses its
                // dot and becomes "pdf". A null name gives a null type.
                foreach (var file in MessageList.Where(m => m.AttactmentList != null).SelectMany(m => m.AttactmentList))
                    Constants.ClaimPendingData.Attachments.Add(new AttachmentModel { Base64 = file.AttachImageBase64, Filename = file.AttachImageName, Filetype = Path.GetExtension(file.AttachImageName)?.TrimStart('.') });
                UserDialogs.Instance.ShowLoading();
                ClaimPendingAttachmentResponseModel response = null;
                // Both callbacks try to read the reply as the response model, so an error reply of
                // that shape still supplies its ResponseMsg below.
                await Task.Run(() => _businessCode.ClaimPendingAttachmentApi(Constants.ClaimPendingData, (resObj) => response = resObj as ClaimPendingAttachmentResponseModel, (obj) => response = obj as ClaimPendingAttachmentResponseModel));
                UserDialogs.Instance.HideLoading();
                // "0000" is the only code treated as success. The shared image list is emptied
                // before the alert, and the page is popped only after the user dismisses it.
                if (response?.ResponseCode == "0000")
                {
                    Constants.ClaimStatusImageList = new ObservableCollection<Message>();
                    await UserDialogs.Instance.AlertAsync(AppResource.LabelSucceeded, AppResource.txtAlert, AppResource.txtOK);
                    await Navigation.PopAsync();
                }
                else
                {
                    // Without any reply, the fixed English text is shown instead of a server
                    // message.
                    await UserDialogs.Instance.AlertAsync(response?.ResponseMsg ?? "Something went wrong please try again.", AppResource.txtAlert, AppResource.txtOK);
                }
            }
            catch (Exception)
            {
                // An exception only hides the loader; the user sees no message and the page stays
                // open.
                UserDialogs.Instance.HideLoading();
            }
        }
    }
}
