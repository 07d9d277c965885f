/*
 * Drives the third claim-submission step, where the customer picks how a claim's compensation will
 * be paid out. Each time the page appears, it loads the member's or the relative's details and
 * copies the bank account held in the static Constants.BankAcountData into the view model. It then
 * shows one of three grids (saving account, add account or compensation), chosen by the page type
 * passed to the constructor and by Constants.AddBankFlag. Tap handlers either reset or snapshot
 * that shared bank data before pushing SavingsAccountPage. ContinueBtnEnable recolours the
 * Continue button after every change that could affect readiness.
 */
using System;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Utility;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class ClaimSubmissionPageThree : ContentPage
    {
        private const string _englishText = @"^[a-zA-Zก-๙.\s-]+$";
        protected SavingsAccountPageVM savingsAccountPageVM;
        protected ClaimSubmissionPageThreeVM claimSubmissionPageThreeVM;
        public string BtnIsPageType = string.Empty;
        /// <summary>
        /// IsPageType selects the grid layout in OnAppearing. The passed view model is only checked
        /// for null, which decides whether bank fields are copied from Constants.
        /// </summary>
        public ClaimSubmissionPageThree(string IsPageType, SavingsAccountPageVM _SavingsAccountPageVM)
        {
            InitializeComponent();
            claimSubmissionPageThreeVM = new ClaimSubmissionPageThreeVM(Navigation);
            BindingContext = claimSubmissionPageThreeVM;
            savingsAccountPageVM = _SavingsAccountPageVM;
            On<iOS>().SetUseSafeArea(true);
            BtnIsPageType = IsPageType;
            ContinueBtnEnable();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // A blank AddBankFlag triggers a profile load. The member's own info is fetched
                // when the general member number matches the claim's member; otherwise the
                // relative's info is fetched.
                if (string.IsNullOrWhiteSpace(Constants.AddBankFlag))
                {
                    if (Settings.GeneralMemberNo == Constants.ClaimMemberNo)
                    {
                        await claimSubmissionPageThreeVM.GetUserInfo();
                    }
                    else
                    {
                        await claimSubmissionPageThreeVM.GetRelateInfo();
                    }
                }
                // Runs for every page type whenever a SavingsAccountPage view model was supplied.
                // The bank name is copied even when the account number is blank.
                if (savingsAccountPageVM != null)
                {
                    // The comparison is exact and case-sensitive, so only the string "true" turns
                    // masking on. Any other value shows the raw account number.
                    if (Settings.GeneralImportentInfoEnabled == "true")
                    {
                        if (!string.IsNullOrWhiteSpace(Constants.BankAcountData.accountNumber))
                        {
                            claimSubmissionPageThreeVM.BankNumber = Utility.Utility.MaskOnAccountNumber(Constants.BankAcountData.accountNumber);
                            claimSubmissionPageThreeVM.ImgEllipse = "greenright.png";
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(Constants.BankAcountData.accountNumber))
                        {
                            claimSubmissionPageThreeVM.BankNumber = Constants.BankAcountData.accountNumber;
                            claimSubmissionPageThreeVM.ImgEllipse = "greenright.png";
                        }
                    }
                    claimSubmissionPageThreeVM.Bank = Constants.BankAcountData.bankName;
                }
                // Coming back from the savings-account flow always shows the saving grid, whatever
                // the flag says.
                if (BtnIsPageType == "SavingsAccountPage")
                {
                    GrdAddAccount.IsVisible = false;
                    GrdSavingAccount.IsVisible = true;
                    GrdCpycompensation.IsVisible = false;
                }
                else
                {
                    // With flag "M" and an in- or out-patient claim, stored bank data decides
                    // between the saving grid and the add-account grid. For other page types
                    // nothing here changes, so the grids keep their XAML visibility.
                    if (Constants.AddBankFlag == "M")
                    {
                        if (BtnIsPageType == "InPatient" || BtnIsPageType == "OutPatient")
                        {
                            if (Constants.HasBankData)
                            {
                                if (Settings.GeneralImportentInfoEnabled == "true")
                                {
                                    if (!string.IsNullOrWhiteSpace(Constants.BankAcountData.accountNumber))
                                    {
                                        claimSubmissionPageThreeVM.BankNumber = Utility.Utility.MaskOnAccountNumber(Constants.BankAcountData.accountNumber);
                                        claimSubmissionPageThreeVM.ImgEllipse = "greenright.png";
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrWhiteSpace(Constants.BankAcountData.accountNumber))
                                    {
                                        claimSubmissionPageThreeVM.BankNumber = Constants.BankAcountData.accountNumber;
                                        claimSubmissionPageThreeVM.ImgEllipse = "greenright.png";
                                    }
                                }
                                claimSubmissionPageThreeVM.Bank = Constants.BankAcountData.bankName;
                                GrdSavingAccount.IsVisible = true;
                                GrdAddAccount.IsVisible = false;
                                GrdCpycompensation.IsVisible = false;
                            }
                            else
                            {
                                GrdSavingAccount.IsVisible = false;
                                GrdAddAccount.IsVisible = true;
                                GrdCpycompensation.IsVisible = false;
                            }
                        }
                    }
                    // A blank flag also counts as not "M", so in- and out-patient claims then show
                    // the compensation grid.
                    if (Constants.AddBankFlag != "M")
                    {
                        if (BtnIsPageType == "InPatient" || BtnIsPageType == "OutPatient")
                        {
                            GrdSavingAccount.IsVisible = false;
                            GrdAddAccount.IsVisible = false;
                            GrdCpycompensation.IsVisible = true;
                        }
                    }
                }
                // Any exception earlier in the try block skips this call silently, and the button
                // keeps its previous look.
                ContinueBtnEnable();
            }
            catch { }
        }

        private async void BtnAddAccount_Tapped(object sender, EventArgs e)
        {
            // Starts a new account with empty number, name and code, so ContinueBtnEnable reads
            // blanks instead of the previous account's values.
            Constants.BankAcountData = new BankaccoutPageModel();
            Constants.BankAcountData.accountNumber = "";
            Constants.BankAcountData.bankName = "";
            Constants.BankAcountData.bankCode = "";
            Constants.BankAcountDataPre = new BankaccoutPageModel();
            // Keeps a separate copy of the bank data as it was before SavingsAccountPage opens,
            // held in BankAcountDataPre.
            Constants.BankAcountDataPre = (BankaccoutPageModel)Constants.BankAcountData.Clone();
            // Clears the shared list of attached images so the new account starts with none.
            Constants.BankaccoutPageList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>();
            await Navigation.PushAsync(new SavingsAccountPage());
        }

		private async void imgEdit_Tapped(object sender, EventArgs e)
		{
            // Unlike the add path, the current bank data is kept and only snapshotted, so
            // SavingsAccountPage opens with the existing account for editing.
            this.txtBankNumber.IsEnabled = false;
            Constants.BankAcountDataPre = new BankaccoutPageModel();
            Constants.BankAcountDataPre = (BankaccoutPageModel)Constants.BankAcountData.Clone();
            await Navigation.PushAsync(new SavingsAccountPage());
        }

        private async void ImgCheck_Tapped(object sender, EventArgs e)
        {
            // Toggles the confirmation tick. Any value other than the gray image, including green,
            // becomes gray.
            if (claimSubmissionPageThreeVM.ImgEllipse == "Ellipse_gray.png")
            {
                claimSubmissionPageThreeVM.ImgEllipse = "greenright.png";
                await ContinueBtnEnable();
            }
            else
            {
                claimSubmissionPageThreeVM.ImgEllipse = "Ellipse_gray.png";
                await ContinueBtnEnable();
            }
        }

        /// <summary>
        /// Only sets colours and the arrow image; it awaits nothing, so it completes synchronously.
        /// The first branch is a narrower case of the second, so "checked with an account number"
        /// is enough. For example, flag "M", checked, number "123" and a blank bank name fails the
        /// first test but passes the second, giving the blue style.
        /// </summary>
        private async Task ContinueBtnEnable()
        {
            if (Constants.AddBankFlag == "M" && claimSubmissionPageThreeVM.ImgEllipse == "greenright.png" && !string.IsNullOrWhiteSpace(Constants.BankAcountData.accountNumber) && !string.IsNullOrWhiteSpace(Constants.BankAcountData.bankName))
            {
                claimSubmissionPageThreeVM.ContinueBtnColor = Color.FromHex("#150F96");
                claimSubmissionPageThreeVM.ContinueBtnColorText = Color.FromHex("#FFFFFF");
                claimSubmissionPageThreeVM.ContinueBtnArrow = "arrow.png";
            }
            else if (claimSubmissionPageThreeVM.ImgEllipse == "greenright.png" && !string.IsNullOrWhiteSpace(Constants.BankAcountData.accountNumber))
            {
                claimSubmissionPageThreeVM.ContinueBtnColor = Color.FromHex("#150F96");
                claimSubmissionPageThreeVM.ContinueBtnColorText = Color.FromHex("#FFFFFF");
                claimSubmissionPageThreeVM.ContinueBtnArrow = "arrow.png";
            }
            else if (Constants.AddBankFlag != "M")
            {
                claimSubmissionPageThreeVM.ContinueBtnColor = Color.FromHex("#150F96");
                claimSubmissionPageThreeVM.ContinueBtnColorText = Color.FromHex("#FFFFFF");
                claimSubmissionPageThreeVM.ContinueBtnArrow = "arrow.png";
                claimSubmissionPageThreeVM.ImgEllipse = "greenright.png";
            }
            else
            {
                claimSubmissionPageThreeVM.ContinueBtnColor = Color.FromHex("#D7D7D7");
                claimSubmissionPageThreeVM.ContinueBtnColorText = Color.FromHex("#AFAFAF");
                claimSubmissionPageThreeVM.ContinueBtnArrow = "lightGrayArrow.png";
            }
        }
    }
}
