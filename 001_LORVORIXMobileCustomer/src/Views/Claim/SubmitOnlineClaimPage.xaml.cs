/*
 * Sets up a claim-submission page whose view model gets the page's navigation and becomes its
 * binding context. Both constructors empty the shared static document lists in Constants, then
 * choose which labels and stacks to show. The parameterless constructor picks the document text by
 * Constants.PatientAmount. The bool constructor hides the batch and document sections when passed
 * false. Each time the page appears, the batch label is refreshed from Constants.BatchNumber, and
 * the hardware back button is swallowed.
 */
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmitOnlineClaimPage : ContentPage
    {
        protected SubmitOnlineClaimPageVM submitOnlineClaimPageVM;
        public SubmitOnlineClaimPage()
        {
            InitializeComponent();
            submitOnlineClaimPageVM = new SubmitOnlineClaimPageVM(this.Navigation);
            this.BindingContext = submitOnlineClaimPageVM;
            this.On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
            try
            {
                // Each new page starts with empty shared lists; if any list is null, Clear throws
                // partway and the catch sets all five lists to null, including any already
                // cleared.
                Constants.iDCardImageListPictureList.Clear();
                Constants.medicalList.Clear();
                Constants.recieptList.Clear();
                Constants.claimFormList.Clear();
                Constants.otherDocList.Clear();
            }
            catch
            {
                Constants.iDCardImageListPictureList = null;
                Constants.medicalList = null;
                Constants.recieptList = null;
                Constants.claimFormList = null;
                Constants.otherDocList = null;
            }
            // Only amounts strictly above 10000 get the longer document text and the extra top
            // margin, so exactly 10000 takes the else branch; both branches hide stack1 and
            // stack2.
            if (Constants.PatientAmount > 10000)
            {
                lb1.Text = AppResource.LabelReceivClaimDoc1;
                lblImportantDoc.Text = AppResource.txtClaimQuickMore;
                lblImportantDoc.Margin = new Thickness(10, 15, 10, 0);
                stack1.IsVisible = false;
                stack2.IsVisible = false;
            }
            else
            {
                lblImportantDoc.Text = AppResource.txtClaimQuick;
                stack1.IsVisible = false;
                stack2.IsVisible = false;
            }
        }
        public SubmitOnlineClaimPage(bool _falg)
        {
            InitializeComponent();
            submitOnlineClaimPageVM = new SubmitOnlineClaimPageVM(this.Navigation);
            this.BindingContext = submitOnlineClaimPageVM;
            this.On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
            try
            {
                Constants.iDCardImageListPictureList.Clear();
                Constants.medicalList.Clear();
                Constants.recieptList.Clear();
                Constants.claimFormList.Clear();
                Constants.otherDocList.Clear();
            }
            catch
            {
                Constants.iDCardImageListPictureList = null;
                Constants.medicalList = null;
                Constants.recieptList = null;
                Constants.claimFormList = null;
                Constants.otherDocList = null;
            }
            // False hides the batch field, labels and first two stacks, shows stack3 and whitens
            // the background; true leaves the layout as the XAML defines it.
            if (!_falg)
            {
                lb1.IsVisible = false;
                lb2.IsVisible = false;
                fbatchNo.IsVisible = false;
                lblImportantDoc.IsVisible = false;
                stack1.IsVisible = false;
                stack2.IsVisible = false;
                stack3.IsVisible = true;
                ColorSet.BackgroundColor = Color.White;
            }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A blank batch number leaves BatchNo unchanged, keeping whatever the view model
            // already held.
            if (!string.IsNullOrWhiteSpace(Constants.BatchNumber))
            {
                submitOnlineClaimPageVM.BatchNo = "Batch No. " + Constants.BatchNumber;
            }
        }
        /// <summary>
        /// Returning true marks the press as handled, so the back button does not leave this page.
        /// </summary>
        protected override bool OnBackButtonPressed() => true;
    }
}
