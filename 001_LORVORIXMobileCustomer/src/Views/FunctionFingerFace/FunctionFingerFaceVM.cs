/*
 * Drives the screen that ends sign-up with a biometric choice. The user can defer biometric login
 * or continue, and both paths submit the pending registration and then navigate. Both commands
 * call GetRegister, which copies the shared Constants.NewUserRegitration record into a
 * RegisterRequestModel on a background task and hands it to _businessCode.RegisterApi with a
 * success callback and an error callback. The success callback does its work on the main thread:
 * it stores contact details and the access token in Settings and sets FlagSuccess when a token
 * comes back. After GetRegister returns, each command reads FlagSuccess to choose between
 * WearablePage and RegisterSuccessPage(false).
 */
using System;
using System.Collections.Generic;
using Acr.UserDialogs;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Xamarin.Forms;
using LORVORIX.MobileCustomer.Views.RegisterSuccess;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.Wearable;
using LORVORIX.MobileCustomer.Views.Login;
using LORVORIX.MobileCustomer.Popup;
using Rg.Plugins.Popup.Services;

namespace LORVORIX.MobileCustomer.Views.FunctionFingerFace
{
    /// <summary>
    /// Each bindable property raises change notification only when its value actually differs. The
    /// commands learn the outcome of the one registration call through FlagSuccess.
    /// </summary>
    public class FunctionFingerFaceVM : BaseViewModel
    {
        private FingerPrintLoginPopupPage _FingerPrintPopupPage;
        private VerificationPopUpPage VerificationPopUp;
        private string _FingerPrintStatus;
        /// <summary>
        /// The commands are created once in the constructor and exposed read-only for binding.
        /// </summary>
        public DelegateCommand BackCommand { get; }
        public DelegateCommand ActivateLaterCommand { get; }
        public DelegateCommand ContinueCommand { get; }
       
        /// <summary>
        /// Holds the message from the last failed biometric check. It is written only in the three
        /// unsupported branches of ExecuteContinueCommand.
        /// </summary>
        public string FingerPrintStatus
        {
            get { return _FingerPrintStatus; }
            set
            {
                if (_FingerPrintStatus != value)
                {
                    _FingerPrintStatus = value;
                    OnPropertyChanged(nameof(FingerPrintStatus));
                }
            }
        }

        private bool _IsFingerPrintSetProper;
        /// <summary>
        /// Set to false on each failed availability check, and nothing in this class sets it to
        /// true.
        /// </summary>
        public bool IsFingerPrintSetProper
        {
            get { return _IsFingerPrintSetProper; }
            set
            {
                if (_IsFingerPrintSetProper != value)
                {
                    _IsFingerPrintSetProper = value;
                    OnPropertyChanged(nameof(IsFingerPrintSetProper));
                }
            }
        }

        private List<string> _imgDocCardPersonal;
        public List<string> imgDocCardPersonal
        {
            get { return _imgDocCardPersonal; }
            set
            {
                // Lists compare by reference, so the fresh empty list that GetRegister assigns
                // raises a notification every time, even though the contents are the same.
                if (_imgDocCardPersonal != value)
                {
                    _imgDocCardPersonal = value;
                    OnPropertyChanged(nameof(imgDocCardPersonal));
                }
            }
        }

        private List<string> _imgDocChangeName;
        public List<string> imgDocChangeName
        {
            get { return _imgDocChangeName; }
            set
            {
                if (_imgDocChangeName != value)
                {
                    _imgDocChangeName = value;
                    OnPropertyChanged(nameof(imgDocChangeName));
                }
            }
        }

        private bool _Showloading;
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
        /// Read-only and recomputed on each get. It raises no notification, so a language change
        /// shows only when the binding reads the property again.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                // For example, a GeneralSelectedLanguage of "Thai" gives showloading_th.gif, and
                // any other value, including null, gives showloading_en.gif.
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

        private bool _FlagSuccess;
        /// <summary>
        /// Set to true only when registration returns a non-blank token. Nothing here resets it, so
        /// on the same instance an earlier true survives a later attempt.
        /// </summary>
        public bool FlagSuccess
        {
            get { return _FlagSuccess; }
            set
            {
                if (_FlagSuccess != value)
                {
                    _FlagSuccess = value;
                    OnPropertyChanged(nameof(FlagSuccess));
                }
            }
        }
        /// <summary>
        /// Keeps the caller's INavigation for page pushes and pops, and wires each command to its
        /// handler.
        /// </summary>
        public FunctionFingerFaceVM(INavigation _Nav) : base()
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            ActivateLaterCommand = new DelegateCommand(ExecuteActivateLaterCommand);
            ContinueCommand = new DelegateCommand(ExecuteContinueCommand);
        }

        /// <summary>
        /// Returns to the previous page without registering.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Defers biometric setup: it records the choice in Settings.ActivateLater, submits the
        /// registration, and then routes on FlagSuccess.
        /// </summary>
        private async void ExecuteActivateLaterCommand(object obj)
        {
            Settings.ActivateLater = "ture";
            await GetRegister();

            // This await resumes on the command's own captured context even though GetRegister
            // uses ConfigureAwait(false) internally, so the page push happens where the command
            // started.
            if (FlagSuccess)
            {
                await Navigation.PushAsync(new WearablePage());
            }
            else
            {
                await Navigation.PushAsync(new RegisterSuccessPage(false));
            }
        }

        /// <summary>
        /// Checks the device's biometric availability first, and enables the setting and registers
        /// only when none of the three unsupported cases applies.
        /// </summary>
        private async void ExecuteContinueCommand(object obj)
        {
            // Any exception from the check, the registration or the navigation is caught and
            // dropped, which leaves the user on this page with no message.
            try
            {
                var availability = await CrossFingerprint.Current.GetAvailabilityAsync(true);
                // NoSensor and NoApi show the same unsupported message. Each failure branch
                // alerts, clears IsFingerPrintSetProper and returns without registering.
                if (availability == FingerprintAvailability.NoSensor)
                {
                    FingerPrintStatus = "Your device does not support Finger print feature.";
                    UserDialogs.Instance.Alert("Your device does not support Finger print feature.");
                    IsFingerPrintSetProper = false;
                    return;
                }
                else if (availability == FingerprintAvailability.NoApi)
                {
                    FingerPrintStatus = "Your device does not support Finger print feature.";
                    UserDialogs.Instance.Alert("Your device does not support Finger print feature.");
                    IsFingerPrintSetProper = false;
                    return;
                }
                else if (availability == FingerprintAvailability.NoFingerprint)
                {
                    // The device can scan but has no enrolled fingerprint, so the user is sent to
                    // the phone settings instead.
                    FingerPrintStatus = "No finger print registered. Please go to the settings of your phone to set a finger print.";
                    UserDialogs.Instance.Alert("No finger print registered. Please go to the settings of your phone to set a finger print.");
                    IsFingerPrintSetProper = false;
                    return;
                }
                else
                {
                    // Every other availability value reaches this branch. The setting is stored
                    // before GetRegister, so it stays "Yes" whether or not registration succeeds.
                    Settings.GeneralFaceFingerScanEnabled = "Yes";
                    await GetRegister();
                    // Both outcomes clear Constants.RegisFlag; only the target page depends on
                    // FlagSuccess.
                    if (FlagSuccess)
                    {
                        Constants.RegisFlag = false;
                        await Navigation.PushAsync(new WearablePage());
                    }
                    else
                    {
                        Constants.RegisFlag = false;
                        await Navigation.PushAsync(new RegisterSuccessPage(false));
                    }
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Sends the pending registration held in Constants.NewUserRegitration. It reports the
        /// outcome only through side effects on FlagSuccess, Settings and Showloading, and the
        /// callers read FlagSuccess after awaiting it.
        /// </summary>
        public async Task GetRegister()
        {
            try
            {
                Showloading = true;

                // Without a connection no request is built: the user gets an alert and FlagSuccess
                // keeps its previous value.
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    // The request is built and sent on a thread-pool task. Because of
                    // ConfigureAwait(false), the rest of GetRegister may continue off the UI
                    // thread.
                    await Task.Run(async () =>
                    {

                        // The image lists are sent empty from this flow.
                        imgDocCardPersonal = new List<string>();
                        imgDocChangeName = new List<string>();
                        // memberNo is cleared on the shared record, so the null-to-empty mapping
                        // below sends an empty memberNo.
                        Constants.NewUserRegitration.memberNo = null;

                        // A missing nationality is filled from Constants.Nationality and written
                        // back to the shared record, not just to the request.
                        if (Constants.NewUserRegitration.nationality == null)
                        {
                            Constants.NewUserRegitration.nationality = Constants.Nationality;
                        }

                        DateTime birthDate = Constants.NewUserRegitration.birthDate;
                        // Each optional string is mapped from null to string.Empty; for example, a
                        // null middleNameTH is sent as an empty string. birthDate and policyStatus
                        // are value types and are copied as they are.
                        string email = Constants.NewUserRegitration.email == null ? string.Empty : Constants.NewUserRegitration.email;
                        string firstNameEN = Constants.NewUserRegitration.firstNameEN == null ? string.Empty : Constants.NewUserRegitration.firstNameEN;
                        string firstNameTH = Constants.NewUserRegitration.firstNameTH == null ? string.Empty : Constants.NewUserRegitration.firstNameTH;
                        string gender = Constants.NewUserRegitration.gender == null ? string.Empty : Constants.NewUserRegitration.gender;
                        string idCardNo = Constants.NewUserRegitration.idCardNo == null ? string.Empty : Constants.NewUserRegitration.idCardNo;
                        string lastNameEN = Constants.NewUserRegitration.lastNameEN == null ? string.Empty : Constants.NewUserRegitration.lastNameEN;
                        string lastNameTH = Constants.NewUserRegitration.lastNameTH == null ? string.Empty : Constants.NewUserRegitration.lastNameTH;
                        string memberNo = Constants.NewUserRegitration.memberNo == null ? string.Empty : Constants.NewUserRegitration.memberNo;
                        string middleNameEN = Constants.NewUserRegitration.middleNameEN == null ? string.Empty : Constants.NewUserRegitration.middleNameEN;
                        string middleNameTH = Constants.NewUserRegitration.middleNameTH == null ? string.Empty : Constants.NewUserRegitration.middleNameTH;
                        string mobileNo = Constants.NewUserRegitration.mobileNo == null ? string.Empty : Constants.NewUserRegitration.mobileNo;
                        string nationality = Constants.NewUserRegitration.nationality == null ? string.Empty : Constants.NewUserRegitration.nationality;
                        string passportNo = Constants.NewUserRegitration.passportNo == null ? string.Empty : Constants.NewUserRegitration.passportNo;
                        Boolean policyStatus = Constants.NewUserRegitration.policyStatus;

                        // A null _businessCode skips the request entirely.
                        if (_businessCode != null)
                        {
                            // RegisterApi takes the request plus a success callback and an error
                            // callback, and the error callback only hides the loader. createdDate
                            // and modifiedDate both take the device's local time at send.
                            await _businessCode.RegisterApi(new RegisterRequestModel
                            {
                                birthDate = birthDate,
                                email = email,
                                firstNameEN = firstNameEN,
                                firstNameTH = firstNameTH,
                                gender = gender,
                                idCardNo = idCardNo,
                                lastNameEN = lastNameEN,
                                lastNameTH = lastNameTH,
                                memberNo = memberNo,
                                middleNameEN = middleNameEN,
                                middleNameTH = middleNameTH,
                                mobileNo = mobileNo,
                                nationality = nationality,
                                passportNo = passportNo,
                                createdDate = DateTime.Now,
                                modifiedDate = DateTime.Now,
                                policyStatus = policyStatus,
                                facebookID = "",
                                imgDocCardPersonal = imgDocCardPersonal,
                                imgDocChangeName = imgDocChangeName,
                                lineID = "",
                                version = 0
                            }, async (resObj) =>
                            {
                                try
                                {
                                    // The response is cast with as, so a response of another type
                                    // is handled like a null response.
                                    var res = resObj as RegisterResponseModel;
                                    // UI-bound state and Settings are updated on the main thread.
                                    // The surrounding try only covers scheduling this work, not
                                    // exceptions thrown inside it.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (res != null)
                                        {
                                            Showloading = false;

                                            // Only a non-blank token counts as success. For
                                            // example, a Token of only whitespace hides the loader
                                            // but leaves FlagSuccess and the stored settings
                                            // unchanged.
                                            if (!string.IsNullOrWhiteSpace(res.Token))
                                            {
                                                // Nationality and policy come from Constants rather
                                                // than from the response, and email and phone come
                                                // from the shared registration record.
                                                Settings.GeneralThaiPeople = Constants.Nationality;
                                                Settings.GeneralUserPolicy = Constants.Policy;
                                                Settings.GeneralEmailAddress = Constants.NewUserRegitration.email;
                                                Settings.GeneralPhoneNumber = Constants.NewUserRegitration.mobileNo;
                                                FlagSuccess = true;
                                                Settings.GeneralAccessToken = res.Token;
                                            }
                                        }
                                        else
                                        {
                                            Showloading = false;
                                            return;
                                        }
                                    });
                                }
                                catch (Exception)
                                {
                                    Showloading = false;
                                }
                            }, (objj) =>
                            {
                                Showloading = false;
                            });

                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    Showloading = false;
                    // The alert is awaited, so GetRegister returns only after the user dismisses
                    // it.
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                    return;
                }
            }
            catch (Exception)
            {
                // Any exception while checking connectivity or sending lowers the loader and is
                // otherwise dropped, so the caller sees FlagSuccess unchanged.
                Showloading = false;
            }

        }
    }
}
