/*
 * Backs the landing screen. It picks the register-or-login label, exposes bindable state for
 * banners, indicators, loading, app version, the news popup and telemed consent, and wires seven
 * commands to analytics events and page or popup navigation. Each network method checks
 * connectivity, runs its request inside Task.Run, and receives the result through a success
 * callback and a failure callback. UI-bound values are assigned through
 * Device.BeginInvokeOnMainThread. The banner, telemed and news fetches share the Showloading flag.
 * IndicatorImage reads BannerImageList, and the telemed flow calls GetConsentAsync to set
 * ConsentTelemedFlag before choosing between the services page and the terms page.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Common;
using Rg.Plugins.Popup.Extensions;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Popup;
using Plugin.Settings.Abstractions;
using LORVORIX.MobileCustomer.Models;
using Newtonsoft.Json;
using System.Net.Http;
using Plugin.Connectivity;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Views.Landing;
using System.Collections.ObjectModel;
using System.IO.Compression;
using System.Linq;
using LORVORIX.MobileCustomer.Views.GoodStory;
using LORVORIX.MobileCustomer.Views.Telemed;
using LORVORIX.MobileCustomer.Views.SearchHospital;
using LORVORIX.MobileCustomer.Views.Nationality;
using LORVORIX.MobileCustomer.Views.Language;
using LORVORIX.MobileCustomer.Views.WhatsNew;
using LORVORIX.MobileCustomer.Views.Login;
using SimpleAuth;
using Microsoft.AppCenter.Analytics;
using Plugin.FirebasePushNotification;

namespace LORVORIX.MobileCustomer.Views.Landing
{
    /// <summary>
    /// Passes null to the base constructor and receives INavigation separately, so every command
    /// handler pushes pages and popups through the Navigation property it sets.
    /// </summary>
    public class LandingPageVM : BaseViewModel
    {
        public string pageType = "LandingPage";
        /// <summary>
        /// Each of these holds the last popup of its kind pushed from here; a new instance is
        /// created every time one is shown.
        /// </summary>
        LocationNoPopup LocationNoPopupPage { get; set; }
        LocationServicePopup LocationServicePopupPage { get; set; }
        PushNotificationPopUpPage _pushNotificationPopUpPage { get; set; }
        protected FingerPrintLoginPopupPage _fingerPrintLoginPopupPage { get; set; }
        /// <summary>
        /// Resolved once in the constructor. Every command except LanguageCommand sends one named
        /// analytics event through it before navigating.
        /// </summary>
        IEventTracker eventTracker;
        /// <summary>
        /// Resolved from DependencyService in the constructor; readonly, so it stays the same
        /// instance for the view model's lifetime.
        /// </summary>
        public readonly IAdvertiseId _advertiseIdManager;

        /// <summary>
        /// Backing fields for the bindable properties below. For the collection fields the setter's
        /// != check compares references, so assigning a new collection notifies, while adding to
        /// the existing one raises no change for the property itself.
        /// </summary>
        string _RegisterOrLogin;
        int _ImgHeight;
        double _slidePosition;
        ObservableCollection<BannerImageList> _BannerImage;
        ObservableCollection<IndicatorModel> _IndicatorList;
        ObservableCollection<BannerAttachmentModel> _BannerImageList;
        bool _Showloading;
        AppVersionDataModel _AppVersionData;
        NewsPopupModel _NewsPopupData;
        bool _ConsentTelemedFlag;

        /// <summary>
        /// Commands are created here once. The button label is chosen from whether a user id is
        /// stored, and RegisterCommandAsync later branches on that label.
        /// </summary>
        public LandingPageVM(INavigation _Nav)
            : base(null)
        {
            this.Navigation = _Nav;

            // DelegateCommand passes the command parameter as obj; none of these handlers reads
            // it.
            LanguageCommand = new DelegateCommand(ExecuteLanguageCommand);
            RegisterCommand = new DelegateCommand(RegisterCommandAsync);
            FindHospitalCommand = new DelegateCommand(ExecuteFindHospitalCommand);
            ContactUsCommand = new DelegateCommand(ExecuteContactUsCommand);
            PromotionCommand = new DelegateCommand(ExecutePromotionCommand);
            NewsCommand = new DelegateCommand(ExecuteNewsCommand);
            TelemedCommand = new DelegateCommand(ExecuteTelemedCommand);

            eventTracker = DependencyService.Get<IEventTracker>();

            _advertiseIdManager = DependencyService.Get<IAdvertiseId>();

            // A stored user id selects the landing label, which sends the tap to login. A null or
            // empty id selects the register label, which sends the tap to nationality selection.
            if (!string.IsNullOrEmpty(Settings.GeneralUserId))
            {
                RegisterOrLogin = AppResource.LabelMySolrarioLanding;
            }
            else
            {
                RegisterOrLogin = AppResource.LabelRegister;
            }

            Task.Delay(5000);
        }

        /// <summary>
        /// Its text is also the branch selector in RegisterCommandAsync: only an exact match with
        /// AppResource.LabelMySolrarioLanding leads to login, and any other value leads to
        /// registration.
        /// </summary>
        public string RegisterOrLogin
        {
            get { return _RegisterOrLogin; }
            set
            {
                if (_RegisterOrLogin != value)
                {
                    _RegisterOrLogin = value;
                    OnPropertyChanged("RegisterOrLogin");
                }
            }
        }

        public int ImgHeight
        {
            get { return _ImgHeight; }
            set
            {
                if (_ImgHeight != value)
                {
                    _ImgHeight = value;
                    OnPropertyChanged("ImgHeight");
                }
            }
        }
        /// <summary>
        /// Plain double inequality, so any change at all, however small, raises a notification.
        /// </summary>
        public double SlidePosition
        {
            get { return _slidePosition; }
            set {
                if (_slidePosition != value)
                {
                    _slidePosition = value;
                    OnPropertyChanged("SlidePosition");
                }
            }

        }
        public ObservableCollection<BannerImageList> BannerImage
        {
            get { return _BannerImage; }
            set {
                if (_BannerImage != value)
                {
                    _BannerImage = value;
                    OnPropertyChanged("BannerImage");
                }
            }
        }
        public ObservableCollection<IndicatorModel> IndicatorList
        {
            get { return _IndicatorList; }
            set {
                if (_IndicatorList != value)
                {
                    _IndicatorList = value;
                    OnPropertyChanged("IndicatorList");
                }
            }
        }
        /// <summary>
        /// Filled by GetBannerImage with the first attachment of each banner. IndicatorImage builds
        /// one indicator per entry of this list.
        /// </summary>
        public ObservableCollection<BannerAttachmentModel> BannerImageList
        {
            get { return _BannerImageList; }
            set {
                if (_BannerImageList != value)
                {
                    _BannerImageList = value;
                    OnPropertyChanged("BannerImageList");
                }
            }
        }
        /// <summary>
        /// Shared by GetBannerImage, CheckAnyTelemedAppAvailable and GetNewsPopupApi. Each sets it
        /// true on start, and whichever callback or catch block runs first turns it off for all of
        /// them.
        /// </summary>
        public bool Showloading
        {
            get { return _Showloading; }
            set {
                if (_Showloading != value)
                {
                    _Showloading = value;
                    OnPropertyChanged("Showloading");
                }
            }
        }
        /// <summary>
        /// Computed on every read and has no setter, so it raises no change notification of its
        /// own. Only the exact setting value "Thai" selects the Thai animation; any other value,
        /// null included, gives the English one.
        /// </summary>
        public string ImgeShowloading
        {
            get {
                if (Settings.GeneralSelectedLanguage == "Thai")
                    return "showloading_th.gif";
                else
                    return "showloading_en.gif";
            }
        }
        /// <summary>
        /// Set only by GetAppVersion, and only when the server message is "OK" and the content is
        /// non-null; otherwise the previous value stays.
        /// </summary>
        public AppVersionDataModel AppVersionData
        {
            get { return _AppVersionData; }
            set {
                if (_AppVersionData != value)
                {
                    _AppVersionData = value;
                    OnPropertyChanged("AppVersionData");
                }
            }
        }
        /// <summary>
        /// Holds the last news popup returned by GetNewsPopupApi, whether or not that popup was
        /// shown.
        /// </summary>
        public NewsPopupModel NewsPopupData
        {
            get { return _NewsPopupData; }
            set {
                if (_NewsPopupData != value)
                {
                    _NewsPopupData = value;
                    OnPropertyChanged("NewsPopupData");
                }
            }
        }
        /// <summary>
        /// GetConsentAsync only ever sets this true. The telemed flow therefore resets it to false
        /// before each consent check, so that a true value from an earlier run cannot carry over.
        /// </summary>
        public bool ConsentTelemedFlag
        {
            get { return _ConsentTelemedFlag; }
            set {
                if (_ConsentTelemedFlag != value)
                {
                    _ConsentTelemedFlag = value;
                    OnPropertyChanged("ConsentTelemedFlag");
                }
            }
        }

        /// <summary>
        /// Get-only and assigned once in the constructor, so bindings never need to observe the
        /// command instances changing.
        /// </summary>
        public  DelegateCommand LanguageCommand { get; }
        public DelegateCommand RegisterCommand { get; }
        public DelegateCommand FindHospitalCommand { get; }
        public DelegateCommand ContactUsCommand { get; }
        public DelegateCommand PromotionCommand { get; }
        public DelegateCommand NewsCommand { get; }
        public DelegateCommand TelemedCommand { get; }

        /// <summary>
        /// Requires the push-notification setting to be exactly "true"; any other value shows the
        /// push notification popup and navigates nowhere. Past that gate, both login branches push
        /// LoginPage. The non-face/finger branch differs only in clearing
        /// Constants.IsMainActivityReset first. For example, with a stored user id and a scan
        /// setting of "No", it sends "login", clears the flag and opens LoginPage.
        /// </summary>
        async void RegisterCommandAsync(object obj)
        {
            if (Settings.GeneralPushNotificationEnable == "true")
            {
                if (RegisterOrLogin == AppResource.LabelMySolrarioLanding)
                {
                    if (Settings.GeneralFaceFingerScanEnabled == "Yes")
                    {
                        eventTracker.SendEvent("login");
                        await Navigation.PushAsync(new Login.LoginPage());
                    }
                    else
                    {
                        eventTracker.SendEvent("login");
                        Constants.IsMainActivityReset = false;
                        await Navigation.PushAsync(new Login.LoginPage());
                    }
                }
                else
                {
                    eventTracker.SendEvent("register");
                    // Registration starts with nationality selection; the page is given null.
                    await Navigation.PushAsync(new ChooseNationalityPage(null));
                }
            }
            else
            {
                _pushNotificationPopUpPage = new PushNotificationPopUpPage();
                await Navigation.PushPopupAsync(_pushNotificationPopUpPage);
            }
        }

        /// <summary>
        /// Sets the shared Constants.PageType to "LandingPage" before starting the location checks
        /// in TraceGPS.
        /// </summary>
        async void ExecuteFindHospitalCommand(object obj)
        {
            eventTracker.SendEvent("hospitals");

            Constants.PageType = "LandingPage";
            TraceGPS();
        }

        /// <summary>
        /// The Android and non-Android branches below perform the same steps. A stored
        /// GeneralIsLocation of "false" shows LocationNoPopup without querying the device.
        /// Otherwise the platform ILocationTrack status decides: "AppAuthorized" opens hospital
        /// search, while "ServiceDisabled" or "AppDenied" opens LocationServicePopup with that
        /// status. Any other status string does nothing.
        /// </summary>
        public async Task TraceGPS()
        {
            if (Device.OS == TargetPlatform.Android)
            {
                if (Settings.GeneralIsLocation == "false")
                {
                    LocationNoPopupPage = new LocationNoPopup();
                    await Navigation.PushPopupAsync(LocationNoPopupPage);
                }
                else
                {
                    var locationCheck = DependencyService.Get<ILocationTrack>().LocationServicesEnabled();
                    if (locationCheck == "AppAuthorized")
                    {
                        // Boolean.TrueString.ToLower() yields "true", which matches the lowercase
                        // "true"/"false" strings these settings are compared against elsewhere in
                        // this class.
                        Settings.GeneralAllowLocation = Boolean.TrueString.ToLower();
                        await Navigation.PushAsync(new SearchHospitalPage(null));
                    }
                    else if (locationCheck == "ServiceDisabled" || locationCheck == "AppDenied")
                    {
                        // The popup receives the status string, so it can tell a disabled location
                        // service apart from a denied app permission.
                        LocationServicePopupPage = new LocationServicePopup(locationCheck);
                        await Navigation.PushPopupAsync(LocationServicePopupPage);
                    }
                }
            }
            else
            {
                if (Settings.GeneralIsLocation == "false")
                {
                    LocationNoPopupPage = new LocationNoPopup();
                    await Navigation.PushPopupAsync(LocationNoPopupPage);
                }
                else
                {
                    var locationCheck = DependencyService.Get<ILocationTrack>().LocationServicesEnabled();
                    if (locationCheck == "AppAuthorized")
                    {
                        Settings.GeneralAllowLocation = Boolean.TrueString.ToLower();
                        await Navigation.PushAsync(new SearchHospitalPage(null));
                    }
                    else if (locationCheck == "ServiceDisabled" || locationCheck == "AppDenied")
                    {
                        LocationServicePopupPage = new LocationServicePopup(locationCheck);
                        await Navigation.PushPopupAsync(LocationServicePopupPage);
                    }
                }
            }
        }

        /// <summary>
        /// Hands a tel: URI to LauncherExtension, so the call leaves the app through the platform;
        /// no page is pushed.
        /// </summary>
        void ExecuteContactUsCommand(object obj)
        {
            eventTracker.SendEvent("contactus_call");
            LauncherExtension.Launcher(new Uri("tel:5550199"));

        }
        /// <summary>
        /// Sends the "whatsnew_menu" event and opens WhatsNewPage.
        /// </summary>
        async void ExecutePromotionCommand(object obj)
        {
            eventTracker.SendEvent("whatsnew_menu");

            await Navigation.PushAsync(new WhatsNewPage());
        }



        /// <summary>
        /// Sets the shared Constants.IsLandingPage flag before pushing the language page; nothing
        /// in this class resets it.
        /// </summary>
        async void ExecuteLanguageCommand(object obj)
        {
            Constants.IsLandingPage = true;
            await Navigation.PushAsync(new ChangeLanguagePage());
        }

        async void ExecuteNewsCommand(object obj)
        {
            eventTracker.SendEvent("articles_tab");
            // SubNewFeed is opened with "Article" as its argument.
            await Navigation.PushAsync(new SubNewFeed("Article"));
        }

        /// <summary>
        /// FlagClick acts as a re-entry guard. It is cleared while the availability check runs, so
        /// extra taps in that window are ignored, and it is restored after the await. The catch
        /// blocks in CheckAnyTelemedAppAvailable also restore it.
        /// </summary>
        async void ExecuteTelemedCommand(object obj)
        {
            if (FlagClick)
            {
                FlagClick = false;
                eventTracker.SendEvent("virtual_health");
                await CheckAnyTelemedAppAvailable();
                FlagClick = true;
            }
        }

        /// <summary>
        /// Runs the banner request on a thread-pool task and maps each banner to its first
        /// attachment. For example, banners A with two attachments, B with none and C with one
        /// produce a list of A's first and C's first attachment; B is skipped. Offline, it clears
        /// loading and shows an alert instead.
        /// </summary>
        public async Task GetBannerImage()
        {
            try
            {
                Showloading = true;
                var hasInternet = Plugin.Connectivity.CrossConnectivity.Current.IsConnected;
                if (hasInternet)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.GetBannerImageApi((resObj) =>
                            {
                                try
                                {
                                    // The callback can arrive off the UI thread, and bound
                                    // properties are assigned here, so the work is marshalled to
                                    // the main thread.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        // Only an ObservableCollection<BannerModel> result is
                                        // used; a result of any other type leaves BannerImageList
                                        // unchanged.
                                        if (resObj is ObservableCollection<BannerModel> requestList)
                                        {
                                            if (requestList != null)
                                            {
                                                var bannermodel = new ObservableCollection<BannerAttachmentModel>();
                                                foreach (var item in requestList)
                                                {
                                                    if (item.Attachments != null && item.Attachments.Count > 0)
                                                    {
                                                        bannermodel.Add(item.Attachments.FirstOrDefault());
                                                    }
                                                }
                                                // A new collection instance makes the setter see a
                                                // different reference and raise BannerImageList's
                                                // change notification.
                                                BannerImageList = new ObservableCollection<BannerAttachmentModel>(bannermodel);
                                                Showloading = false;
                                            }
                                        }
                                    });
                                }
                                catch (Exception)
                                {
                                    Showloading = false;
                                }
                            }, (objj) =>
                            {
                                // The failure callback clears loading without an alert, so a
                                // failed request keeps whatever banners were already shown.
                                Showloading = false;
                            }, CancelTokenSource.Token);
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    // Offline path: loading is cleared before the alert is awaited, so the spinner
                    // does not sit behind the dialog.
                    Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!",
                                                           "Alert",
                                                           "Okay");
                }
            }
            catch (Exception ex)
            {
                // Catches exceptions raised while checking connectivity or starting the task, then
                // clears loading and shows a generic alert.
                Showloading = false;
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        /// <summary>
        /// Decides where the telemed entry leads. With no available app, the "no app" popup is
        /// shown. Otherwise the stored state is checked in order: terms already "Accepted", then a
        /// registered user, then everyone else, who always gets the terms page. In the first two
        /// states, a policy status of "True" or a recognised Thai nationality triggers a server
        /// consent check. A consent record, or a current consent version of "Telemed_1", opens
        /// Services; anything else opens TermsConditionPageOne.
        /// </summary>
        public async Task CheckAnyTelemedAppAvailable()
        {
            try
            {
                Showloading = true;
                var hasInternet = Plugin.Connectivity.CrossConnectivity.Current.IsConnected;
                if (hasInternet)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.CheckAnyVirtualAppAvailableApi((resObj) =>
                            {
                                try
                                {
                                    // A null result, or a result of another type, becomes null
                                    // here and is treated the same as zero available apps.
                                    var result = resObj as TelemedAppsCheckAnyResponse;
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        Showloading = false;
                                        // A content value of 0 means no telemed app is available,
                                        // so the popup is shown instead of any terms or services
                                        // page.
                                        if (result == null || result.content == 0)
                                        {
                                            NoTelemedAppAvailablePopup _noTelemedApp = new NoTelemedAppAvailablePopup();
                                            await Navigation.PushPopupAsync(_noTelemedApp);
                                        }
                                        else
                                        {
                                            // Terms already accepted on this device: the same
                                            // consent-or-version rules apply, but nothing is
                                            // written back to TelemedTermsAccepted.
                                            if (Settings.TelemedTermsAccepted == "Accepted")
                                            {
                                                // Reset before the check, because GetConsentAsync
                                                // can only set the flag true and never clears it.
                                                ConsentTelemedFlag = false;
                                                if (Settings.GeneralPolicyStatus.Equals("True"))
                                                {
                                                    await GetConsentAsync();
                                                    if (ConsentTelemedFlag)
                                                    {
                                                        await Navigation.PushAsync(new Telemed.Services());
                                                    }
                                                    else
                                                    {
                                                        if (Settings.GeneralCurrentConsentTelemedVersion == "Telemed_1")
                                                        {
                                                            await Navigation.PushAsync(new Telemed.Services());
                                                        }
                                                        else
                                                        {
                                                            await Navigation.PushAsync(new TermsConditionPageOne());
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Nationality is compared case-insensitively through
                                                    // ToUpper against a fixed set of identifiers. For
                                                    // example, "th" becomes "TH" and matches, so the
                                                    // server consent check runs; any other nationality
                                                    // skips the check and is decided by the consent
                                                    // version alone.
                                                    if (Settings.GeneralNationality.ToUpper().Equals("THAI")
                                                        || Settings.GeneralNationality.ToUpper().Equals("TH")
                                                        || Settings.GeneralNationality.ToUpper().Equals("THA")
                                                        || Settings.GeneralNationality.ToUpper().Equals("NATION-00202")
                                                        || Settings.GeneralNationality.ToUpper().Equals("THAILAND"))
                                                    {
                                                        await GetConsentAsync();
                                                        if (ConsentTelemedFlag)
                                                        {
                                                            await Navigation.PushAsync(new Telemed.Services());
                                                        }
                                                        else
                                                        {
                                                            if (Settings.GeneralCurrentConsentTelemedVersion == "Telemed_1")
                                                            {
                                                                await Navigation.PushAsync(new Telemed.Services());
                                                            }
                                                            else
                                                            {
                                                                await Navigation.PushAsync(new TermsConditionPageOne());
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // No policy status and no matching nationality: no
                                                        // consent request is made, and only
                                                        // GeneralCurrentConsentTelemedVersion decides
                                                        // between Services and the terms page.
                                                        if (Settings.GeneralCurrentConsentTelemedVersion == "Telemed_1")
                                                        {
                                                            await Navigation.PushAsync(new Telemed.Services());
                                                        }
                                                        else
                                                        {
                                                            await Navigation.PushAsync(new TermsConditionPageOne());
                                                        }
                                                    }
                                                }
                                            }
                                            else if (!string.IsNullOrEmpty(Settings.GeneralUserId))
                                            {
                                                // Registered user who has not accepted yet. It
                                                // mirrors the branch above, but every path that
                                                // reaches Services first stores TelemedTermsAccepted
                                                // as "Accepted", so the next tap takes the first
                                                // branch.
                                                ConsentTelemedFlag = false;
                                                if (Settings.GeneralPolicyStatus.Equals("True"))
                                                {
                                                    await GetConsentAsync();
                                                    if (ConsentTelemedFlag)
                                                    {
                                                        // Example: a user id is stored, the policy status is
                                                        // "True" and the server returns one consent record.
                                                        // The flag becomes true, acceptance is persisted,
                                                        // and Services opens.
                                                        Settings.TelemedTermsAccepted = "Accepted";
                                                        await Navigation.PushAsync(new Telemed.Services());
                                                    }
                                                    else
                                                    {
                                                        if (Settings.GeneralCurrentConsentTelemedVersion == "Telemed_1")
                                                        {
                                                            Settings.TelemedTermsAccepted = "Accepted";
                                                            await Navigation.PushAsync(new Telemed.Services());
                                                        }
                                                        else
                                                        {
                                                            await Navigation.PushAsync(new TermsConditionPageOne());
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Same nationality test as in the accepted branch:
                                                    // "TH", "THA", "THAI", "THAILAND" and
                                                    // "NATION-00202", after upper-casing.
                                                    if (Settings.GeneralNationality.ToUpper().Equals("THAI")
                                                        || Settings.GeneralNationality.ToUpper().Equals("TH")
                                                        || Settings.GeneralNationality.ToUpper().Equals("THA")
                                                        || Settings.GeneralNationality.ToUpper().Equals("NATION-00202")
                                                        || Settings.GeneralNationality.ToUpper().Equals("THAILAND"))
                                                    {
                                                        await GetConsentAsync();
                                                        if (ConsentTelemedFlag)
                                                        {
                                                            Settings.TelemedTermsAccepted = "Accepted";
                                                            await Navigation.PushAsync(new Telemed.Services());
                                                        }
                                                        else
                                                        {
                                                            if (Settings.GeneralCurrentConsentTelemedVersion == "Telemed_1")
                                                            {
                                                                Settings.TelemedTermsAccepted = "Accepted";
                                                                await Navigation.PushAsync(new Telemed.Services());
                                                            }
                                                            else
                                                            {
                                                                await Navigation.PushAsync(new TermsConditionPageOne());
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Non-Thai registered user with no policy status: a
                                                        // "Telemed_1" version is enough to persist
                                                        // acceptance and open Services.
                                                        if (Settings.GeneralCurrentConsentTelemedVersion == "Telemed_1")
                                                        {
                                                            Settings.TelemedTermsAccepted = "Accepted";
                                                            await Navigation.PushAsync(new Telemed.Services());
                                                        }
                                                        else
                                                        {
                                                            await Navigation.PushAsync(new TermsConditionPageOne());
                                                        }
                                                    }
                                                }
                                            }
                                            else if (Settings.TelemedTermsAccepted == "AcceptedWithNoRegister")
                                            {
                                                // "AcceptedWithNoRegister" leads to the terms page,
                                                // the same as the final else below.
                                                await Navigation.PushAsync(new TermsConditionPageOne());
                                            }
                                            else
                                            {
                                                await Navigation.PushAsync(new TermsConditionPageOne());
                                            }
                                        }
                                    });
                                }
                                catch (Exception)
                                {
                                    // Restores the tap guard and loading state if scheduling the
                                    // main-thread work throws.
                                    FlagClick = true;
                                    Showloading = false;
                                }
                            }, (objj) =>
                            {
                                // The failure callback only clears loading. FlagClick is restored
                                // by ExecuteTelemedCommand after its await, not here.
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    // Offline: no availability request is made, and the guard is restored by the
                    // caller once this returns.
                    Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!",
                                                           "Alert",
                                                           "Okay");
                }
            }
            catch (Exception ex)
            {
                // Restores both the spinner and the tap guard before alerting, so the telemed
                // button can be used again after an error.
                Showloading = false;
                FlagClick = true;
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        /// <summary>
        /// Fetches the current news popup, always stores it in NewsPopupData, and shows it only
        /// when its Id differs from GeneralCurrentNewsPopupId. For example, if the stored id equals
        /// the returned id nothing appears, while a different id shows the popup. This method never
        /// writes that setting.
        /// </summary>
        public async Task GetNewsPopupApi()
        {
            try
            {
                Showloading = true;
                var hasInternet = Plugin.Connectivity.CrossConnectivity.Current.IsConnected;
                if (hasInternet)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.GetNewsPopupApi((resObj) =>
                            {
                                try
                                {
                                    var result = resObj as NewsPopupModel;
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        Showloading = false;
                                        if (result != null)
                                        {
                                            NewsPopupData = result;
                                            if (Settings.GeneralCurrentNewsPopupId != NewsPopupData.Id)
                                            {
                                                NewsPopupPage _newsPopupPage = new NewsPopupPage(result);
                                                // The false argument to PushPopupAsync shows the
                                                // popup without its animation.
                                                await Navigation.PushPopupAsync(_newsPopupPage, false);
                                            }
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
                            }, CancelTokenSource.Token);
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!",
                                                           "Alert",
                                                           "Okay");
                }
            }
            catch (Exception ex)
            {
                Showloading = false;
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        /// <summary>
        /// Unlike the other fetches, this one never touches Showloading. Failure callbacks and
        /// callback exceptions are ignored, so AppVersionData only changes on a successful "OK"
        /// response with content. Only the offline case and outer exceptions produce an alert.
        /// </summary>
        public async Task GetAppVersion()
        {
            try
            {
                var hasInternet = Plugin.Connectivity.CrossConnectivity.Current.IsConnected;
                if (hasInternet)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.GetAppVersionApi((resObj) =>
                            {
                                try
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (resObj is AppVersionResponseModel requestList)
                                        {
                                            if (requestList != null)
                                            {
                                                if (requestList.message == "OK")
                                                {
                                                    if (requestList.content != null)
                                                    {
                                                        AppVersionData = requestList.content;
                                                    }
                                                }
                                            }
                                        }
                                    });
                                }
                                catch (Exception)
                                {
                                }
                            }, (objj) =>
                            {
                            }, CancelTokenSource.Token);
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!",
                                                           "Alert",
                                                           "Okay");
                }
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        /// <summary>
        /// Synchronous, fire-and-forget. The request runs on a task that is not awaited, so this
        /// returns immediately. Offline it does nothing and shows no alert, and every exception is
        /// swallowed.
        /// </summary>
        public void SendAdvertiseId(string adsId)
        {
            try
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    Task.Run(() =>
                    {
                        // A name is sent only when the first name is non-blank. For example, first
                        // "A" and last "B" give "A B"; a blank first name gives an empty string
                        // even when a last name is stored. The English name follows the same rule.
                        var name = !string.IsNullOrWhiteSpace(Settings.GeneralFirstName) ? $"{Settings.GeneralFirstName} {Settings.GeneralLastName}" : string.Empty;
                        var nameEng = !string.IsNullOrWhiteSpace(Settings.GeneralEnglishName) ? $"{Settings.GeneralEnglishName} {Settings.GeneralSureNameEnglish}" : string.Empty;
                        // Any platform other than iOS is reported as "Android".
                        var platform = Device.RuntimePlatform == Device.iOS ? "iOS" : "Android";

                        if (_businessCode != null)
                        {
                            _businessCode.SendAdvertiseIdApi(new AdvertiseModel()
                            {
                                AdvertiseId = adsId,
                                UserId = Settings.GeneralAccessUserId,
                                NameTh = name,
                                NameEn = nameEng,
                                Platform = platform
                            }
                                    , (resObj) =>
                                    {
                                        try
                                        {
                                            if (resObj is AdvertiseModel response)
                                            {
                                                Device.BeginInvokeOnMainThread(() =>
                                                {
                                                    if (response != null)
                                                    {
                                                        // The id is stored locally only after the server
                                                        // answers with an AdvertiseModel, so a failed send
                                                        // leaves the stored id unchanged.
                                                        Settings.GeneralAdvertiseId = adsId;
                                                    }
                                                });

                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    }, (objj) =>
                                    {
                                    }, CancelTokenSource.Token);
                        }
                    }).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Requests consent records for the "Telemed_1" version. It sets ConsentTelemedFlag true
        /// when the returned list has at least one entry. A null or empty list, a result of another
        /// type, a failure callback, being offline, or an exception all leave the flag as it was.
        /// </summary>
        public async Task GetConsentAsync()
        {
            try
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.GetConsentApi("Telemed_1", (resObj) =>
                            {
                                try
                                {
                                    // The flag is assigned on the main thread, like the other
                                    // bound properties this view model updates from callbacks.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        ObservableCollection<ConsentDataResponseModel> response = resObj as ObservableCollection<ConsentDataResponseModel>;
                                        if (response != null)
                                        {
                                            if (response.Any())
                                            {
                                                ConsentTelemedFlag = true;
                                            }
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
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Builds one indicator per banner attachment, marking only the first as current. For
        /// example, three attachments give current, not current, not current, each carrying its
        /// attachment's Id. This method contains no await, so it finishes before returning.
        /// </summary>
        public async Task IndicatorImage()
        {
            // Cleared first, so that when BannerImageList is null the indicators end up as an
            // empty collection rather than stale ones.
            IndicatorList = new ObservableCollection<IndicatorModel>();
            ObservableCollection<IndicatorModel> indicators = new ObservableCollection<IndicatorModel>();
            // Acts as a one-shot marker: it stays 0 until the first item is processed and is 1 for
            // every item after that.
            var isCurrent = 0;

            if (BannerImageList != null)
            {
                foreach (var item in BannerImageList)
                {
                    IndicatorModel _indicatorModel = new IndicatorModel();
                    if (isCurrent == 0)
                    {
                        // IsCurrent and IsNotCurrent are always set as opposites, so a binding can
                        // use either one without a converter.
                        _indicatorModel.IsCurrent = true;
                        _indicatorModel.IsNotCurrent = false;
                        isCurrent = 1;
                    }
                    else
                    {
                        _indicatorModel.IsCurrent = false;
                        _indicatorModel.IsNotCurrent = true;
                    }
                    _indicatorModel.Id = item.Id;
                    indicators.Add(_indicatorModel);
                }

                // The whole list is assigned at once, so bindings receive a single change
                // notification instead of one per added item.
                this.IndicatorList = indicators;
            }
        }
    }
}
