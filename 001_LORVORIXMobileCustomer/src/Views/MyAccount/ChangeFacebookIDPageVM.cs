/*
 * A view model that updates the signed-in customer's Facebook ID through a profile-update request
 * and then opens a result page. The record command awaits PersonalUpdateApi, which raises
 * Showloading, checks connectivity and sends a request built from the new FacebookId plus profile
 * values held in Settings. The response callback sets FlagSuccess and the shared batch number on
 * the main thread, and RecordCommandAsync reads FlagSuccess afterwards to pick the success or
 * failure form of ChangeFacebookSuccessPage.
 */
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Acr.UserDialogs;
using Plugin.Connectivity;
using Xamarin.Auth;


namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    public class ChangeFacebookIDPageVM : BaseViewModel
    {
        string _facebookId;
        bool _Showloading;
        bool _FlagSuccess;
        /// <summary>
        /// Starts as a grey colour, and nothing in this class changes it.
        /// </summary>
        Color _ContinueBtnColorText = Color.FromHex("#AFAFAF");
        /// <summary>
        /// The base constructor gets null, and the injected INavigation is stored for the push and
        /// pop calls below.
        /// </summary>
        public ChangeFacebookIDPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            RecordCommand = new DelegateCommand(RecordCommandAsync);
        }

        /// <summary>
        /// Like the other bound properties, the setter raises a change notice only when the value
        /// actually differs, so setting the same value again does not refresh bindings.
        /// </summary>
        public string FacebookId
        {
            get { return _facebookId; }
            set
            {
                if (_facebookId != value)
                {
                    _facebookId = value;
                    OnPropertyChanged("FacebookId");

                }
            }
        }

        public bool Showloading
        {
            get { return _Showloading; }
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
        /// Picks the Thai loading animation only when the selected language is exactly "Thai"; any
        /// other value, including null, gets the English one.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {

                if (Settings.GeneralSelectedLanguage == "Thai")
                    return "showloading_th.gif";
                else
                    return "showloading_en.gif";

            }
        }
        public bool FlagSuccess
        {
            get { return _FlagSuccess; }
            set
            {
                if (_FlagSuccess != value)
                {
                    _FlagSuccess = value;
                    OnPropertyChanged("FlagSuccess");

                }
            }
        }

        public Color ContinueBtnColorText
        {
            get { return _ContinueBtnColorText; }
            set
            {
                if (_ContinueBtnColorText != value)
                {
                    _ContinueBtnColorText = value;
                    OnPropertyChanged("ContinueBtnColorText");

                }
            }
        }

        public DelegateCommand BackCommand { get; }
        public DelegateCommand RecordCommand { get; }
       
        async void BackCommandAsync(object obj)
        {

            await Navigation.PopAsync();

        }

        /// <summary>
        /// Navigation happens after PersonalUpdateApi returns, even when it returned early for no
        /// connection or swallowed an error; FlagSuccess then decides which result page is shown.
        /// </summary>
        async void RecordCommandAsync(object obj)
        {
            await PersonalUpdateApi();

           

            // As the page's own Save does, the result page shows whether the update succeeded.
            await Navigation.PushAsync(FlagSuccess ? new ChangeFacebookSuccessPage(FacebookId) : new ChangeFacebookSuccessPage(FacebookId, false));
            
        }

        public async Task PersonalUpdateApi()
        {

            //find all data to update

            try
            {

                Showloading = true;
               

                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () => {

                        List<string> chnames = new List<string>();
                        List<string> docname = new List<string>();
                        // If _businessCode is null, no request is sent and FlagSuccess keeps its
                        // current value.
                        if (_businessCode != null)
                        {
                            // Apart from facebookID, the fields are copied from Settings or left
                            // empty so the rest of the profile is resubmitted as is; changeType
                            // "6" and empty document lists go with it. int.Parse throws on a
                            // non-numeric GeneralVersion, and that exception reaches the outer
                            // catch.
                            await _businessCode.PersonalUpdateRequestApi(

                           new PersonalUpdateRequestModel()
                           {
                               facebookID = FacebookId,
                               version = int.Parse(Settings.GeneralVersion),
                               email = Settings.GeneralEmailAddress,
                               firstNameEN = Settings.GeneralEnglishName,
                               firstNameTH = Settings.GeneralFirstName,
                               gender = "",
                               lastNameEN = Settings.GeneralSureNameEnglish,
                               lastNameTH = Settings.GeneralLastName,
                               lineID = Settings.GeneralLineId,
                               memberNo = "",
                               middleNameEN = "",
                               middleNameTH = "",
                               mobileNo = Settings.GeneralPhoneNumber,
                               nationality = Settings.GeneralNationality,
                               passportNo = "",
                               policyStatus = Convert.ToBoolean(Settings.GeneralPolicyStatus),

                               imgDocChangeName = chnames,
                               imgDocCardPersonal = docname,
                               changeType = "6"
                           }, async (resObj) => {

                               // Only the work up to scheduling the main-thread action is guarded
                               // here; anything thrown inside that action is not caught by this
                               // block.
                               try
                               {
                                   var res = resObj as PersonalUpdateResponseModel;

                                   // Bound properties are set on the main thread because the
                                   // callback may run on a worker thread started by Task.Run.
                                   Device.BeginInvokeOnMainThread(async () => {
                                       if (res != null)
                                       {
                                           Showloading = false;

                                           if (res.IsSuccess)
                                           {
                                               FlagSuccess = true;
                                               Showloading = false;


                                               // The batch number is kept in the shared Constants
                                               // so that other code can read it after this page.
                                               Constants.BatchNumber = res.BatchNo;

                                           }
                                       }
                                   });
                               }
                               catch (Exception)
                               {
                                   UserDialog.HideLoading();

                               }

                           }, (objj) =>
                           {
                               // The failure callback only clears the loading flag and leaves
                               // FlagSuccess unchanged.
                               Showloading = false;
                           });

                        }
                    }).ConfigureAwait(false);
                    Showloading = false;

                }
                else
                {
                    //No Connection Found.

                    Showloading = false;
                    // The method returns after the alert, and the caller still goes on to push the
                    // result page.
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                    return;

                }
            }
            catch (Exception ex)
            {

                // Exceptions are swallowed after hiding the loading indicator, so the caller
                // cannot tell an error apart from an unsuccessful response.
                Showloading = false;

            }
        }
    }
}
