/*
 * View model for the change-email screen. RecordCommand checks the entered address, stores it on
 * the shared Constants.NewUserRegitration object and navigates on: to the OTP warning page when a
 * phone number is saved in Settings, or to ChangePhonePage when none is. While it validates, it
 * switches the continue button between a grey pair of colours and a blue-and-white pair.
 * PersonalUpdateApi is a separate awaitable call that sends a profile update built entirely from
 * saved Settings values and uses Showloading to drive the loading image.
 */
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{

    public class ChangeEmailPageVM : BaseViewModel
    {
        #region Constant
        const string _mail = @"^([0-9a-zA-Z]([\+\-_\.][0-9a-zA-Z]+)*)+@(([0-9a-zA-Z][-\w]*[0-9a-zA-Z]*\.)+[a-zA-Z0-9]{2,17})$";
        #endregion

        #region vlaue
        private string _Email;
        private bool _Showloading;
        /// <summary>
        /// Passed to OTPSendWarningPage so that page knows the flow started from the email change.
        /// </summary>
        public string PageType = "ChangeEmail";

        #endregion

        #region Button Color & Button Text Color Value
        /// <summary>
        /// The grey pair shown before a valid address is accepted; RecordCommandAsync sets the same
        /// values again whenever validation fails.
        /// </summary>
        private Color _ContinueBtnColor = Color.FromHex("#D7D7D7");
        private Color _ContinueBtnColorText = Color.FromHex("#AFAFAF");
        #endregion
        #region Constructor
        /// <summary>
        /// The base constructor gets null, and the navigation stack the page passes in is used by
        /// both commands.
        /// </summary>
        public ChangeEmailPageVM(INavigation _Nav) : base(null)
        {
            this.Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            RecordCommand = new DelegateCommand(RecordCommandAsync);
        }
        #endregion

        #region Get Set Properties
        public string Email
        {
            get => _Email;
            set
            {
                if (_Email != value)
                {
                    _Email = value;
                    OnPropertyChanged(nameof(Email));
                }
            }
        }
        public bool Showloading
        {
            get => _Showloading;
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
        /// Worked out again on every read, and no change notification is raised for it.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                // Only the exact value "Thai" picks the Thai image; any other value, including
                // null, picks the English one.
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
        /// Button Color Properties
        /// </summary>
        public Color ContinueBtnColor
        {
            get => _ContinueBtnColor;
            set
            {
                if (_ContinueBtnColor != value)
                {
                    _ContinueBtnColor = value;
                    OnPropertyChanged(nameof(ContinueBtnColor));
                }
            }
        }
        /// <summary>
        /// Button TExt Color Properties
        /// </summary>
        public Color ContinueBtnColorText
        {
            get => _ContinueBtnColorText;
            set
            {
                if (_ContinueBtnColorText != value)
                {
                    _ContinueBtnColorText = value;
                    OnPropertyChanged(nameof(ContinueBtnColorText));
                }
            }
        }
        #endregion

        #region Command
        public DelegateCommand BackCommand { get; }
        public DelegateCommand RecordCommand { get; }

        #endregion

        #region Methods
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }
        /// <summary>
        /// Runs as async void, so an exception thrown here is never returned to the command's
        /// caller.
        /// </summary>
        private async void RecordCommandAsync(object obj)
        {
            // Null and "" both stop here, with the button reset to its grey colours.
            if (string.IsNullOrEmpty(Email))
            {
                Showloading = false;
                Acr.UserDialogs.UserDialogs.Instance.Alert("Please enter email.");
                ContinueBtnColor = Color.FromHex("#D7D7D7");
                ContinueBtnColorText = Color.FromHex("#AFAFAF");
                return;
            }

            // Case is ignored. If the match runs longer than 250 ms, Regex.IsMatch throws
            // RegexMatchTimeoutException rather than returning false.
            if (!Regex.IsMatch(Email, _mail, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250)))
            {
                Showloading = false;
                Acr.UserDialogs.UserDialogs.Instance.Alert("Email is not valid.");
                ContinueBtnColor = Color.FromHex("#D7D7D7");
                ContinueBtnColorText = Color.FromHex("#AFAFAF");
                return;
            }

            // Reached only after both checks pass, so the blue-and-white colours mean the address
            // was accepted.
            ContinueBtnColor = Color.FromHex("#150F96");
            ContinueBtnColorText = Color.FromHex("#FFFFFF");
            // The address goes into shared static state for later pages to read; nothing here
            // sends it to a server.
            Constants.NewUserRegitration.email = Email;

            // Any saved value other than an empty string counts as a phone number and leads to OTP
            // verification.
            if (Settings.GeneralPhoneNumber != string.Empty)
            {
                await Navigation.PushAsync(new OTPNumber.OTPSendWarningPage(PageType));
            }
            else
            {
                await Navigation.PushAsync(new ChangePhonePage());
            }
        }
        /// <summary>
        /// Showloading is turned on first, and every path that ends normally clears it again: a
        /// non-null success response, the error callback, no network, or a caught exception.
        /// </summary>
        public async Task PersonalUpdateApi()
        {
            try
            {
                Showloading = true;
                // When offline, no request is built; the user gets an alert instead.
                if (CrossConnectivity.Current.IsConnected)
                {
                    DateTime BirthDate = Convert.ToDateTime(Settings.GeneralBirthDate);

                    // The request is built and sent on a thread-pool thread. Because the Task.Run
                    // task is awaited, exceptions thrown inside it, such as parse failures from
                    // Settings strings, reach the outer catch.
                    await Task.Run(async () =>
                    {
                        // If the inherited _businessCode is null, the call does nothing and
                        // Showloading stays true.
                        if (_businessCode != null)
                        {
                            List<string> ImgItemChangeIm = new List<string>();
                            List<string> ImgItemCardPersonal = new List<string>();

                            // Every field comes from saved Settings, not from the Email property.
                            // Both image lists are sent empty, and modifiedDate reuses the created
                            // date. Convert.ToDateTime, int.Parse and Convert.ToBoolean throw if
                            // their Settings strings are not in a form they can parse.
                            await _businessCode.PersonalUpdateRequestApi(new PersonalUpdateRequestModel
                            {

                                email = Settings.GeneralEmailAddress,
                                version = int.Parse(Settings.GeneralVersion),
                                birthDate = Convert.ToDateTime(Settings.GeneralBirthDate),
                                createdDate = Convert.ToDateTime(Settings.GeneralCreatedDate),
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
                                mobileNo = Settings.GeneralPhoneNumber,
                                modifiedDate = Convert.ToDateTime(Settings.GeneralCreatedDate),
                                nationality = Settings.GeneralNationality,
                                passportNo = "",
                                policyStatus = Convert.ToBoolean(Settings.GeneralPolicyStatus),
                                imgDocChangeName = ImgItemChangeIm,
                                imgDocCardPersonal = ImgItemCardPersonal,
                                changeType = "2"
                            }, async (resObj) =>
                            {
                                try
                                {
                                    // A response of any other type becomes null, and Showloading
                                    // is then left unchanged.
                                    PersonalUpdateResponseModel res = resObj as PersonalUpdateResponseModel;
                                    // The property change is posted to the main thread because it
                                    // drives the bound UI.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        try
                                        {
                                            if (res != null)
                                            {
                                                Showloading = false;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    });
                                }
                                catch (Exception ex)
                                {
                                    UserDialog.HideLoading();
                                }
                            }, (objj) =>
                            {
                                // A string error object is shown as is; any other error object
                                // gets the generic message.
                                Acr.UserDialogs.UserDialogs.Instance.Alert(objj as string ?? "Something went wrong please try again.", "Alert", "Ok");
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    // Cleared before the alert is awaited, so the loading image is gone while the
                    // message shows.
                    Showloading = false;
                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception e)
            {
                // Also catches parse errors from the Settings values used to build the request.
                Showloading = false;
                Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }
        #endregion
    }
}
