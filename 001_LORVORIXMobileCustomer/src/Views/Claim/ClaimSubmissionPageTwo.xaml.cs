/*
 * Code-behind for a claim submission step that shows five attachment lists: ID card, medical
 * certificate, receipt, claim form and other documents. Each add handler stores an attachment kind
 * in the static Constants.AttatchmentTyape and pushes OnlineClaimAttachmentPage. OnAppearing runs
 * each time the page shows, including after that page is popped, and reloads all five lists from
 * Constants into the view model and their ListViews. Delete handlers remove the tapped row and
 * rebind only that list. After any load or delete, ContinueBtnRecord restyles the continue button
 * from the current list counts.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Image = Xamarin.Forms.Image;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimSubmissionPageTwo : ContentPage
    {
        /// <summary>
        /// The view model is the page's BindingContext, so the button colours and arrow that
        /// ContinueBtnRecord sets reach the XAML through it.
        /// </summary>
        protected ClaimSubmissionPageTwoVM claimSubmissionPageTwoVM;
        protected OnlineClaimAttachmentPageVM onlineClaimAttachmentPageVM;
        /// <summary>
        /// The view model receives this page's Navigation, and IsPageType is passed on to it
        /// unchanged. ContinueBtnRecord runs without await because a constructor cannot await; its
        /// body has no await, so it finishes synchronously anyway.
        /// </summary>
        public ClaimSubmissionPageTwo(string IsPageType)
        {
            InitializeComponent();
            claimSubmissionPageTwoVM = new ClaimSubmissionPageTwoVM(Navigation);
            this.BindingContext = claimSubmissionPageTwoVM;
            claimSubmissionPageTwoVM.IsPageType = IsPageType;
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);
            ContinueBtnRecord();
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The work is posted to the main thread, and the one-millisecond delay yields first,
            // so the ListViews are touched only after the current appearing pass has returned.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await Task.Delay(1);

                    claimSubmissionPageTwoVM.IDCardImageListPictureList = Constants.iDCardImageListPictureList;

                    // A BindableProperty does not raise a change when it is given the same
                    // reference, so clearing ItemsSource to null before reassigning it makes the
                    // ListView rebuild its rows from the list's current contents. The other four
                    // lists repeat this pattern.
                    lvIDCardPictureList.ItemsSource = null;
                    lvIDCardPictureList.ItemsSource = claimSubmissionPageTwoVM.IDCardImageListPictureList;

                    claimSubmissionPageTwoVM.MedicalCertificateList = Constants.medicalList;

                    lvMedicalList.ItemsSource = null;
                    lvMedicalList.ItemsSource = claimSubmissionPageTwoVM.MedicalCertificateList;

                    claimSubmissionPageTwoVM.ReceiptList = Constants.recieptList;

                    lvRecieptList.ItemsSource = null;
                    lvRecieptList.ItemsSource = claimSubmissionPageTwoVM.ReceiptList;

                    claimSubmissionPageTwoVM.ClaimFormList = Constants.claimFormList;

                    lvClaimFormList.ItemsSource = null;
                    lvClaimFormList.ItemsSource = claimSubmissionPageTwoVM.ClaimFormList;


                    claimSubmissionPageTwoVM.OtherDocList = Constants.otherDocList;

                    lvOtherDocList.ItemsSource = null;
                    lvOtherDocList.ItemsSource = claimSubmissionPageTwoVM.OtherDocList;

                    await ContinueBtnRecord();


                }
                catch (Exception ex)
                {
                }
                // This second call sits outside the try, so the button is restyled even when
                // loading throws and the catch swallows the exception.
                await ContinueBtnRecord();
            });
        }
        /// <summary>
        /// Every add handler follows this shape and differs only in the kind string it writes
        /// before pushing the attachment page.
        /// </summary>
        private async void CopyIdCard_Tapped(object sender, EventArgs e)
        {
            // The value sits in shared static state rather than being passed to the page's
            // constructor, so it must be set before the push.
            Constants.AttatchmentTyape = "IdCard";
            await Navigation.PushAsync(new OnlineClaimAttachmentPage());

        }
        private async void MedicalCertificate_Tapped(object sender, EventArgs e)
        {
            Constants.AttatchmentTyape = "MedicalCertificate";
            await Navigation.PushAsync(new OnlineClaimAttachmentPage());

        }
        private async void Receipt_Tapped(object sender, EventArgs e)
        {
            Constants.AttatchmentTyape = "Receipt";
            await Navigation.PushAsync(new OnlineClaimAttachmentPage());

        }
        private async void OtherDocument_Tapped(object sender, EventArgs e)
        {
            Constants.AttatchmentTyape = "OtherDocument";
            await Navigation.PushAsync(new OnlineClaimAttachmentPage());

        }
        private async void ClaimForm_Tapped(object sender, EventArgs e)
        {
            Constants.AttatchmentTyape = "ClaimForm";
            await Navigation.PushAsync(new OnlineClaimAttachmentPage());

        }
        /// <summary>
        /// The sender is the delete icon inside a row, and its BindingContext is that row's
        /// OnlineClaimImageList. If the cast yields null, the tap does nothing.
        /// </summary>
        private async void IDCardDelete_Tapped(object sender, EventArgs e)
        {
            var ImageInfListSelIDCard = (sender as Image).BindingContext as OnlineClaimImageList;
            if (ImageInfListSelIDCard != null)
            {
                int index = claimSubmissionPageTwoVM.IDCardImageListPictureList.IndexOf(ImageInfListSelIDCard);
                // The item is removed by its position in the view model's list, and the ListView
                // is then rebound so the row disappears.
                claimSubmissionPageTwoVM.IDCardImageListPictureList.RemoveAt(index);

                lvIDCardPictureList.ItemsSource = null;
                lvIDCardPictureList.ItemsSource = claimSubmissionPageTwoVM.IDCardImageListPictureList;

                // ContinueBtnRecord is called without await, which is harmless because it
                // completes synchronously.
                ContinueBtnRecord();

            }

        }
        /// <summary>
        /// Same removal and rebind as the ID card handler, applied to the medical certificate list.
        /// </summary>
        private void MedicalCertificateDelete_Tapped(object sender, EventArgs e)
        {
            var ImageInfListSelIDCard = (sender as Image).BindingContext as OnlineClaimImageList;
            if (ImageInfListSelIDCard != null)
            {
                int index = claimSubmissionPageTwoVM.MedicalCertificateList.IndexOf(ImageInfListSelIDCard);
                claimSubmissionPageTwoVM.MedicalCertificateList.RemoveAt(index);

                lvMedicalList.ItemsSource = null;
                lvMedicalList.ItemsSource = claimSubmissionPageTwoVM.MedicalCertificateList;


                ContinueBtnRecord();
            }
        }
        /// <summary>
        /// Same pattern for the receipt list, which is bound to lvRecieptList.
        /// </summary>
        private void ReceiptListDelete_Tapped(object sender, EventArgs e)
        {
            var ImageInfListSelReceipt = (sender as Image).BindingContext as OnlineClaimImageList;
            if (ImageInfListSelReceipt != null)
            {
                int index = claimSubmissionPageTwoVM.ReceiptList.IndexOf(ImageInfListSelReceipt);
                claimSubmissionPageTwoVM.ReceiptList.RemoveAt(index);

                lvRecieptList.ItemsSource = null;
                lvRecieptList.ItemsSource = claimSubmissionPageTwoVM.ReceiptList;

                ContinueBtnRecord();
            }
        }
        /// <summary>
        /// Same pattern for the claim form list. Removing a claim form never changes the button
        /// state, because ContinueBtnRecord does not check this list.
        /// </summary>
        private void ClaimFormListDelete_Tapped(object sender, EventArgs e)
        {
            var ImageInfListSelClaimForm = (sender as Image).BindingContext as OnlineClaimImageList;
            if (ImageInfListSelClaimForm != null)
            {
                int index = claimSubmissionPageTwoVM.ClaimFormList.IndexOf(ImageInfListSelClaimForm);
                claimSubmissionPageTwoVM.ClaimFormList.RemoveAt(index);

                lvClaimFormList.ItemsSource = null;
                lvClaimFormList.ItemsSource = claimSubmissionPageTwoVM.ClaimFormList;

                ContinueBtnRecord();


            }
        }
        /// <summary>
        /// Same pattern for the other documents list, which the button check also ignores.
        /// </summary>
        private void OtherDocListDelete_Tapped(object sender, EventArgs e)
        {
            var ImageInfListSelOtherDoc = (sender as Image).BindingContext as OnlineClaimImageList;
            if (ImageInfListSelOtherDoc != null)
            {
                int index = claimSubmissionPageTwoVM.OtherDocList.IndexOf(ImageInfListSelOtherDoc);
                claimSubmissionPageTwoVM.OtherDocList.RemoveAt(index);

                lvOtherDocList.ItemsSource = null;
                lvOtherDocList.ItemsSource = claimSubmissionPageTwoVM.OtherDocList;

                ContinueBtnRecord();
            }
        }
        /// <summary>
        /// The button takes its active style only when the ID card, medical certificate and receipt
        /// lists are all non-empty. For example, with counts of 1, 2 and 0 it stays grey, and
        /// adding one receipt turns it active. The claim form and other document lists never affect
        /// the result.
        /// </summary>
        async Task ContinueBtnRecord()
        {
            if (claimSubmissionPageTwoVM.IDCardImageListPictureList.Count != 0 && claimSubmissionPageTwoVM.MedicalCertificateList.Count != 0 && claimSubmissionPageTwoVM.ReceiptList.Count != 0) 
            {
                claimSubmissionPageTwoVM.ContinueBtnColor = Color.FromHex("#150F96");
                claimSubmissionPageTwoVM.ContinueBtnColorText = Color.FromHex("#FFFFFF");
                claimSubmissionPageTwoVM.ContinueBtnArrow = "arrow.png";
            }
            else
            {
                claimSubmissionPageTwoVM.ContinueBtnColor = Color.FromHex("#D7D7D7");
                claimSubmissionPageTwoVM.ContinueBtnColorText = Color.FromHex("#AFAFAF");
                claimSubmissionPageTwoVM.ContinueBtnArrow = "lightGrayArrow.png";
            }
        }
    }

}
