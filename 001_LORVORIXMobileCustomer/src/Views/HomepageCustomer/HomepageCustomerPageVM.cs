/*
 * Drives the customer home screen. It exposes bindable state for the greeting, points,
 * notification badge, step and calorie totals and menu visibility, and turns menu taps into page
 * pushes or popups, most of them reported to the event tracker first. Data comes from fetch
 * methods that share one pattern: check connectivity, run the business-layer call on a thread-pool
 * task, and apply the answer through a callback posted to the main thread. Many of them raise and
 * clear the shared Showloading flag. Several write the shared Settings store, so values stored by
 * GetUserInfo (user id, policy status, nationality) later steer CheckAnyTelemedAppAvailable. A
 * timer started in the constructor keeps refreshing the notification count.
 */
namespace LORVORIX.MobileCustomer.Views.HomepageCustomer
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Xamarin.Auth;
    using Xamarin.Auth.Presenters;
    using Acr.UserDialogs;
    using LORVORIX.MobileCustomer.Common;
    using LORVORIX.MobileCustomer.Helpers;
    using LORVORIX.MobileCustomer.Interfaces;
    using LORVORIX.MobileCustomer.Models;
    using LORVORIX.MobileCustomer.Popup;
    using LORVORIX.MobileCustomer.Views.Alert;
    using LORVORIX.MobileCustomer.Views.ContactSolrario;
    using LORVORIX.MobileCustomer.Views.MyAccount;
    using LORVORIX.MobileCustomer.Views.Other;
    using LORVORIX.MobileCustomer.Views.RewardPoints;
    using LORVORIX.MobileCustomer.Views.Telemed;
    using LORVORIX.MobileCustomer.Views.VAS;
    using FFImageLoading;
    using FFImageLoading.Work;
    using Newtonsoft.Json;
    using Plugin.Connectivity;
    using Rg.Plugins.Popup.Extensions;
    using Xamarin.Forms;

    /// <summary>
    /// Built with the page's INavigation, which the commands and several fetch methods use to push,
    /// pop or show popups; the base constructor receives null.
    /// </summary>
    public class HomepageCustomerPageVM : BaseViewModel
    {
        #region popup declaration

        /// <summary>
        /// Each popup command builds a fresh instance and overwrites the previous reference held
        /// here.
        /// </summary>
        ProspectPopup ProspectPopupPage;
        LocationNoPopup LocationNoPopupPage;

        #endregion
        public string IsPage = "HomePage";

        /// <summary>
        /// Resolved once in the constructor through DependencyService. Most navigation commands
        /// send an event name through it before moving on. GetUserInfo resolves the tracker again
        /// to set the user id.
        /// </summary>
        public IEventTracker eventTracker;

        /// <summary>
        /// Variable to refresh page timespan is non stop.
        /// </summary>
        System.TimeSpan startTimeSpan = System.TimeSpan.Zero;
        /// <summary>
        /// Variable to refresh page timespan is 5 mins.
        /// </summary>
        System.TimeSpan periodTimeSpan = System.TimeSpan.FromMinutes(5);

        /// <summary>
        /// Holds the Fitbit authenticator built by FitbitConnect. The field is typed as the
        /// WebAuthenticator base but receives an OAuth2Authenticator, and it is kept with the
        /// presenter so the login flow is held beyond the method call.
        /// </summary>
        protected WebAuthenticator oAuth2Authenticator;
        protected OAuthLoginPresenter presenter;

        /// <summary>
        /// Transaction id for Game App
        /// </summary>
        private string _TansactionId;

        /// <summary>
        /// Variable for User name
        /// </summary>
        private string _UserName;

        /// <summary>
        /// Variable for User profile image
        /// </summary>
        private Xamarin.Forms.ImageSource _homeProPic;

        /// <summary>
        /// Variable for to refresh page data.
        /// </summary>
        private int _RowHight;

        /// <summary>
        /// Variable for refreshing or not.
        /// </summary>
        private bool _IsRefreshing;

        /// <summary>
        /// Variable for last three button.
        /// </summary>
        private bool _IsLastThreeVisible;

        /// <summary>
        /// Variable for first six button.
        /// </summary>
        private bool _IsFirstSixVisible;

        /// <summary>
        /// For grid visible or not visible.
        /// </summary>
        private bool _GrdVisible = true;

        /// <summary>
        /// To show loading
        /// </summary>
        private bool _Showloading;

        /// <summary>
        /// For Getting Balance Point
        /// </summary>
        private int _BalancePoint;

        /// <summary>
        /// Getting Notification Records Count
        /// </summary>
        private long _NotiCount;

        /// <summary>
        /// Say Hi From Admin
        /// </summary>
        ObservableCollection<SayHiModel> _SayHiData = new ObservableCollection<SayHiModel>()
        {
            new SayHiModel() { TitleTH = AppResource.LabelHello, TitleEN = AppResource.LabelHello }
        };

        /// <summary>
        /// StepCount
        /// </summary>
        private string _StepCount;

        /// <summary>
        /// Calories
        /// </summary>
        private string _Calories;

        /// <summary>
        /// Verify
        /// </summary>
        private bool _Verify;

        /// <summary>
        /// Id Card
        /// </summary>
        private string _IdCard;

        /// <summary>
        /// Has Bau
        /// </summary>
        private bool _HasBauCate;

        /// <summary>
        /// Telemed consent given
        /// </summary>
        private bool _ConsentTelemedFlag;

        /// <summary>
        /// Variable for app verision force update.
        /// </summary>
        private AppVersionDataModel _AppVersionData;

        /// <summary>
        /// Variable for insurance web source url.
        /// </summary>
        private string _WebSourceInsurance = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="HomepageCustomerPageVM" /> class.
        /// </summary>
        public HomepageCustomerPageVM(INavigation _Nav) : base(null)
        {
            // Navigation must be set before any command runs, because the commands and several
            // fetch methods push, pop or show popups through it.
            this.Navigation = _Nav;
            // Each command is wired once here to a private handler. The command properties have no
            // setters, so these bindings stay fixed for the view model's lifetime.
            this.BackCommand = new DelegateCommand(this.BackCommandAsync);
            this.RefreshHomePage = new DelegateCommand(this.ExecuteRefreshHomePage);

            this.AlertCommand = new DelegateCommand(this.ExecuteAlertCommand);
            this.OtherCommand = new DelegateCommand(this.ExecuteOtherCommand);

            this.HomeCommand = new DelegateCommand(this.ExecuteHomeCommand);
            this.ECommerceCommand = new DelegateCommand(this.ExecuteECommerceCommand);
            this.HealthMarketCommand = new DelegateCommand(this.ExecuteHealthMarketCommand);
            this.ContactCommand = new DelegateCommand(this.ExecuteContactCommand);

            this.PointCommand = new DelegateCommand(this.ExecutePointCommand);
            this.MyAccountCommand = new DelegateCommand(this.ExecuteMyAccountCommand);

            // Records the current page name in the shared Settings at construction time, not when
            // the page appears.
            Settings.GeneralThisPage = "HomepageCustomerPage";

            this.eventTracker = DependencyService.Get<IEventTracker>();
            // HasBauCate starts from the cached setting, so the contact menu routes by the last
            // known value until GetUserInfo refreshes it.
            this.HasBauCate = Settings.GeneralHasBauCategory;

            // The start delay is zero, so the timer fires at once and then every five minutes.
            // Each tick calls GetNotiCount on a thread-pool thread, and GetNotiCount posts the
            // count to the main thread itself.
            new System.Threading.Timer(async e =>
            {
                await this.GetNotiCount();
            }, null, startTimeSpan, periodTimeSpan);

            // Both nationality branches assign the same pair, so only Constants.Policy decides.
            // IsFirstSixVisible is true in every case, and IsLastThreeVisible is true only for
            // "HavePolicy". For example, a non-Thai user whose policy is "NotYetHavePolicy" sees
            // the first six buttons and not the last three.
            if (Constants.Nationality == "Thai")
            {
                if (Constants.Policy == "HavePolicy")
                {
                    this.IsFirstSixVisible = true;
                    this.IsLastThreeVisible = true;
                }
                else
                {
                    this.IsFirstSixVisible = true;
                    this.IsLastThreeVisible = false;
                }
            }
            else
            {
                if (Constants.Policy == "HavePolicy")
                {
                    this.IsFirstSixVisible = true;
                    this.IsLastThreeVisible = true;
                }
                else
                {
                    this.IsFirstSixVisible = true;
                    this.IsLastThreeVisible = false;
                }
            }

            // An empty cached total becomes "0" so SaveUserStepCal can parse it. A null setting is
            // not equal to string.Empty and is passed through as it is.
            this.StepCount = Settings.GeneralTotalStepsCount == string.Empty ? "0" : Settings.GeneralTotalStepsCount;
            this.Calories = Settings.GeneralTotalCalories == string.Empty ? "0" : Settings.GeneralTotalCalories;
        }

        #region Properties

        /// <summary>
        /// Like most properties below, the setter raises PropertyChanged only when the value
        /// differs from the stored one. WebSourceInsurance is the exception.
        /// </summary>
        public string TansactionId
        {
            get
            {
                return this._TansactionId;
            }

            set
            {
                if (this._TansactionId != value)
                {
                    this._TansactionId = value;
                    this.OnPropertyChanged("TansactionId");
                }
            }
        }

        public string UserName
        {
            get
            {
                return this._UserName;
            }

            set
            {
                if (this._UserName != value)
                {
                    this._UserName = value;
                    this.OnPropertyChanged("UserName");
                }
            }
        }

        public Xamarin.Forms.ImageSource homeProPic
        {
            get
            {
                return this._homeProPic;
            }

            set
            {
                if (this._homeProPic != value)
                {
                    this._homeProPic = value;
                    this.OnPropertyChanged("homeProPic");
                }
            }
        }

        public bool GrdVisible
        {
            get
            {
                return this._GrdVisible;
            }

            set
            {
                if (this._GrdVisible != value)
                {
                    this._GrdVisible = value;
                    this.OnPropertyChanged("GrdVisible");
                }
            }
        }

        /// <summary>
        /// ExecuteRefreshHomePage sets this to 50 and back to 0 on platforms other than iOS.
        /// </summary>
        public int RowHight
        {
            get
            {
                return this._RowHight;
            }

            set
            {
                if (this._RowHight != value)
                {
                    this._RowHight = value;
                    this.OnPropertyChanged("RowHight");
                }
            }
        }

        /// <summary>
        /// ExecuteRefreshHomePage raises this flag and then clears it on the main thread.
        /// </summary>
        public bool IsRefreshing
        {
            get
            {
                return this._IsRefreshing;
            }

            set
            {
                if (this._IsRefreshing != value)
                {
                    this._IsRefreshing = value;
                    this.OnPropertyChanged("IsRefreshing");
                }
            }
        }

        public bool IsLastThreeVisible
        {
            get
            {
                return this._IsLastThreeVisible;
            }

            set
            {
                if (this._IsLastThreeVisible != value)
                {
                    this._IsLastThreeVisible = value;
                    this.OnPropertyChanged("IsLastThreeVisible");
                }
            }
        }

        public bool IsFirstSixVisible
        {
            get
            {
                return this._IsFirstSixVisible;
            }

            set
            {
                if (this._IsFirstSixVisible != value)
                {
                    this._IsFirstSixVisible = value;


                    this.OnPropertyChanged("IsFirstSixVisible");
                }
            }
        }

        /// <summary>
        /// Show loading
        /// </summary>
        public bool Showloading
        {
            get
            {
                return this._Showloading;
            }

            set
            {
                if (this._Showloading != value)
                {
                    this._Showloading = value;
                    this.OnPropertyChanged("Showloading");
                }
            }
        }

        /// <summary>
        /// Computed from the language setting on each read and never announced through
        /// PropertyChanged, so a language change shows only when a binding reads it again. "Thai"
        /// gives the Thai GIF, and any other value gives the English one.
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

        /// <summary>
        /// Set from the cached Settings.GeneralAppPoint when the questionnaire closes, and then
        /// from the server balance by GetPointLoyalty.
        /// </summary>
        public int BalancePoint
        {
            get
            {
                return this._BalancePoint;
            }

            set
            {
                if (this._BalancePoint != value)
                {
                    this._BalancePoint = value;
                    this.OnPropertyChanged("BalancePoint");
                }
            }
        }

        /// <summary>
        /// The field starts with one hello entry so the greeting has content before GetSayHi
        /// answers. GetSayHi swaps in a new collection rather than editing this one, which is why
        /// the setter has to raise the change.
        /// </summary>
        public ObservableCollection<SayHiModel> SayHiData
        {
            get
            {
                return this._SayHiData;
            }

            set
            {
                if (this._SayHiData != value)
                {
                    this._SayHiData = value;
                    this.OnPropertyChanged("SayHiData");
                }
            }
        }

        /// <summary>
        /// Updated from the server's unread count by GetNotiCount, which the constructor's timer
        /// calls.
        /// </summary>
        public long NotiCount
        {
            get
            {
                return this._NotiCount;
            }

            set
            {
                if (this._NotiCount != value)
                {
                    this._NotiCount = value;
                    this.OnPropertyChanged("NotiCount");
                }
            }
        }

        /// <summary>
        /// Kept as a string. SaveUserStepCal converts it with Convert.ToInt32, so it must hold a
        /// whole number.
        /// </summary>
        public string StepCount
        {
            get
            {
                return this._StepCount;
            }

            set
            {
                if (this._StepCount != value)
                {
                    this._StepCount = value;
                    this.OnPropertyChanged("StepCount");
                }
            }
        }

        /// <summary>
        /// SaveUserStepCal parses this with float.Parse, which follows the current culture's number
        /// format.
        /// </summary>
        public string Calories
        {
            get
            {
                return this._Calories;
            }

            set
            {
                if (this._Calories != value)
                {
                    this._Calories = value;
                    this.OnPropertyChanged("Calories");
                }
            }
        }

        /// <summary>
        /// True only after VerifyCustomerApi receives a verified answer that has a member number
        /// and no mismatch. It is set to false on any other answer and when the call fails.
        /// </summary>
        public bool Verify
        {
            get
            {
                return this._Verify;
            }

            set
            {
                if (this._Verify != value)
                {
                    this._Verify = value;
                    this.OnPropertyChanged("Verify");
                }
            }
        }

        /// <summary>
        /// Filled by GetUserInfo and sent by VerifyCustomerApi, so the user info must have arrived
        /// before verification is requested.
        /// </summary>
        public string IdCard
        {
            get
            {
                return this._IdCard;
            }

            set
            {
                if (this._IdCard != value)
                {
                    this._IdCard = value;
                    this.OnPropertyChanged("IdCard");
                }
            }
        }

        /// <summary>
        /// Chooses the target of ExecuteContactCommand. GetUserInfo refreshes it together with the
        /// cached setting.
        /// </summary>
        public bool HasBauCate
        {
            get
            {
                return this._HasBauCate;
            }

            set
            {
                if (this._HasBauCate != value)
                {
                    this._HasBauCate = value;
                    this.OnPropertyChanged("HasBauCate");
                }
            }
        }

        /// <summary>
        /// CheckAnyTelemedAppAvailable resets this to false before each consent lookup.
        /// GetConsentAsync sets it to true when any consent record comes back.
        /// </summary>
        public bool ConsentTelemedFlag
        {
            get
            {
                return this._ConsentTelemedFlag;
            }

            set
            {
                if (this._ConsentTelemedFlag != value)
                {
                    this._ConsentTelemedFlag = value;
                    this.OnPropertyChanged("ConsentTelemedFlag");
                }
            }
        }

        /// <summary>
        /// Replaced only when GetAppVersion receives message "OK" with content; otherwise the last
        /// value stays.
        /// </summary>
        public AppVersionDataModel AppVersionData
        {
            get
            {
                return this._AppVersionData;
            }

            set
            {
                if (this._AppVersionData != value)
                {
                    this._AppVersionData = value;
                    this.OnPropertyChanged("AppVersionData");
                }
            }
        }

        /// <summary>
        /// Unlike the other setters, this one raises PropertyChanged even when the new value equals
        /// the old one, so assigning "" again still notifies the view.
        /// </summary>
        public string WebSourceInsurance
        {
            get
            {
                return this._WebSourceInsurance;
            }

            set
            {
                this._WebSourceInsurance = value;
                this.OnPropertyChanged("WebSourceInsurance");
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Read-only commands for the view to bind; each is assigned once in the constructor.
        /// </summary>
        public DelegateCommand BackCommand { get; }

        public DelegateCommand RefreshHomePage { get; }

        public DelegateCommand AlertCommand { get; }

        public DelegateCommand OtherCommand { get; }

        public DelegateCommand HomeCommand { get; }

        public DelegateCommand ContactCommand { get; }

        public DelegateCommand ECommerceCommand { get; }

        public DelegateCommand HealthMarketCommand { get; }

        public DelegateCommand PointCommand { get; }

        public DelegateCommand MyAccountCommand { get; }

        #endregion

        /// <summary>
        /// Pops one page off the navigation stack passed to the constructor.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await this.Navigation.PopAsync();
        }

        /// <summary>
        /// Plays the pull-to-refresh indicator only and calls none of the fetch methods. On iOS the
        /// flag is raised at once. Elsewhere a row of height 50 shows for 500 ms, then the flag is
        /// raised and the row collapses to 0.
        /// </summary>
        private async void ExecuteRefreshHomePage(object obj)
        {
            if (Device.OS == TargetPlatform.iOS)
            {
                this.IsRefreshing = true;
            }
            else
            {
                this.RowHight = 50;
                await Task.Delay(500);
                this.IsRefreshing = true;
                this.RowHight = 0;
            }
            // The reset is posted to the main thread, so it runs after the current work and the
            // view sees the flag go true before it goes false.
            Device.BeginInvokeOnMainThread(() =>
            {
                this.IsRefreshing = false;
            });
        }

        /// <summary>
        /// Replaces the whole main page with a new navigation stack rooted on a fresh home page.
        /// Any pushed pages are dropped, and the new page builds its own view model.
        /// </summary>
        private async void ExecuteHomeCommand(object obj)
        {
            Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
        }

        private async void ExecuteAlertCommand(object obj)
        {
            // Each tracked command sends its event name before the push, so the event is recorded
            // even if the navigation then fails.
            this.eventTracker.SendEvent("notification_menu");
            await this.Navigation.PushAsync(new AlertPage());
        }

        private async void ExecutePointCommand(object obj)
        {
            this.eventTracker.SendEvent("points");
            await this.Navigation.PushAsync(new RewardPointsPage());
        }

        private async void ExecuteOtherCommand(object obj)
        {
            this.eventTracker.SendEvent("more");
            await this.Navigation.PushAsync(new OtherPage());
        }

        private async void ExecuteECommerceCommand(object obj)
        {
            // A new LocationNoPopup is built on each tap and shown through the popup plugin's
            // INavigation extension, not pushed onto the page stack.
            this.LocationNoPopupPage = new LocationNoPopup();
            await this.Navigation.PushPopupAsync(this.LocationNoPopupPage);
        }

        private async void ExecuteHealthMarketCommand(object obj)
        {
            // Same pattern with ProspectPopup; neither popup command sends a tracker event.
            this.ProspectPopupPage = new ProspectPopup();
            await this.Navigation.PushPopupAsync(this.ProspectPopupPage);
        }

        private async void ExecuteContactCommand(object obj)
        {
            ////////check for bauuu category
            if (!this.HasBauCate)
            {
                // Without the category flag, the user goes to the contact page and
                // "contactus_menu" is sent. With it, the user goes to the VAS main page and
                // "vas_home_menu" is sent instead.
                this.eventTracker.SendEvent("contactus_menu");
                await this.Navigation.PushAsync(new ContactSolrarioPage());
            }
            else
            {
                this.eventTracker.SendEvent("vas_home_menu");
                await this.Navigation.PushAsync(new VasMainPage());
            }
        }

        private async void ExecuteMyAccountCommand(object obj)
        {
            this.eventTracker.SendEvent("profile");
            await this.Navigation.PushAsync(new MyAccountPage("HomePage"));
        }

        /// <summary>
        /// Shows the loader, asks the server whether any telemedicine app is available, and on a
        /// positive answer routes the user to the services page or to the first terms page. Routing
        /// reads Settings.TelemedTermsAccepted first, then whether GetUserInfo has set
        /// Settings.GeneralUserId, then policy status and nationality. Only a policy holder or a
        /// matching Thai nationality gets a live consent lookup; anyone else is routed by the
        /// stored consent version alone.
        /// </summary>
        public async Task CheckAnyTelemedAppAvailable()
        {
            try
            {
                this.Showloading = true;

                if (CrossConnectivity.Current.IsConnected)
                {
                    // The call runs on a thread-pool task, so every UI change below is posted with
                    // Device.BeginInvokeOnMainThread. ConfigureAwait(false) lets the rest of this
                    // method continue off the UI context.
                    await Task.Run(async () =>
                    {
                        // When _businessCode is null, nothing is requested and Showloading stays
                        // true.
                        if (this._businessCode != null)
                        {
                            await this._businessCode.CheckAnyVirtualAppAvailableApi(async (resObj) =>
                            {
                                try
                                {
                                    var result = resObj as TelemedAppsCheckAnyResponse;

                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        this.Showloading = false;
                                        // A content value of zero means no telemedicine app is
                                        // available; a missing answer says none is either.
                                        if (result == null || result.content == 0)
                                        {
                                            NoTelemedAppAvailablePopup noApppage = new NoTelemedAppAvailablePopup();
                                            await this.Navigation.PushPopupAsync(noApppage);
                                        }
                                        else
                                        {
                                            // User has already accepted the terms. The flag is
                                            // reset before the lookup so that a true value left
                                            // from an earlier call cannot skip the check.
                                            if (Settings.TelemedTermsAccepted == "Accepted")
                                            {
                                                this.ConsentTelemedFlag = false;

                                                if (Settings.GeneralPolicyStatus.Equals("True") == true)
                                                {
                                                    // GetConsentAsync can only turn ConsentTelemedFlag
                                                    // on. If the flag stays false, a stored consent
                                                    // version of "Telemed_1" still opens the services
                                                    // page, and any other version opens the terms page.
                                                    await this.GetConsentAsync();

                                                    if (this.ConsentTelemedFlag)
                                                    {
                                                        await this.Navigation.PushAsync(new Services());
                                                    }
                                                    else
                                                    {
                                                        if (Settings.GeneralCurrentConsentTelemedVersion == "Telemed_1")
                                                        {
                                                            await this.Navigation.PushAsync(new Services());
                                                        }
                                                        else
                                                        {
                                                            await this.Navigation.PushAsync(new TermsConditionPageOne());
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Without a policy, the nationality text is
                                                    // upper-cased and compared with five accepted
                                                    // values; any match gets the same consent lookup as
                                                    // a policy holder. For example, "thailand" becomes
                                                    // "THAILAND" and matches, while "Thai national"
                                                    // becomes "THAI NATIONAL" and matches none.
                                                    if (Settings.GeneralNationality.ToUpper().Equals("THAI") ||
                                                        Settings.GeneralNationality.ToUpper().Equals("TH") ||
                                                        Settings.GeneralNationality.ToUpper().Equals("THA") ||
                                                        Settings.GeneralNationality.ToUpper().Equals("NATION-00202") ||
                                                        Settings.GeneralNationality.ToUpper().Equals("THAILAND"))
                                                    {
                                                        await this.GetConsentAsync();

                                                        if (this.ConsentTelemedFlag)
                                                        {
                                                            await this.Navigation.PushAsync(new Services());
                                                        }
                                                        else
                                                        {
                                                            if (Settings.GeneralCurrentConsentTelemedVersion == "Telemed_1")
                                                            {
                                                                await this.Navigation.PushAsync(new Services());
                                                            }
                                                            else
                                                            {
                                                                await this.Navigation.PushAsync(new TermsConditionPageOne());
                                                            }
                                                        }
                                                    }
                                                    else if (Settings.GeneralCurrentConsentTelemedVersion == "Telemed_1")
                                                    {
                                                        await this.Navigation.PushAsync(new Services());
                                                    }
                                                    else
                                                    {
                                                        await this.Navigation.PushAsync(new TermsConditionPageOne());
                                                    }
                                                }
                                            }
                                            else if (!string.IsNullOrEmpty(Settings.GeneralUserId))
                                            {
                                                // Terms not yet accepted, but GetUserInfo has run,
                                                // since it sets GeneralUserId to "true". The same
                                                // routing applies here, and every path to the
                                                // services page also stores "Accepted", so the next
                                                // call takes the first branch.
                                                this.ConsentTelemedFlag = false;
                                                if (Settings.GeneralPolicyStatus.Equals("True") == true)
                                                {
                                                    await this.GetConsentAsync();

                                                    if (this.ConsentTelemedFlag)
                                                    {
                                                        Settings.TelemedTermsAccepted = "Accepted";
                                                        await this.Navigation.PushAsync(new Services());
                                                    }
                                                    else
                                                    {
                                                        if (Settings.GeneralCurrentConsentTelemedVersion == "Telemed_1")
                                                        {
                                                            Settings.TelemedTermsAccepted = "Accepted";
                                                            await this.Navigation.PushAsync(new Services());
                                                        }
                                                        else
                                                        {
                                                            await this.Navigation.PushAsync(new TermsConditionPageOne());
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (Settings.GeneralNationality.ToUpper().Equals("THAI") ||
                                                        Settings.GeneralNationality.ToUpper().Equals("TH") ||
                                                        Settings.GeneralNationality.ToUpper().Equals("THA") ||
                                                        Settings.GeneralNationality.ToUpper().Equals("NATION-00202") ||
                                                        Settings.GeneralNationality.ToUpper().Equals("THAILAND"))
                                                    {
                                                        await this.GetConsentAsync();

                                                        if (this.ConsentTelemedFlag)
                                                        {
                                                            Settings.TelemedTermsAccepted = "Accepted";
                                                            await this.Navigation.PushAsync(new Services());
                                                        }
                                                        else
                                                        {
                                                            if (Settings.GeneralCurrentConsentTelemedVersion == "Telemed_1")
                                                            {
                                                                Settings.TelemedTermsAccepted = "Accepted";
                                                                await this.Navigation.PushAsync(new Services());
                                                            }
                                                            else
                                                            {
                                                                await this.Navigation.PushAsync(new TermsConditionPageOne());
                                                            }
                                                        }
                                                    }
                                                    else if (Settings.GeneralCurrentConsentTelemedVersion == "Telemed_1")
                                                    {
                                                        Settings.TelemedTermsAccepted = "Accepted";
                                                        await this.Navigation.PushAsync(new Services());
                                                    }
                                                    else
                                                    {
                                                        await this.Navigation.PushAsync(new TermsConditionPageOne());
                                                    }
                                                }
                                            }
                                            else if (Settings.TelemedTermsAccepted == "AcceptedWithNoRegister")
                                            {
                                                // Both remaining cases, the "AcceptedWithNoRegister"
                                                // state and any other value, open the first terms
                                                // page.
                                                await this.Navigation.PushAsync(new TermsConditionPageOne());
                                            }
                                            else
                                            {
                                                await this.Navigation.PushAsync(new TermsConditionPageOne());
                                            }
                                        }
                                    });
                                }
                                catch(Exception ex)
                                {
                                    // An exception thrown while scheduling the UI work only clears
                                    // the loader; no alert is shown.
                                    this.Showloading = false;
                                }
                            }, (objj) =>
                            {
                                // The failure callback clears the loader without telling the user
                                // anything.
                                this.Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    // Offline: no request is made, the loader is cleared and the user is told.
                    this.Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
                // An exception that reaches here, including one from the business call itself,
                // shows a generic alert.
                this.Showloading = false;
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        /// <summary>
        /// Fetches the gift box and keeps its transaction id in TansactionId; null content leaves
        /// it empty.
        /// </summary>
        public async Task GiftBoxDetails()
        {
            try
            {
                // The loader stays up until the success or failure callback clears it.
                this.Showloading = true;

                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (this._businessCode != null)
                        {
                            await this._businessCode.GetGiftBoxApi(new GiftBoxResponseModel(), async (resObj) =>
                            {
                                try
                                {
                                    // If resObj is not a GiftBoxResponseModel, the cast gives null
                                    // and reading content throws, which ends in the alert of the
                                    // catch below.
                                    var result = (resObj as GiftBoxResponseModel).content;
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        this.Showloading = false;

                                        this.TansactionId = result?.transactionID;
                                    });
                                }
                                catch (Exception ex)
                                {
                                    this.Showloading = false;

                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            }, (objj) =>
                            {
                                this.Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    this.Showloading = false;

                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the call itself only clear the loader, with no alert.
                this.Showloading = false;
            }
        }

        /// <summary>
        /// Sends the current StepCount and Calories to the server and ignores the answer. Both
        /// callbacks are empty, and the loader is never touched.
        /// </summary>
        public async Task SaveUserStepCal()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (this._businessCode != null)
                        {
                            // The conversions run inside the task. A value such as "12.5" steps or
                            // "abc" calories throws there, so nothing is sent and the outer catch
                            // ends the method without a message.
                            await this._businessCode.SaveUserStepNCalApi(new GameAppUserPrepareRequest()
                            {
                                steps = Convert.ToInt32(this.StepCount),
                                calories = float.Parse(this.Calories)
                            }, async (resObj) =>
                            {
                            }, (objj) =>
                            {
                            });
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    // Being offline is the only case in this method that shows the user anything.
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Fetches the current survey group. When the group carries no reward, has at least one
        /// question and has no URL, it opens the questionnaire popup on the group's first question.
        /// </summary>
        public async Task GetSingleSurveyGroup()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (this._businessCode != null)
                        {
                            await this._businessCode.GetSingleSurveyGroupApi(async (resObj) =>
                            {
                                try
                                {
                                    var result = resObj as SurveyGroupModel;

                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (result != null)
                                        {
                                            if (result.HasReward == false)
                                            {
                                                if (result.Questions != null && result.Questions.Any())
                                                {
                                                    var Ques = result.Questions.FirstOrDefault();
                                                    if (string.IsNullOrWhiteSpace(result.Url))
                                                    {
                                                        // Only the first question is prepared here; the
                                                        // popup receives the whole group.
                                                        Ques.ShowQuest = true;

                                                        // For questions with this Flag code, the slider
                                                        // starts at Min and has Max minus Min items. For
                                                        // example, Min 1 and Max 10 start the slider at 1
                                                        // with 9 items. Both values must be present, since
                                                        // .Value is read on each.
                                                        if (Ques.Flag == 144145002)
                                                        {
                                                            Ques.CurrentSlideScore = Ques.Min.Value;
                                                            Ques.SlideScoreNumberOfItems = Ques.Max.Value - Ques.Min.Value;
                                                        }

                                                        QuestionnairePopup QuestionnairePopupPage = new QuestionnairePopup(result);
                                                        // Closing the popup runs QuesPage_Disappearing,
                                                        // which refreshes the points balance.
                                                        QuestionnairePopupPage.Disappearing += QuesPage_Disappearing;
                                                        // Passing false shows the popup without animation.
                                                        await this.Navigation.PushPopupAsync(QuestionnairePopupPage, false);
                                                    }
                                                }
                                            }
                                        }

                                        this.Showloading = false;
                                    });
                                    // This method never raises the loader itself, so these
                                    // assignments only clear one left up by another method. One
                                    // runs here right after posting, and one runs in the posted
                                    // block.
                                    this.Showloading = false;
                                }
                                catch (Exception ex)
                                {
                                    this.Showloading = false;
                                }
                            }, (objj) =>
                            {
                                // Failure clears the loader. The token lets the request be
                                // cancelled through CancelTokenSource.
                                this.Showloading = false;
                            }, CancelTokenSource.Token);
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    this.Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
                this.Showloading = false;
            }
        }

        /// <summary>
        /// Shows the cached balance at once and then asks the server for the current one.
        /// GetPointLoyalty writes the result back to the same setting, so the next read starts from
        /// it.
        /// </summary>
        private async void QuesPage_Disappearing(object sender, EventArgs e)
        {
            this.BalancePoint = Settings.GeneralAppPoint;
            await this.GetPointLoyalty();
        }

        /// <summary>
        /// Reads the loyalty balance and stores it both in BalancePoint and in
        /// Settings.GeneralAppPoint. A null or mistyped answer leaves both as they were.
        /// </summary>
        public async Task GetPointLoyalty()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (this._businessCode != null)
                        {
                            await this._businessCode.GetLoyaltyPointApi(async (resObj) =>
                            {
                                try
                                {
                                    var result = resObj as PointLoyaltyModel;

                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        if (result != null)
                                        {
                                            this.BalancePoint = result.Balance;
                                            Settings.GeneralAppPoint = this.BalancePoint;
                                        }
                                    });
                                    // This runs on the task's thread right after posting, so the
                                    // loader can clear before the new balance appears.
                                    this.Showloading = false;
                                }
                                catch (Exception ex)
                                {
                                    this.Showloading = false;
                                }
                            }, (objj) =>
                            {
                                this.Showloading = false;
                            }, CancelTokenSource.Token);
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    this.Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
                this.Showloading = false;
            }
        }

        /// <summary>
        /// Replaces the greeting list with a copy of the server's list. A null answer keeps the
        /// current list, including the default hello entry, while an empty list does replace it and
        /// leaves no greeting.
        /// </summary>
        public async Task GetSayHi()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (this._businessCode != null)
                        {
                            await this._businessCode.GetSayHiApi(async (resObj) =>
                            {
                                try
                                {
                                    var result = resObj as ObservableCollection<SayHiModel>;

                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (result != null)
                                        {
                                            this.SayHiData = new ObservableCollection<SayHiModel>(result);
                                        }

                                        this.Showloading = false;
                                    });

                                    this.Showloading = false;
                                }
                                catch (Exception ex)
                                {
                                    // Scheduling errors clear the loader and show a generic alert;
                                    // GetSingleSurveyGroup and GetPointLoyalty stay silent in the
                                    // same case.
                                    this.Showloading = false;

                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            }, (objj) =>
                            {
                                this.Showloading = false;
                            }, CancelTokenSource.Token);
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    this.Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
                this.Showloading = false;
            }
        }

        /// <summary>
        /// Called by the constructor's timer every five minutes as well as by other callers. When
        /// offline, each tick shows the no-connection alert again.
        /// </summary>
        public async Task GetNotiCount()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (this._businessCode != null)
                        {
                            await this._businessCode.GetNotificationCountApi(async (resObj) =>
                            {
                                try
                                {
                                    var result = resObj as NotificationCountModel;

                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (result != null)
                                        {
                                            // The badge takes IsNotRead from the answer; a null
                                            // answer keeps the last count.
                                            this.NotiCount = result.IsNotRead;
                                        }

                                        this.Showloading = false;
                                    });

                                    this.Showloading = false;
                                }
                                catch (Exception ex)
                                {
                                    this.Showloading = false;

                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            }, (objj) =>
                            {
                                this.Showloading = false;
                            }, CancelTokenSource.Token);
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    this.Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
                this.Showloading = false;
            }
        }

        /// <summary>
        /// Loads the user profile and copies it into the shared Settings store, which
        /// CheckAnyTelemedAppAvailable and other screens read. It also fills IdCard and HasBauCate
        /// and gives the tracker the user id. A null answer shows a generic alert instead.
        /// </summary>
        public async Task GetUserInfo()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (this._businessCode != null)
                        {
                            await this._businessCode.GetUserInfoApi(async (resObj) =>
                            {
                                try
                                {
                                    var res = resObj as UserInfoResponseModel;

                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (res != null)
                                        {
                                            this.Showloading = false;

                                            Settings.GeneralFirstName = res.firstNameTH;
                                            Settings.GeneralLastName = res.lastNameTH;
                                            Settings.GeneralEnglishName = res.firstNameEN;
                                            // Dates are stored as their ToString text, which
                                            // follows the current culture.
                                            Settings.GeneralBirthDate = res.birthDate.ToString();
                                            Settings.GeneralCreatedDate = res.createdDate.ToString();
                                            Settings.GeneralFacebookId = res.facebookID;
                                            Settings.GeneralLineId = res.lineID;
                                            Settings.GeneralNationality = res.nationality;

                                            // The text form matters: CheckAnyTelemedAppAvailable
                                            // compares GeneralPolicyStatus with "True", which is
                                            // how a true value prints.
                                            Settings.GeneralPolicyStatus = res.policyStatus.ToString();

                                            // GeneralUserPolicy uses the same "HavePolicy" text
                                            // that the constructor compares Constants.Policy
                                            // against.
                                            if (res.policyStatus == true)
                                            {
                                                Settings.GeneralUserPolicy = "HavePolicy";
                                            }
                                            else
                                            {
                                                Settings.GeneralUserPolicy = "NotYetHavePolicy";
                                            }

                                            Settings.GeneralPhoneNumber = res.mobileNo;
                                            this.IdCard = res.idCardNo;
                                            Settings.GeneralGender = res.gender;
                                            Settings.GeneralSureNameEnglish = res.lastNameEN;
                                            Settings.GeneralEmailAddress = res.email;
                                            Settings.GeneralPhoneNumber = res.mobileNo;
                                            // Setting GeneralUserId to "true" lets
                                            // CheckAnyTelemedAppAvailable take its second branch
                                            // even before the terms are accepted.
                                            Settings.GeneralUserId = "true";
                                            Settings.GeneralMemberNo = res.memberNo;
                                            Settings.GeneralHasBauCategory = res.HasBauCategory;
                                            this.HasBauCate = Settings.GeneralHasBauCategory;
                                            Settings.GeneralIsTopUp = res.isTopUp;

                                            // The output of Utils.Decode on the stored access
                                            // token is parsed as a JSON object of strings and
                                            // searched for the "UserID" key. If no key matches,
                                            // FirstOrDefault gives a default pair and the stored
                                            // id is null.
                                            Settings.GeneralAccessUserId = JsonConvert.DeserializeObject<Dictionary<string, string>>(Utils.Decode(Settings.GeneralAccessToken, null, true))
                                                                           .FirstOrDefault(x => x.Key.Equals("UserID")).Value;
                                            // The tracker is resolved again here rather than
                                            // through eventTracker, and it receives the id just
                                            // read.
                                            Xamarin.Forms.DependencyService.Get<IEventTracker>().SetUserId(Settings.GeneralAccessUserId);
                                        }
                                        else
                                        {
                                            this.Showloading = false;

                                            UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                                        }
                                    });
                                }
                                catch (Exception ex)
                                {
                                    this.Showloading = false;
                                }
                            }, (objj) =>
                            {
                                this.Showloading = false;
                            }, CancelTokenSource.Token);
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    this.Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
                this.Showloading = false;
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        /// <summary>
        /// Asks the server to verify the member by IdCard alone. Every other text field is blank,
        /// nationality is fixed to "Thai", typeVerify is fixed to "2", and birthDate is DateTime's
        /// default value. A verified answer that has a member number and no mismatch sets Verify
        /// and opens the upgrade popup with the card number.
        /// </summary>
        public async Task VerifyCustomerApi()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        // IdCard is copied before the call, so the request uses the value at this
                        // moment.
                        var idcard = this.IdCard;
                        if (this._businessCode != null)
                        {
                            await this._businessCode.MemberVerifyApi(new PolicyVerifyRequestModel
                            {
                                birthDate = new DateTime(),
                                email = string.Empty,
                                firstNameEN = string.Empty,
                                gender = string.Empty,
                                idCardNo = idcard,
                                lastNameEN = string.Empty,
                                middleNameEN = string.Empty,
                                mobileNo = string.Empty,
                                nationality = "Thai",
                                passportNo = string.Empty,
                                typeVerify = "2"
                            }, async (resObj) =>
                            {
                                try
                                {
                                    var res = resObj as PolicyVerifyResponseModel;

                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (res != null)
                                        {
                                            // All three checks must pass, and only a
                                            // MismatchStatus of exactly true fails the last one.
                                            // For example, VerifyStatus true, HasMemberNo true and
                                            // MismatchStatus false opens the popup.
                                            if (res.VerifyStatus == true && res.HasMemberNo == true && res.MismatchStatus != true)
                                            {
                                                this.Verify = true;

                                                UpgradeToCustomerPopup page = new UpgradeToCustomerPopup(this.IdCard);

                                                await this.Navigation.PushPopupAsync(page, false);
                                            }
                                            else
                                            {
                                                this.Verify = false;
                                            }

                                            this.Showloading = false;
                                        }
                                        else
                                        {
                                            this.Showloading = false;
                                        }
                                    });
                                }
                                catch (Exception ex)
                                {
                                    // Errors while scheduling hide the dialog service's loading
                                    // indicator rather than clearing Showloading.
                                    this.UserDialog.HideLoading();
                                }
                            }, (objj) =>
                            {
                                // A failed call counts as not verified.
                                this.Verify = false;
                                this.Showloading = false;
                            }, CancelTokenSource.Token);
                        }
                    }).ConfigureAwait(false);
                    // This runs once the task finishes, which can be before the posted block has
                    // run, so the loader may drop before the popup appears.
                    this.Showloading = false;
                }
                else
                {
                    this.Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
                this.Showloading = false;
            }
        }

        /// <summary>
        /// Looks up consent records for "Telemed_1" and sets ConsentTelemedFlag when the list has
        /// at least one entry. It never sets the flag to false, so callers reset it first, as
        /// CheckAnyTelemedAppAvailable does. Being offline, a failure or an empty list leaves the
        /// flag unchanged, with no message.
        /// </summary>
        public async Task GetConsentAsync()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (this._businessCode != null)
                        {
                            await this._businessCode.GetConsentApi("Telemed_1", async (resObj) =>
                            {
                                try
                                {
                                    var response = resObj as ObservableCollection<ConsentDataResponseModel>;

                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        if (response != null && response.Any())
                                        {
                                            this.ConsentTelemedFlag = true;
                                        }
                                    });
                                }
                                catch (Exception ex)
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
        /// Loads the app version record. Only an answer with message "OK" and non-null content
        /// replaces AppVersionData; every other outcome, including no network, leaves it untouched
        /// and shows nothing.
        /// </summary>
        public async Task GetAppVersion()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (this._businessCode != null)
                        {
                            await this._businessCode.GetAppVersionApi((resObj) =>
                            {
                                try
                                {
                                    var requestList = resObj as AppVersionResponseModel;

                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (requestList != null && requestList.message == "OK" && requestList.content != null)
                                        {
                                            this.AppVersionData = requestList.content;
                                        }
                                    });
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

        ////Fitbit
        public async void FitbitConnect()
        {
            // Starts a Fitbit OAuth2 login for the "activity" scope. A successful login stores the
            // account in secure storage under "FitbitAccount" and starts a fetch of daily
            // summaries. A failed or cancelled login, or an error, clears Settings.GeneralFitBit.
            // The method is async void, so callers cannot await it, and setup exceptions are only
            // written to the console.
            try
            {
                // The requested token lifetime is 31536000 seconds, which is 365 days, and the
                // same value is passed again when the initial URL is built. ShowErrors is false,
                // so the Error handler below decides what happens on errors.
                this.oAuth2Authenticator = new OAuth2Authenticator("FITBIT_CLIENT_ID", "activity",
                                                                            new System.Uri("https://www.fitbit.com/oauth2/authorize"),
                                                                            new System.Uri("cignaanywhere://authorize/fitbit"),
                                                                            null)
                {
                    AllowCancel = true,
                    Title = "Fitbit Authenticate",
                    ShowErrors = false,
                    ClearCookiesBeforeLogin = false,
                    RequestParameters = new Dictionary<string, string>() { { "expires_in", "31536000" } }
                };

                await this.oAuth2Authenticator.GetInitialUrlAsync(new Dictionary<string, string>() { { "expires_in", "31536000" } });

                // The handlers are attached before the presenter starts the login, so the outcome
                // cannot arrive unobserved.
                this.oAuth2Authenticator.Completed += async (s, e) =>
                {
                    if (e.IsAuthenticated)
                    {
                        // Only an account with properties is saved. An authenticated answer
                        // without them changes nothing, not even the setting.
                        if (e.Account != null && e.Account.Properties != null)
                        {
                            await Helpers.SecureStorageAccountStore.SaveAsync(e.Account, "FitbitAccount");

                            // The summary fetch is started without being awaited.
                            global::LORVORIX.MobileCustomer.Fitbit.FitbitConnect.GetSummaryDailiesDataAsync();
                        }
                    }
                    else
                    {
                        Settings.GeneralFitBit = string.Empty;
                    }
                };

                this.oAuth2Authenticator.Error += async (s, e) =>
                {
                    Settings.GeneralFitBit = string.Empty;
                };

                // On iOS the authenticator is also put in a static holder, so it stays reachable
                // after this method returns.
                if (Device.RuntimePlatform == "iOS")
                {
                    Helpers.AuthenticationState.Authenticator = this.oAuth2Authenticator;
                }

                // The presenter shows the platform login UI and is kept in a field together with
                // the authenticator.
                this.presenter = new OAuthLoginPresenter();
                this.presenter.Login(this.oAuth2Authenticator);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Fetches the insurance page URL for the current language into WebSourceInsurance, using
        /// key "INSURE-TH" for Thai and "INSURE-EN" otherwise. A null answer or a blank URL stores
        /// "" instead. When offline or on an exception, it alerts and then pops the current page
        /// without animation, so it expects to run on a pushed page.
        /// </summary>
        public async Task GetWebSource()
        {
            try
            {
                this.Showloading = true;

                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (this._businessCode != null)
                        {
                            await this._businessCode.GetUrlConfig((resObj) =>
                            {
                                try
                                {
                                    var result = resObj as UrlConfigModel;

                                    // Every branch clears the loader, whatever the answer holds.
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        if (result != null)
                                        {
                                            if (!string.IsNullOrWhiteSpace(result?.Url))
                                            {
                                                this.Showloading = false;

                                                this.WebSourceInsurance = result.Url;
                                            }
                                            else
                                            {
                                                this.Showloading = false;
                                                this.WebSourceInsurance = "";
                                            }
                                        }
                                        else
                                        {
                                            this.Showloading = false;
                                            this.WebSourceInsurance = "";
                                        }
                                    });
                                }
                                catch (Exception ex)
                                {
                                    this.Showloading = false;
                                }
                            }, async (objj) =>
                            {
                                this.Showloading = false;
                            }, Settings.GeneralSelectedLanguage == "Thai" ? "INSURE-TH" : "INSURE-EN");
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    this.Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                    // The page is popped after the alert is dismissed, since it has nothing to
                    // show without a URL.
                    await this.Navigation.PopAsync(false);
                }
            }
            catch (Exception ex)
            {
                this.Showloading = false;
                await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                await this.Navigation.PopAsync(false);
            }
        }
    }
}
