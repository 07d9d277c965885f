/*
 * Shows the details of one claim case. The constructor binds a new view model to the page and then
 * copies the fields of the given Result into it.
 */
using LORVORIX.MobileCustomer.Models;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailsCaseNoBluePage : ContentPage
    {
        protected DetailsCaseNoBluePageVM detailsCaseNoBluePageVM;
        protected Result resultData;
        public DetailsCaseNoBluePage(Result _result)
        {
            InitializeComponent();
            this.detailsCaseNoBluePageVM = new DetailsCaseNoBluePageVM(Navigation);
            BindingContext = detailsCaseNoBluePageVM;
            // The Result is stored and read straight away, so a null argument throws a
            // NullReferenceException at the heading line below.
            resultData = _result;
            // On iOS this keeps the content inside the safe area, away from the notch and home
            // indicator.
            On<iOS>().SetUseSafeArea(true);

            // The heading is the localized label, a space, then the case number. For example,
            // caseNo "123" gives the label text followed by " 123".
            detailsCaseNoBluePageVM.HeadCaseNo = AppResource.LabelDetailCaseNo + " " + resultData.caseNo;
            detailsCaseNoBluePageVM.BatchNo = resultData.batchNo;
            detailsCaseNoBluePageVM.CaseNo = resultData.caseNo;
            detailsCaseNoBluePageVM.ClaimDate = resultData.receivedDate;
            detailsCaseNoBluePageVM.TreatMent = resultData.claimType;
            detailsCaseNoBluePageVM.MedicalCare = resultData.MedicalCare;
            detailsCaseNoBluePageVM.ClaimAmount = resultData.paidAmt;
            detailsCaseNoBluePageVM.DateOfPay = resultData.paidDate;
            detailsCaseNoBluePageVM.HowToPay = resultData.nameClaimPaidShow;
            detailsCaseNoBluePageVM.AccNo = resultData.accountNo;
            detailsCaseNoBluePageVM.AccName = resultData.bankName;
        }
                
        /// <summary>
        /// This adds nothing to the base behaviour, so the values are set only once, in the
        /// constructor.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
