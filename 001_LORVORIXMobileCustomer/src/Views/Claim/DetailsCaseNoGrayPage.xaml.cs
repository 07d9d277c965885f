/*
 * Shows the details of one claim by copying fields from a Result record into a new view model,
 * which becomes the binding context for the XAML layout. All copying happens once in the
 * constructor, after InitializeComponent has built the controls.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.CustomControl;


namespace LORVORIX.MobileCustomer.Views.Claim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailsCaseNoGrayPage : ContentPage
    {
       protected DetailsCaseNoGrayPageVM detailsCaseNoGrayPageVM;
        protected Result resultData;
        
        public DetailsCaseNoGrayPage(Result _result)
        {
            InitializeComponent();
            // The view model is handed this page's Navigation, so it can drive page navigation
            // without a reference to the page.
            detailsCaseNoGrayPageVM = new DetailsCaseNoGrayPageVM(Navigation);
            BindingContext = detailsCaseNoGrayPageVM;
            // Must be set before the assignments below, which all read from it; a null argument
            // would throw there.
            resultData = _result;            
            // Keeps iOS content inside the safe area.
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);

            // The header is the localized label, a single space, then the case number.
            detailsCaseNoGrayPageVM.HeadCaseNo = AppResource.LabelDetailCaseNo  + " "+ resultData.caseNo;
            detailsCaseNoGrayPageVM.BatchNo = resultData.batchNo;
            detailsCaseNoGrayPageVM.CaseNo = resultData.caseNo;
            detailsCaseNoGrayPageVM.ClaimDate = resultData.receivedDate;
            detailsCaseNoGrayPageVM.TreatMent = resultData.claimType;
            detailsCaseNoGrayPageVM.MedicalCare = resultData.MedicalCare;
            detailsCaseNoGrayPageVM.ClaimAmount = resultData.paidAmt;
            detailsCaseNoGrayPageVM.DateOfPay = resultData.paidDate;
            detailsCaseNoGrayPageVM.HowToPay = resultData.nameClaimPaidShow;
            detailsCaseNoGrayPageVM.AccNo = resultData.accountNo;
            detailsCaseNoGrayPageVM.AccName = resultData.bankName;

        }  

        /// <summary>
        /// Only calls the base, so the fields are not reloaded when the page reappears.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
