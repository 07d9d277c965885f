/*
 * View model for a page where the customer changes their LINE ID. It binds LineID, a loading flag
 * and a success flag for the page, and offers back and record commands. PersonalUpdateApi sends
 * the new LineID to the server as a personal-update request of change type "5". The other profile
 * fields in that request are copied from Settings. On a successful response it raises FlagSuccess
 * and stores the returned batch number in Constants.
 */
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using Acr.UserDialogs;
using Autofac;
using Plugin.Connectivity;
using System;
using System.Collections.Generic ;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    public class ChangeLineAccountPageVM : BaseViewModel
    {
        #region variables
        /// <summary>
        /// The base constructor gets null. Navigation must be supplied here, because BackCommand
        /// pops from it.
        /// </summary>
        public ChangeLineAccountPageVM(INavigation _Nav): base(null)
        {
            this.Navigation = _Nav;
            this.BackCommand = new DelegateCommand(this.BackCommandAsync);
            this.RecordCommand = new DelegateCommand(this.RecordCommandAsync);
        }
        string _LineID;
        /// <summary>
        /// Each setter raises a property change only when the value differs, so setting the same
        /// value again does not refresh the bindings. PersonalUpdateApi sends this value as the
        /// request's lineID.
        /// </summary>
        public string LineID
        {
            get
            {
                return _LineID;
            }
            set
            {
                if (_LineID != value)
                {
                    _LineID = value;
                    OnPropertyChanged("LineID");
                }
            }
        }
        bool _Showloading;
        /// <summary>
        /// Set true when PersonalUpdateApi starts. Every path through that method, including
        /// failures and exceptions, sets it back to false.
        /// </summary>
        public bool Showloading
        {
            get
            {
                return _Showloading;
            }
            set
            {
                if (_Showloading != value)
                {
                    _Showloading = value;
                    OnPropertyChanged("Showloading");
                }
            }
        }
        /// <summary>
        /// Read-only: any language other than "Thai" gets the English animation. It raises no
        /// change notification, so a language switch appears only when the binding reads it again.
        /// </summary>
        public string ImgeShowloading
        {
            get {               
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    return "showloading_th.gif";
                }
                else
                {
                    return "showloading_en.gif";
                }
            }          
        }

        bool _FlagSuccess;
        /// <summary>
        /// Becomes true only when the server returns a response whose IsSuccess is true. A non-null
        /// response first resets it to false.
        /// </summary>
        public bool FlagSuccess
        {
            get
            {
                return _FlagSuccess;
            }
            set
            {
                if (_FlagSuccess != value)
                {
                    _FlagSuccess = value;
                    OnPropertyChanged("FlagSuccess");
                }
            }
        }

        /// <summary>
        /// Starts as grey (#AFAFAF); callers may assign another colour through the setter.
        /// </summary>
        Color _ContinueBtnColorText = Color.FromHex("#AFAFAF");
        public Color ContinueBtnColorText
        {
            get
            {
                return _ContinueBtnColorText;
            }
            set
            {
                if (_ContinueBtnColorText != value)
                {
                    _ContinueBtnColorText = value;
                    OnPropertyChanged("ContinueBtnColorText");
                }
            }
        }


        #endregion

        #region Command
        public DelegateCommand BackCommand { get; }
        public DelegateCommand RecordCommand { get; }

        /// <summary>
        /// Returns to the previous page. The async void signature lets the method be used as a
        /// DelegateCommand action.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await this.Navigation.PopAsync();
        }

        private async void RecordCommandAsync(object obj)
        {
            
        }
        #endregion

        #region Functions
        /// <summary>
        /// Shows loading, checks connectivity, then sends the request on a thread-pool task. Any
        /// exception, including a non-numeric GeneralVersion rejected by int.Parse inside the task,
        /// comes back through the await and is swallowed by the outer catch.
        /// </summary>
        public async Task PersonalUpdateApi()
        {
            try
            {
                Showloading = true;                
                // With no connection, no request is made and the user only sees an alert.
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        // If _businessCode is null, nothing is sent and the method just clears the
                        // loading flag after the task.
                        if (_businessCode != null)
                        {
                            // Both image lists are sent empty, because a LINE ID change carries no
                            // document pictures.
                            List<string> listPictureBilleProfile = new List<string>();
                            List<string> listPictureProfilePic = new List<string>();
                            // Fields that are not kept in Settings (gender, memberNo, middle
                            // names, passportNo) are sent as empty strings.
                            await _businessCode.PersonalUpdateRequestApi(new PersonalUpdateRequestModel()
                            {
                                lineID = LineID ,
                                version = int.Parse(Settings.GeneralVersion) ,
                                email = Settings.GeneralEmailAddress,
                                facebookID =Settings.GeneralFacebookId,                               
                                firstNameEN = Settings.GeneralEnglishName,
                                firstNameTH = Settings.GeneralFirstName,
                                gender = "",
                                lastNameEN = Settings.GeneralSureNameEnglish,
                                lastNameTH =  Settings.GeneralLastName,
                                memberNo = "",
                                middleNameEN = "",
                                middleNameTH = "",
                                mobileNo = Settings.GeneralPhoneNumber,                                                           
                                nationality = Settings.GeneralNationality ,
                                passportNo = "",
                                policyStatus = Convert.ToBoolean(Settings.GeneralPolicyStatus) ,
                                imgDocChangeName = listPictureBilleProfile,
                                imgDocCardPersonal = listPictureProfilePic,
                                changeType = "5",
                            }, async (resObj) =>
                            {
                                try
                                {
                                    PersonalUpdateResponseModel res = resObj as PersonalUpdateResponseModel;                              
                                    // The response callback may run off the UI thread, so the
                                    // bound properties are changed on the main thread. Because of
                                    // this, these updates may land after the loading flag is
                                    // cleared below.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        // A null response (wrong type or none) leaves FlagSuccess
                                        // unchanged.
                                        if (res != null)
                                        {
                                            FlagSuccess = false;
                                            Showloading = false;
                                            if (res.IsSuccess)
                                            {
                                                FlagSuccess = true;
                                                Showloading = false;
                                                // BatchNo is kept in the shared Constants only when
                                                // the server reports success; a non-null but
                                                // unsuccessful response clears FlagSuccess.
                                                Constants.BatchNumber = res.BatchNo;
                                            }
                                        }
                                    });
                                }
                                catch (Exception)
                                {
                                    // Covers failures while handling the response itself, by
                                    // hiding any dialog loader and the page's loading indicator.
                                    UserDialog.HideLoading();
                                    Showloading = false;
                                }
                            }, (objj) =>
                            {
                                // Error callback: it only stops the loading indicator, so
                                // FlagSuccess keeps its previous value.
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);
                    // Runs once the background task finishes, whatever the callbacks did. Because
                    // of ConfigureAwait(false), this may run on a thread-pool thread.
                    Showloading = false;
                }
                else
                {
                    Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }

            }
            catch (Exception)
            {
                // Exceptions are not reported to the user; only the loading indicator is cleared.
                Showloading = false;
            }
        }
        #endregion
    }
}
