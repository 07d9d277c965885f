/*
 * Finishes the flow after a customer registers and either continues into the app or backs out of
 * it. LoginFusionCommand first awaits GetUserInfo, which copies the profile into Settings and then
 * sends consent. It then awaits RegisDevice, which reports this device and its push token. After
 * that it asks the platform for an advertising id, which comes back through MessagingCenter and
 * goes to SendAdvertiseId, and finally replaces the main page with the customer homepage.
 * FailRegisCommand skips the server calls and only resets state and the main page.
 * Constants.UpgradeFlag chooses the branch in both commands, and it is cleared after the upgrade
 * path runs.
 */
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.HomepageCustomer;
using LORVORIX.MobileCustomer.Views.Landing;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.FirebasePushNotification;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.RegisterSuccess
{
    public class RegisterSuccessPageVM : BaseViewModel
    {

        /// <summary>
        /// Keeps the given INavigation so BackCommand can pop this page, wires the three commands
        /// and resolves the platform's advertising-id service once for later use.
        /// </summary>
        public RegisterSuccessPageVM(INavigation _Nav) : base(null)
        {

            this.Navigation = _Nav;

            BackCommand = new DelegateCommand((obj) => BackCommandAsync(obj));

            LoginFusionCommand = new DelegateCommand(ExecuteLoginFusionCommand);

            FailRegisCommand = new DelegateCommand(ExecuteFailRegisCommand);

            _advertiseIdManager = Xamarin.Forms.DependencyService.Get<IAdvertiseId>();
        }

        #region Properties

        /// <summary>
        /// Platform service resolved through DependencyService. ExecuteLoginFusionCommand's
        /// subscriber expects the id to arrive on the "AdvertiseId" message after GetAdvertiseId is
        /// called.
        /// </summary>
        readonly IAdvertiseId _advertiseIdManager;

        private bool _Showloading;
        /// <summary>
        /// Bound loading flag, raised only on a real change. Every API path and every callback sets
        /// it back to false, so the indicator clears whether the call succeeds, fails or never
        /// starts.
        /// </summary>
        public bool Showloading
        {
            get => _Showloading;
            set
            {
                if (_Showloading != value)
                {
                    _Showloading = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Loading animation for the current language. The Thai file is used only when the setting
        /// is exactly "Thai", and any other value, including null, gets the English one.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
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

        private bool _FlagCheck;
        public bool FlagCheck
        {
            get => _FlagCheck;
            set
            {
                if (_FlagCheck != value)
                {
                    _FlagCheck = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _FlagRegisDeviceSuccess;
        /// <summary>
        /// Set to true only by RegisDevice when the server returns a device model with a push
        /// token. Nothing in this class sets it back to false.
        /// </summary>
        public bool FlagRegisDeviceSuccess
        {
            get => _FlagRegisDeviceSuccess;
            set
            {
                if (_FlagRegisDeviceSuccess != value)
                {
                    _FlagRegisDeviceSuccess = value;
                    OnPropertyChanged();
                }
            }
        }

        #endregion

        #region command

        public DelegateCommand BackCommand { get; }
        /// <summary>
        /// Pops this page off the stack held in the Navigation passed to the constructor.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();

        }

        public DelegateCommand LoginFusionCommand { get; }
        /// <summary>
        /// Order matters here. The profile must be stored before the device is registered, and the
        /// subscription must exist before GetAdvertiseId is called so that the reply message is not
        /// missed.
        /// </summary>
        private async void ExecuteLoginFusionCommand(object obj)
        {
            // Upgrade path: a fresh device GUID is written first, so RegisDevice sends it as the
            // serial, and push is unregistered and registered again so a current token is read.
            if(Constants.UpgradeFlag)
            {
                Settings.GeneralDeviceId = Guid.NewGuid().ToString();

                CrossFirebasePushNotification.Current.UnregisterForPushNotifications();
                CrossFirebasePushNotification.Current.RegisterForPushNotifications();
                await GetUserInfo();
                await RegisDevice();

                // Forwards the advertising id only when it is non-blank and differs from
                // Guid.Empty's string form.
                MessagingCenter.Subscribe<object, string>(this, "AdvertiseId", (sender, arg) =>
                {
                    if (!string.IsNullOrWhiteSpace(arg))
                    {
                        if (arg != Guid.Empty.ToString())
                        {
                            SendAdvertiseId(arg);
                        }
                    }
                });
                _advertiseIdManager.GetAdvertiseId();

                // Registration above always asks for push. If the stored preference is the string
                // "false", push is turned off again after the device record has been sent.
                if (Settings.GeneralOpenNotificationEnabled == "false")
                {
                    CrossFirebasePushNotification.Current.UnregisterForPushNotifications();
                }

                // Marks the user as signed in for later app starts.
                Settings.GeneralUserId = "true";


                try
                {
                    // Replaces the whole navigation stack, so back navigation cannot return to the
                    // registration pages. The catch runs the same assignment a second time.
                    Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
                }
                catch (Exception)
                {
                    Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
                }

                // Clears the in-progress registration data and the upgrade flag so a later visit
                // starts clean.
                Constants.NewUserRegitration = new RegisterRequestModel();
                Constants.UpgradeFlag = false;

            }
            else
            {
                // Non-upgrade path: same sequence as above, but it keeps the existing device id,
                // does not cycle push registration and leaves UpgradeFlag as it is.
                await GetUserInfo();
                await RegisDevice();

                MessagingCenter.Subscribe<object, string>(this, "AdvertiseId", (sender, arg) =>
                {
                    if (!string.IsNullOrWhiteSpace(arg))
                    {
                        if (arg != Guid.Empty.ToString())
                        {
                            SendAdvertiseId(arg);
                        }
                    }
                });
                _advertiseIdManager.GetAdvertiseId();

                if (Settings.GeneralOpenNotificationEnabled == "false")
                {
                    CrossFirebasePushNotification.Current.UnregisterForPushNotifications();
                }

                Settings.GeneralUserId = "true";

                try
                {
                    Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
                }
                catch (Exception)
                {
                    Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
                }

                Constants.NewUserRegitration = new RegisterRequestModel();
            }

        }

        public DelegateCommand FailRegisCommand { get; }
        /// <summary>
        /// Leaves registration without calling the server. An upgrading user returns to the
        /// homepage with the flag and registration data reset. Anyone else goes back to the landing
        /// page with the access token blanked and a new device GUID, so the next attempt begins as
        /// a new device.
        /// </summary>
        private async void ExecuteFailRegisCommand(object obj)
        {

            try
            {
                if (Constants.UpgradeFlag)
                {
                    Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
                    Constants.NewUserRegitration = new RegisterRequestModel();
                    Constants.UpgradeFlag = false;
                }
                else
                {
                    Application.Current.MainPage = new NavigationPage(new LandingPage());

                    Settings.GeneralAccessToken = string.Empty;
                    Settings.GeneralDeviceId = Guid.NewGuid().ToString();
                }
            }
            catch (Exception)
            {
                // Repeats the same branch if building or setting the page threw, so the state
                // reset still happens.
                if (Constants.UpgradeFlag)
                {
                    Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
                    Constants.NewUserRegitration = new RegisterRequestModel();
                    Constants.UpgradeFlag = false;
                }
                else
                {
                    Application.Current.MainPage = new NavigationPage(new LandingPage());

                    Settings.GeneralAccessToken = string.Empty;
                    Settings.GeneralDeviceId = Guid.NewGuid().ToString();
                }
            }

        }

        #endregion

        #region method

        /// <summary>
        /// Fetches the profile through _businessCode and copies it into Settings. The success
        /// handler is queued to the main thread with BeginInvokeOnMainThread and is not awaited, so
        /// its writes and the consent call may finish after this method returns. If _businessCode
        /// is null nothing is requested, and the loading flag stays true until the next writer
        /// clears it.
        /// </summary>
        public async Task GetUserInfo()
        {
            try
            {
                Showloading = true;

                // With no network the user is shown an alert and no request is made.
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.GetUserInfoApi(async (resObj) =>
                            {

                                try
                                {
                                    var res = resObj as UserInfoResponseModel;

                                    Device.BeginInvokeOnMainThread(async () =>
                                    {

                                        if(res != null)
                                        {

                                            Showloading = false;

                                            Settings.GeneralFirstName = res.firstNameTH;
                                            Settings.GeneralLastName = res.lastNameTH;
                                            Settings.GeneralEnglishName = res.firstNameEN;
                                            Settings.GeneralBirthDate = res.birthDate.ToString();
                                            Settings.GeneralCreatedDate = res.createdDate.ToString();
                                            Settings.GeneralFacebookId = res.facebookID;
                                            Settings.GeneralLineId = res.lineID;
                                            Settings.GeneralNationality = res.nationality;
                                            // bool.ToString() stores "True" or "False".
                                            // SendConsentAsync compares against "True", so a
                                            // policy holder with true here is sent as a member.
                                            Settings.GeneralPolicyStatus = res.policyStatus.ToString();
                                            // GeneralUserPolicy is only ever set to "HavePolicy"
                                            // here. A false status leaves whatever value was
                                            // stored before.
                                            if (res.policyStatus)
                                            {
                                                Settings.GeneralUserPolicy = "HavePolicy";
                                            }
                                            Settings.GeneralPhoneNumber = res.mobileNo;
                                            Settings.GeneralGender = res.gender;
                                            Settings.GeneralSureNameEnglish = res.lastNameEN;
                                            Settings.GeneralEmailAddress = res.email;
                                            Settings.GeneralPhoneNumber = res.mobileNo;
                                            Settings.GeneralUserId = "true";
                                            Settings.GeneralImportentInfoEnabled = "true";
                                            Settings.GeneralMemberNo = res.memberNo;
                                            Settings.GeneralHasBauCategory = res.HasBauCategory;
                                            Settings.GeneralIsTopUp = res.isTopUp;

                                            // Runs the access token through Utils.Decode, parses
                                            // the result as a JSON string dictionary and takes the
                                            // "UserID" entry. If that key is absent,
                                            // FirstOrDefault returns a default pair and the stored
                                            // user id becomes null.
                                            var userid = JsonConvert.DeserializeObject<Dictionary<string, string>>(Utils.Decode(Settings.GeneralAccessToken)).FirstOrDefault(x => x.Key.Equals("UserID"));
                                            Settings.GeneralAccessUserId = userid.Value;

                                            // Passes the same user id to the event tracker so
                                            // analytics are tied to this account.
                                            DependencyService.Get<IEventTracker>().SetUserId(Settings.GeneralAccessUserId);

                                            // Consent is sent only after GeneralAccessUserId and
                                            // GeneralPolicyStatus are written, because
                                            // SendConsentAsync reads both.
                                            await SendConsentAsync(res.idCardNo, res.passportNo);
                                        }
                                        else
                                        {
                                            Showloading = false;
                                            // A response that is not a UserInfoResponseModel,
                                            // including null, is treated as a failure and shown to
                                            // the user.
                                            Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                                            
                                        }
                                        
                                    });

                                }
                                catch (Exception)
                                {
                                    Showloading = false;
                                }

                            }, (objj) =>
                            {
                                // Error callback from the API: only hides the loader, with no
                                // message.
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
                Showloading = false;
                 Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        /// <summary>
        /// Registers this device for push with the server. The payload reads
        /// Settings.GeneralDeviceId, so in the upgrade path it carries the GUID generated just
        /// before. The Firebase token is awaited while the request model is being built, before the
        /// API call starts.
        /// </summary>
        public async Task RegisDevice()
        {
            try
            {
                Showloading = true;

                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.RegisDeviceApi(new RegisterDeviceModel()
                            {
                                Name = Xamarin.Essentials.DeviceInfo.Name,
                                Models = Xamarin.Essentials.DeviceInfo.Model,
                                DeviceOS = Xamarin.Essentials.DeviceInfo.Platform.ToString(),
                                Serial = Settings.GeneralDeviceId,
                                NotiToken = await CrossFirebasePushNotification.Current.GetTokenAsync(),
                                NotiTokenActive = true,
                                Active = true
                            }, async (resObj) =>
                            {

                                try
                                {
                                    var result = resObj as RegisterDeviceModel;

                                    Device.BeginInvokeOnMainThread(async () =>
                                    {

                                        Showloading = false;


                                        // Success requires both a RegisterDeviceModel result and a
                                        // non-null NotiToken in it. Any other response only hides
                                        // the loader.
                                        if (result != null && result.NotiToken != null)
                                        {

                                            FlagRegisDeviceSuccess = true;

                                        }

                                    });

                                }
                                catch (Exception)
                                {
                                    Showloading = false;
                                }

                            }, async (objj) =>
                            {
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);

                    // Cleared again after the awaited work in case no callback ran, for example
                    // when _businessCode is null.
                    Showloading = false;
                }
                else
                {
                    Showloading = false;
                }
            }
            catch (Exception)
            {
                Showloading = false;
            }
        }

        /// <summary>
        /// Sends the advertising id in the background without waiting for it, and ignores all
        /// errors. Names are "first last" only when the first part is non-blank: first "A" and last
        /// "B" give "A B", while a blank first name gives an empty string even if the last name is
        /// set. Platform is "iOS" only on iOS and "Android" for every other runtime.
        /// </summary>
        public void SendAdvertiseId(string adsId)
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    Task.Run(() =>
                    {
                        if (_businessCode != null)
                        {
                            _businessCode.SendAdvertiseIdApi(new AdvertiseModel()
                            {
                                AdvertiseId = adsId,
                                UserId = Settings.GeneralAccessUserId,
                                NameTh = !string.IsNullOrWhiteSpace(Settings.GeneralFirstName) ? $"{Settings.GeneralFirstName} {Settings.GeneralLastName}" : string.Empty,
                                NameEn = !string.IsNullOrWhiteSpace(Settings.GeneralEnglishName) ? $"{Settings.GeneralEnglishName} {Settings.GeneralSureNameEnglish}" : string.Empty,
                                Platform = Device.RuntimePlatform == "iOS" ? "iOS" : "Android"
                            }, (resObj) =>
                            {
                                try
                                {
                                    var response = resObj as AdvertiseModel;
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        // The id is stored locally only after the server returns
                                        // an AdvertiseModel, so a failed send leaves the previous
                                        // value in place.
                                        if (response != null)
                                        {
                                            Settings.GeneralAdvertiseId = adsId;
                                        }
                                    });
                                }
                                catch (Exception)
                                {
                                }
                            }, (objj) =>
                            {

                            });
                        }
                    }).ConfigureAwait(false);
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Records the registration consent for the current user, and ignores all errors. A policy
        /// holder (status "True") is sent as UserLogin with the member number and blank identity
        /// fields. Anyone else is sent as LoginNonMember with the id card, passport, mobile and
        /// email, and a blank or null id card or passport becomes an empty string.
        /// </summary>
        public async Task SendConsentAsync(string idCard, string passport)
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.SaveConsentApi(new ConsentRequestModel()
                            {
                                UserID = new Guid(Settings.GeneralAccessUserId),
                                UserStatusType = (Settings.GeneralPolicyStatus.Equals("True")) ? UserStatus.UserLogin : UserStatus.LoginNonMember,
                                MemberNo = (Settings.GeneralPolicyStatus.Equals("True")) ? Settings.GeneralMemberNo : string.Empty,
                                IdCardNo = (Settings.GeneralPolicyStatus.Equals("True")) ? string.Empty : (!string.IsNullOrWhiteSpace(idCard)) ? idCard : string.Empty,
                                PassportNo = (Settings.GeneralPolicyStatus.Equals("True")) ? string.Empty : (!string.IsNullOrWhiteSpace(passport)) ? passport : string.Empty,
                                MobileNo = (Settings.GeneralPolicyStatus.Equals("True")) ? string.Empty : Settings.GeneralMobileNo,
                                Email = (Settings.GeneralPolicyStatus.Equals("True")) ? string.Empty : Settings.GeneralEmailAddress,

                                ConsentList = new List<ConsentDataModel>()
                                {
                                    new ConsentDataModel()
                                    {
                                        // Part 1 is always accepted. Part 2 is "Y" only when
                                        // Constants.ConsentRegisterPart2 is Accept, and "N" for
                                        // every other state.
                                        ConsentVersion = "Reg_1",
                                        Part = 1,
                                        AcceptFlag = "Y"
                                    },
                                    new ConsentDataModel()
                                    {
                                        ConsentVersion = "Reg_1",
                                        Part = 2,
                                        AcceptFlag = (Constants.ConsentRegisterPart2 == ConsentState.Accept) ? "Y" : "N"
                                    }
                                }
                            }, async (resObj) =>
                            {

                                try
                                {
                                    var response = resObj as ConsentResponseModel;
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        // Only a ConsentResponseModel reply marks part 1 and
                                        // version "Reg_1" as current. The part 2 answer is not
                                        // stored here.
                                        if (response != null)
                                        {
                                            Settings.GeneralCurrentConsentRegisterPart1 = "Y";
                                            Settings.GeneralCurrentConsentRegisterVersion = "Reg_1";
                                        }
                                    });
                                }
                                catch (Exception)
                                {
                                }

                            }, async (objj) =>
                            {

                            });
                        }
                    }).ConfigureAwait(false);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
