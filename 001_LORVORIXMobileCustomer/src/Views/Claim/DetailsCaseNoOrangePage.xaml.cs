/*
 * Shows the details of one claim case and tracks which of its messages still need supporting
 * documents. The constructor copies the case fields into a new view model and builds a numbered,
 * sorted message list. That list is also stored in Helpers.Constants.ClaimStatusImageList so the
 * attachment page can share it. Each time the page appears it reloads from that shared list,
 * refreshes the document view and restyles the continue button. The button's style depends on
 * whether every message that requires a document has at least one attachment.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Models;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using Image = Xamarin.Forms.Image;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailsCaseNoOrangePage : ContentPage
    {
        protected DetailsCaseNoOrangePageVM detailsCaseNoOrangePageVM;
        protected Result resultData;

        /// <summary>
        /// The passed Result is the only data source; no loading happens here, so the view model is
        /// filled from it right away.
        /// </summary>
        public DetailsCaseNoOrangePage(Result _result)
        {
            InitializeComponent();
            detailsCaseNoOrangePageVM = new DetailsCaseNoOrangePageVM(Navigation);
            BindingContext = detailsCaseNoOrangePageVM;
            resultData = _result;

            On<iOS>().SetUseSafeArea(true);

            // The heading joins the localized label and the case number with one space.
            detailsCaseNoOrangePageVM.HeadCaseNo = AppResource.LabelDetailCaseNo + " " + resultData.caseNo;
            detailsCaseNoOrangePageVM.MemberNo = resultData.MemberNo;
            detailsCaseNoOrangePageVM.BatchNo = resultData.batchNo;
            detailsCaseNoOrangePageVM.CaseNo = resultData.caseNo;
            detailsCaseNoOrangePageVM.ClaimDate = resultData.receivedDate;
            detailsCaseNoOrangePageVM.TreatMent = resultData.claimType;
            detailsCaseNoOrangePageVM.MedicalCare = resultData.MedicalCare;
            detailsCaseNoOrangePageVM.ClaimAmount = resultData.paidAmt;
            detailsCaseNoOrangePageVM.DateOfPay = resultData.paidDate;
            detailsCaseNoOrangePageVM.HowToPay = resultData.nameClaimPaidShow;
            detailsCaseNoOrangePageVM.AccNo = resultData.accountNo;
            detailsCaseNoOrangePageVM.AccName = resultData.bankName;
            detailsCaseNoOrangePageVM.HasMessage = false;

            // k numbers the messages from 1 for display, while index stores k-1, the message's
            // zero-based position in the sorted list.
            var k = 1;
            if(resultData.message != null && resultData.message.Count > 0)
            {
                // Descending order on the addDoc flag puts messages that require documents first,
                // with the original order kept among equals. Example: [A(no doc), B(doc)] becomes
                // B as "1. …" with index 0, then A as "2. …" with index 1.
                var sorted = resultData.message.OrderByDescending(item => item.addDoc);
                foreach (Message msg in sorted)
                {
                    if(Helpers.Settings.GeneralSelectedLanguage == "Thai")
                    {
                        msg.messageShow = k.ToString() + ". " + msg.messageTH;
                    }
                    else
                    {
                        msg.messageShow = k.ToString() + ". " + msg.messageEN;
                    }
                    msg.index = k-1;
                    k++;
                }
                // The collection is built by enumerating the sorted query again, so it holds the
                // same Message objects just numbered in the loop.
                detailsCaseNoOrangePageVM.MessageList = new System.Collections.ObjectModel.ObservableCollection<Message>(sorted);

                Helpers.Constants.ClaimStatusImageList = detailsCaseNoOrangePageVM.MessageList;
            }
        }

        /// <summary>
        /// The continue button is only ever made visible here, never hidden, and only when some
        /// message has addDoc set.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if(detailsCaseNoOrangePageVM.MessageList.Any(x => x.addDoc))
            {
                btnContinue.IsVisible = true;
            }

            // The view model takes whatever list the shared static holds, so attachments stored
            // there while another page was open show up here.
            detailsCaseNoOrangePageVM.MessageList = Helpers.Constants.ClaimStatusImageList;

            // Clearing ItemsSource before reassigning the same collection makes the view rebuild
            // its items, including attachment changes inside each message.
            viewDoc.ItemsSource = null;
            viewDoc.ItemsSource = detailsCaseNoOrangePageVM.MessageList;
            ContinueBtnRecord();
        }

        /// <summary>
        /// The tapped image's Message supplies its index, which tells the attachment page which
        /// message in the shared list to open.
        /// </summary>
        async void AttachmentDoc_Tapped(System.Object sender, System.EventArgs e)
        {
            var link = (sender as Image);
            var pp = link.BindingContext as Message;
            Helpers.Constants.ClaimStatusImageList = detailsCaseNoOrangePageVM.MessageList;
            await Navigation.PushAsync(new ClaimStatusAttachmentPage(pp.index));
        }

        /// <summary>
        /// Each attachment image's binding context carries Index, the position of its owning
        /// message in MessageList.
        /// </summary>
        async void AttachmentDocDelete_Tapped(System.Object sender, System.EventArgs e)
        {
            var link = (sender as Image);
            var image = link.BindingContext as ClaimStatusDocImageList;

            if (image != null)
            {
                // The attachment is located by object reference within its message's list before
                // it is removed.
                var _index = detailsCaseNoOrangePageVM.MessageList[image.Index].AttactmentList.IndexOf(image);
                detailsCaseNoOrangePageVM.MessageList[image.Index].AttactmentList.RemoveAt(_index);
                // When the last attachment is removed, isHasFile is cleared so the message shows
                // as having no file.
                if (!detailsCaseNoOrangePageVM.MessageList[image.Index].AttactmentList.Any())
                {
                    detailsCaseNoOrangePageVM.MessageList[image.Index].isHasFile = false;
                }
                viewDoc.ItemsSource = null;
                viewDoc.ItemsSource = detailsCaseNoOrangePageVM.MessageList;
                ContinueBtnRecord();
            }
        }

        /// <summary>
        /// Messages without addDoc are skipped. The first one with addDoc and a null or empty
        /// AttactmentList stops the loop with check set to false. An empty MessageList leaves check
        /// true.
        /// </summary>
        private async Task ContinueBtnRecord()
        {
            bool check = true;
            foreach (var messageInList in detailsCaseNoOrangePageVM.MessageList)
            {
                if (messageInList.addDoc)
                {
                    if (messageInList.AttactmentList != null)
                    {
                        if (messageInList.AttactmentList.Any())
                            continue;
                        else
                        {
                            check = false;
                            break;
                        }
                    }
                    else
                    {
                        check = false;
                        break;
                    }
                }
            }
            // Both branches set a background colour, a text colour and an arrow image, so the
            // button's whole look switches between the ready style and the grey style.
            if (check)
            {
                detailsCaseNoOrangePageVM.ContinueBtnColor = Color.FromHex("#150F96");
                detailsCaseNoOrangePageVM.ContinueBtnColorText = Color.FromHex("#FFFFFF");
                detailsCaseNoOrangePageVM.ContinueBtnArrow = "arrow.png";
            }
            else
            {
                detailsCaseNoOrangePageVM.ContinueBtnColor = Color.FromHex("#D7D7D7");
                detailsCaseNoOrangePageVM.ContinueBtnColorText = Color.FromHex("#AFAFAF");
                detailsCaseNoOrangePageVM.ContinueBtnArrow = "lightGrayArrow.png";
            }
        }
    }
}
