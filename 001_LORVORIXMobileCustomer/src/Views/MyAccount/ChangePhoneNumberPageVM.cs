/*
 * Backs a page for changing the account's phone number. It exposes bindable properties for the
 * phone entry, a loading indicator with a language-specific image, and a continue-button text
 * color, each raising change notifications so the view updates. Commands are built once in the
 * constructor, and back pops the page off the navigation stack passed in. PersonalUpdateApi checks
 * connectivity, then builds an update request almost entirely from values held in Settings and
 * hands it to _businessCode together with a success callback and an error callback. Showloading is
 * set true at the start and later cleared by the success or error callback, the offline branch or
 * the catch.
 */
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using Newtonsoft.Json;
using Plugin.Connectivity;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using LORVORIX.MobileCustomer.Models;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    public class ChangePhoneNumberPageVM : BaseViewModel
    {
        /// <summary>
        /// The navigation object is kept for BackCommand; the commands are created here and exposed
        /// through get-only properties, so bindings always see the same instances.
        /// </summary>
        public ChangePhoneNumberPageVM(INavigation _Nav) : base()
        {
            this.Navigation = _Nav;

            BackCommand = new DelegateCommand(BackCommandAsync);
            RecordCommand = new DelegateCommand(RecordCommandAsync);
        }

        string _TelephoneNumber;
        public string TelephoneNumber
        {
            get
            {
                return _TelephoneNumber;
            }
            set
            {
                // The equality check skips a redundant change notification when the same text is
                // assigned again.
                if (_TelephoneNumber != value)
                {
                    _TelephoneNumber = value;
                    OnPropertyChanged("TelephoneNumber");
                }
            }
        }

        bool _Showloading;
        public bool Showloading
        {
            get { return _Showloading; }
            set { if (_Showloading != value) { _Showloading = value; OnPropertyChanged("Showloading"); } }
        }

        public string ImgeShowloading
        {
            get
            {
                // Only the exact value "Thai" selects the Thai animation; any other language
                // setting, including null, falls back to the English one.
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

        /// <summary>
        /// Starts as a grey text color until something assigns another value.
        /// </summary>
        Color _ContinueBtnColorText = Color.FromHex("#AFAFAF");
        public Color ContinueBtnColorText
        {
            get { return _ContinueBtnColorText; }
            set { if (_ContinueBtnColorText != value) { _ContinueBtnColorText = value; OnPropertyChanged(); } }
        }

        #region ----  Commands  ----
        public DelegateCommand BackCommand { get; }
        public DelegateCommand RecordCommand { get; }

        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        private async void RecordCommandAsync(Object obj)
        {
        }
        #endregion

        #region  ----   API Services  ----
        public async Task PersonalUpdateApi()
        {
            try
            {
                Showloading = true;
                // The connection is checked before any request is built; the else branch clears
                // the indicator first and then shows the alert.
                if (CrossConnectivity.Current.IsConnected)
                {

                    var dateThai = Convert.ToDateTime(Settings.GeneralBirthDate);
                    // The work runs on a thread-pool task and is awaited, so an exception thrown
                    // while building the request, such as int.Parse failing on a non-numeric
                    // GeneralVersion or Convert.ToDateTime rejecting a date string, surfaces in
                    // the outer catch. If _businessCode is null, nothing is sent.
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            
                            // Both document image lists are sent empty, so this update carries no
                            // attachments.
                            List<string> imgurl = new List<string>();
                            List<string> imgurl1 = new List<string>();
                            await _businessCode.PersonalUpdateRequestApi(new PersonalUpdateRequestModel
                            {
                                mobileNo = Settings.GeneralPhoneNumber,
                                version = int.Parse(Settings.GeneralVersion),
                                birthDate = Convert.ToDateTime(Settings.GeneralBirthDate),
                                createdDate = Convert.ToDateTime(Settings.GeneralCreatedDate),
                                email = Settings.GeneralEmailAddress,
                                facebookID = Settings.GeneralFacebookId,
                                firstNameEN = Settings.GeneralEnglishName,
                                firstNameTH = Settings.GeneralFirstName,
                                gender = "",
                                lastNameEN = Settings.GeneralSureNameEnglish,
                                lastNameTH = Settings.GeneralLastName,
                                lineID = Settings.GeneralLineId,
                                memberNo = "",
                                middleNameEN = "",
                                middleNameTH = "",
                                modifiedDate = Convert.ToDateTime(Settings.GeneralCreatedDate),
                                nationality = Settings.GeneralNationality,
                                passportNo = "",
                                policyStatus = Convert.ToBoolean(Settings.GeneralPolicyStatus),
                                imgDocChangeName = imgurl,
                                imgDocCardPersonal = imgurl1,
                                changeType = "3",
                            },
                            async (object resObj) =>
                            {
                                try
                                {
                                    var res = resObj as PersonalUpdateResponseModel;
                                    // The response callback may run off the UI thread, so the
                                    // bound flag is changed through the main thread; it is cleared
                                    // only when the result is a PersonalUpdateResponseModel.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (res != null)
                                        {
                                            Showloading = false;
                                        }
                                    });
                                }
                                catch (Exception)
                                {
                                    UserDialog.HideLoading();
                                }
                            },
                            (object objj) =>
                            {
                                // A string error object is shown as is; any other error object
                                // gets the generic message.
                                UserDialogs.Instance.Alert(objj as string ?? "Something went wrong please try again.", "Alert", "Ok");
                                // Clears the indicator after the alert is raised, so the page
                                // stops showing the loading animation.
                                Showloading = false;
                            });

                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception)
            {
                // Covers failures inside the awaited task as well as in the connectivity check and
                // the settings reads.
                Showloading = false;
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        #endregion
    }
}
