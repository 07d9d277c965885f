/*
 * Holds the bindable state for a bank account entry screen: the bank list and selected index,
 * account number, bank name, a loading flag, and the look of the continue button. GetBankData
 * checks connectivity, runs the bank-name business call on a background task, and posts the sorted
 * result back to the main thread, clearing Showloading on every path it reaches. ContinueCommand
 * treats ContinueBtnColor as its enable flag: it acts only when the color equals one exact value.
 * When it acts, it copies the pending bank data into the shared Constants, then reshapes the
 * navigation stack around ClaimSubmissionPageThree.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Models;
using Xamarin.Forms;
using Plugin.Connectivity;
using System.Collections.ObjectModel;

using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Essentials;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    public class SavingsAccountPageVM : BaseViewModel
    {
        #region DataBind
        ObservableCollection<OnlineClaimImageList> _BankaccoutPageList;
        /// <summary>
        /// Created as an empty collection in the constructor, so bindings start with a non-null
        /// list.
        /// </summary>
        public ObservableCollection<OnlineClaimImageList> BankaccoutPageList
        {
            get { return _BankaccoutPageList; }
            set
            {

                // Only a real change raises PropertyChanged, so assigning the same instance again
                // causes no UI refresh; the other properties follow the same pattern.
                if (_BankaccoutPageList != value)
                {
                    _BankaccoutPageList = value;
                    OnPropertyChanged(nameof(BankaccoutPageList));
                }
            }
        }
        string _Accountno = "";
        public string Accountno
        {
            get { return _Accountno; }
            set
            {
                if (_Accountno != value)
                {
                    _Accountno = value;
                    OnPropertyChanged(nameof(Accountno));
                }
            }
        }
        string _BankName = "";
        public string BankName
        {
            get { return _BankName; }
            set
            {
                if (_BankName != value)
                {
                    _BankName = value;
                    OnPropertyChanged(nameof(BankName));
                }
            }
        }

        /// <summary>
        /// Passed unchanged to ClaimSubmissionPageThree with this view model when Continue goes
        /// ahead.
        /// </summary>
        string _IsPageType = "SavingsAccountPage";
        public string IsPageType
        {
            get { return _IsPageType; }
            set
            {
                if (_IsPageType != value)
                {
                    _IsPageType = value;
                    OnPropertyChanged(nameof(IsPageType));
                }
            }
        }

        bool _ContinueBtnState;
        public bool ContinueBtnState
        {
            get { return _ContinueBtnState; }
            set
            {
                if (_ContinueBtnState != value)
                {
                    _ContinueBtnState = value;
                    OnPropertyChanged(nameof(ContinueBtnState));
                }
            }
        }

        /// <summary>
        /// Starts at a grey value that differs from the color ContinueCommandCommandAsync checks,
        /// so Continue does nothing until this property is set to exactly "#150F96".
        /// </summary>
        Color _ContinueBtnColor = Color.FromHex("#D7D7D7");
        public Color ContinueBtnColor
        {
            get { return _ContinueBtnColor; }
            set
            {
                if (_ContinueBtnColor != value)
                {
                    _ContinueBtnColor = value;
                    OnPropertyChanged(nameof(ContinueBtnColor));
                }
            }

        }
        Color _ContinueBtnColorText = Color.FromHex("#AFAFAF");
        public Color ContinueBtnColorText
        {
            get { return _ContinueBtnColorText; }
            set
            {
                if (_ContinueBtnColorText != value)
                {
                    _ContinueBtnColorText = value;
                    OnPropertyChanged(nameof(ContinueBtnColorText));
                }
            }

        }

        string _ContinueBtnArrow = "lightGrayArrow.png";
        public string ContinueBtnArrow
        {
            get { return _ContinueBtnArrow; }
            set
            {
                if (_ContinueBtnArrow != value)
                {
                    _ContinueBtnArrow = value;
                    OnPropertyChanged(nameof(ContinueBtnArrow));
                }
            }

        }


        bool _Showloading;
        public bool Showloading
        {
            get { return _Showloading; }
            set
            {
                if (_Showloading != value)
                {
                    _Showloading = value;
                    OnPropertyChanged(nameof(Showloading));
                }
            }
        }

        /// <summary>
        /// Any language setting other than "Thai", including an unset one, picks the English
        /// animation.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    return "showloading_th.gif";
                }
                return "showloading_en.gif";
            }
        }


        ObservableCollection<BankNameModel> _BankDataList;
        public ObservableCollection<BankNameModel> BankDataList
        {
            get { return _BankDataList; }
            set
            {
                if (_BankDataList != value)
                {
                    _BankDataList = value;
                    OnPropertyChanged(nameof(BankDataList));
                }
            }
        }
        int _BankIndex;
        public int BankIndex
        {
            get { return _BankIndex; }
            set
            {
                if (_BankIndex != value)
                {
                    _BankIndex = value;
                    OnPropertyChanged(nameof(BankIndex));
                }
            }
        }
       
        #endregion

        #region DelegateCommand
        public DelegateCommand BackCommand { get; }
        public DelegateCommand ContinueCommand { get; }
        #endregion

        #region PageLoad
        /// <summary>
        /// Commands and the back action call Navigation, so the INavigation passed here must belong
        /// to the page that shows this view model.
        /// </summary>
        public SavingsAccountPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            ContinueCommand = new DelegateCommand(ContinueCommandCommandAsync);
            BankaccoutPageList = new ObservableCollection<OnlineClaimImageList>();
        }

        #endregion

        #region DelegateCommand Methods
        /// <summary>
        /// Pops one page, whatever the continue button's state.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        private async void ContinueCommandCommandAsync(object obj)
        {
            // The comparison is exact; a color that differs in any component leaves the command
            // with no effect and no message.
            if (ContinueBtnColor == Color.FromHex("#150F96"))
            {
                // Makes the pending bank data current and flags it as a new bank, so later screens
                // reading Constants see it.
                Constants.BankAcountData = Constants.BankAcountDataPre;
                Constants.AddNewBank = true;
                // Needs at least two pages on the stack. Example: [A, B, Savings] becomes [A,
                // Savings] here, then [A, Savings, Three] after the push, then [A, Three] after
                // the second removal, which takes out this page itself.
                Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                await Navigation.PushAsync(new ClaimSubmissionPageThree(IsPageType, this));
                Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
            }
        }

        #endregion

        #region Businesscall

        public async Task GetBankData()
        {
            try
            {
                // Set before the connectivity check so the loading image shows at once; every
                // branch below that runs to completion sets it back to false.
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    // The API call runs on a worker thread, and nothing after the await touches
                    // the UI, so ConfigureAwait(false) loses nothing.
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.GetBankNameApi(async resObj =>
                                {
                                    try
                                    {
                                        // A response of any other type becomes null here and is
                                        // handled like an empty list.
                                        var result = resObj as ObservableCollection<BankNameModel>;

                                        // BankDataList is bound to the UI, so the update is posted
                                        // to the main thread. Exceptions thrown inside this lambda
                                        // happen later and are not caught by the surrounding try.
                                        Device.BeginInvokeOnMainThread(async () =>
                                        {
                                            // A null or empty result keeps the previous
                                            // BankDataList rather than clearing it.
                                            if (result != null && result.Count > 0)
                                            {
                                                // Sorted by Squence ascending; for example, entries
                                                // with 3, 1 and 2 appear as 1, 2, 3.
                                                BankDataList = new ObservableCollection<BankNameModel>(result.OrderBy(x => x.Squence));
                                            }
                                            Showloading = false;
                                        });
                                    }
                                    catch (Exception)
                                    {
                                        Showloading = false;
                                    }
                                },
                                objj =>
                                {
                                    // The failure callback only hides the loading image and shows
                                    // no message to the user.
                                    Showloading = false;
                                });
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    // Loading is cleared before the alert is awaited, so the image does not stay
                    // visible behind the dialog.
                    Showloading = false;
                    await UserDialogs.Instance.AlertAsync(
                        "No Network Connection found, Please try again!",
                        "Alert", "Okay");
                }
            }
            catch (Exception)
            {
                // Catches failures raised before or while starting the background task, resets
                // loading, and shows a generic alert without awaiting it.
                Showloading = false;
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        #endregion
    }
}
