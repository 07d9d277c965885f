/*
 * Collects the bank account details for a claim: the bank chosen from a picker, the account number
 * typed in, and exactly one attached file. Each edit is written both to the page's view model and
 * to the shared BankAcountDataPre object, so the values survive leaving and returning to the page.
 * OnAppearing reloads the bank list, restores the picker selection from the stored bank code, and
 * rebinds the attachment list. After each change, ContinueBtnRecord restyles the Continue button
 * from the view model's current values.
 */
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using static LORVORIX.MobileCustomer.Helpers.Constants;
using Image = Xamarin.Forms.Image;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SavingsAccountPage : ContentPage
    {
        protected SavingsAccountPageVM savingsAccountPageVM;

        private const string _englishText = @"^[a-zA-Zก-๙.\s-']+$";

        public SavingsAccountPage()
        {
            InitializeComponent();
            // The view model gets this page's Navigation so it can push or pop pages itself.
            savingsAccountPageVM = new SavingsAccountPageVM(Navigation);
            BindingContext = savingsAccountPageVM;
            // A picker index of -1 means no bank is selected until OnAppearing finds the stored
            // bank code.
            savingsAccountPageVM.BankIndex = -1;
            On<iOS>().SetUseSafeArea(true);
            ContinueBtnRecord();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await savingsAccountPageVM.GetBankData();
            // Clearing ItemsSource before setting it again makes the picker reload the list.
            bankPicker.ItemsSource = null;
            bankPicker.ItemsSource = savingsAccountPageVM.BankDataList;
            if (savingsAccountPageVM.BankDataList != null && savingsAccountPageVM.BankDataList.Any())
            {
                var check = savingsAccountPageVM.BankDataList.Where(x => x.Code == BankAcountDataPre.bankCode).Any();
                if (check == false)
                {
                    savingsAccountPageVM.BankIndex = -1;
                }
                else
                {
                    var bankIndexdata = savingsAccountPageVM.BankDataList.Where(x => x.Code == BankAcountDataPre.bankCode).FirstOrDefault();
                    var indexdata = savingsAccountPageVM.BankDataList.IndexOf(bankIndexdata);
                    savingsAccountPageVM.BankIndex = indexdata;
                }
                bankPicker.SelectedIndex = savingsAccountPageVM.BankIndex;
            }



            // Any exception while binding the attachments or restoring the saved values is
            // ignored, and the button state is still recomputed below.
            try
            {
                lvBankaccoutPage.ItemsSource = null;
                lvBankaccoutPage.ItemsSource = Constants.BankaccoutPageList;
                // The list view and the view model are both given Constants.BankaccoutPageList, so
                // the attachment count used by ContinueBtnRecord comes from that same list.
                savingsAccountPageVM.BankaccoutPageList = Constants.BankaccoutPageList;
                if (BankAcountDataPre != null)
                {
                    savingsAccountPageVM.Accountno = BankAcountDataPre.accountNumber;
                    savingsAccountPageVM.BankName = BankAcountDataPre.bankName;

                }
            }
            catch (Exception)
            {
            }

            ContinueBtnRecord();
        }


        /// <summary>
        /// Both branches store the text in the view model and in BankAcountDataPre. They differ
        /// only in whether the button is restyled before or after the store.
        /// </summary>
        async void TxtAccountno_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (txtAccountno.Text.Length > 0)
            {
                await this.ContinueBtnRecord();
                savingsAccountPageVM.Accountno = txtAccountno.Text;
                BankAcountDataPre.accountNumber = savingsAccountPageVM.Accountno;
            }
            else
            {
                savingsAccountPageVM.Accountno = txtAccountno.Text;
                BankAcountDataPre.accountNumber = savingsAccountPageVM.Accountno;
                await this.ContinueBtnRecord();
            }
        }


        /// <summary>
        /// Only one attachment is allowed. The attachment page is opened only while the shared list
        /// is empty, tagged with "BankAccountPage" so that page knows which list it serves.
        /// </summary>
        async void cameraButton_Tapped(object sender, EventArgs e)
        {
            if (Constants.BankaccoutPageList.Count == 0)
            {
                Constants.AttatchmentTyape = "BankAccountPage";
                await Navigation.PushAsync(new OnlineClaimAttachmentPage());
            }
            else
            {
                Acr.UserDialogs.UserDialogs.Instance.Alert("You can attach 1 file only.", "Alert", "Ok");
            }
        }


        void BankaccoutPageDelete_Tapped(object sender, EventArgs e)
        {
            // The tapped delete icon is an Image inside a list row, so its BindingContext is that
            // row's attachment.
            var responseData = (sender as Image).BindingContext as OnlineClaimImageList;
            if (responseData != null)
            {
                var index = savingsAccountPageVM.BankaccoutPageList.IndexOf(responseData);
                savingsAccountPageVM.BankaccoutPageList.RemoveAt(index);
                lvBankaccoutPage.ItemsSource = null;
                lvBankaccoutPage.ItemsSource = savingsAccountPageVM.BankaccoutPageList;
                // This grey colour is replaced by ContinueBtnRecord on the next line, which
                // applies the full rule.
                savingsAccountPageVM.ContinueBtnColor = Color.FromHex("#C9D0D3");
            }
            ContinueBtnRecord();
        }


        private async Task ContinueBtnRecord()
        {
            // The Continue button looks enabled only when the account number and bank name are
            // both non-empty and at least one attachment exists. Otherwise it gets the grey
            // colours and the light grey arrow image.
            if (!string.IsNullOrEmpty(savingsAccountPageVM.Accountno)
             && !string.IsNullOrEmpty(savingsAccountPageVM.BankName)
             && savingsAccountPageVM.BankaccoutPageList.Count != 0)
            {
                savingsAccountPageVM.ContinueBtnColor = Color.FromHex("#150F96");
                savingsAccountPageVM.ContinueBtnColorText = Color.FromHex("#FFFFFF");
                savingsAccountPageVM.ContinueBtnArrow = "arrow.png";
            }
            else
            {
                savingsAccountPageVM.ContinueBtnColor = Color.FromHex("#D7D7D7");
                savingsAccountPageVM.ContinueBtnColorText = Color.FromHex("#AFAFAF");
                savingsAccountPageVM.ContinueBtnArrow = "lightGrayArrow.png";
            }

        }

        void bankPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is selected, and then the stored bank stays
            // unchanged.
            var responseData = (sender as CustomControl.CustomPickerRegular).SelectedItem as BankNameModel;
            if (responseData != null)
            {
                // The display name and code are saved to the shared object, so OnAppearing can
                // reselect this bank by code.
                BankAcountDataPre.bankName = responseData.NameShow;
                BankAcountDataPre.bankCode = responseData.Code;
                var indexdata = savingsAccountPageVM.BankDataList.IndexOf(responseData);
                savingsAccountPageVM.BankIndex = indexdata;


            }
            ContinueBtnRecord();
        }
    }
}
