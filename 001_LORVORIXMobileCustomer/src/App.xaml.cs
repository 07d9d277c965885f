/*
 * Startup and lifecycle for the app. The constructor builds the container, resolves services,
 * prepares stored settings (device id, language, user id, push topic) and picks the first page.
 * OnSleep stores a 15‑minute deadline that OnResume checks before sending the user to LoginPage.
 * App links from the OS and from the IDeepLink event follow the same path: GetAppVersion runs
 * first, then DeepLinks handles the link. GetAppVersion can set the shared isUpdate flag, and
 * every handler returns early once it is set.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Autofac;
using LORVORIX.MobileCustomer.BusinessCode;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Popup;
using LORVORIX.MobileCustomer.ServiceProviders;
using LORVORIX.MobileCustomer.Views.Landing;
using LORVORIX.MobileCustomer.Views.Login;
using LORVORIX.MobileCustomer.Views.Maintenance;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.FirebasePushNotification;
using Plugin.Multilingual;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#endregion

namespace LORVORIX.MobileCustomer
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : global::Xamarin.Forms.Application
    {
        IApiProvider _apiProvider;
        /// <summary>
        /// Static, so the container lasts for the process; each App construction replaces it.
        /// </summary>
        private static IContainer _container;
        protected readonly IBusinessCode _businessCode;
        protected readonly IDeepLink _deepLinkManager;
        /// <summary>
        /// Set true when the version check reports maintenance or a required update. Nothing in
        /// this class sets it back to false, so later resumes and links stay blocked.
        /// </summary>
        bool isUpdate = false;

        public App()
        {
            try
            {
                InitializeComponent();
                var appSetup = new AppSetup();

                // The two lookups below read from SimpleIoc.Default, not from this Autofac
                // container.
                _container = appSetup.CreateContainer();
                _businessCode = SimpleIoc.Default.GetInstance<IBusinessCode>();
                _deepLinkManager = SimpleIoc.Default.GetInstance<IDeepLink>();

                // Runs at every launch, so IdCardNo never survives from one session to the next.
                LORVORIX.MobileCustomer.Helpers.Settings.AppSettings.Remove("IdCardNo", null);

                // A blank device id is treated as a first run: the preferences group is cleared
                // and a new GUID is stored. Later launches keep that id.
                if (string.IsNullOrWhiteSpace(LORVORIX.MobileCustomer.Helpers.Settings.GeneralDeviceId))
                {
                    LORVORIX.MobileCustomer.Helpers.Settings.AppSettings.Clear("SolrarioPreferences");
                    // generate unique identification of device & save to device properties
                    LORVORIX.MobileCustomer.Helpers.Settings.GeneralDeviceId = Guid.NewGuid().ToString();
                }
                // First throws if no neutral culture's EnglishName contains the saved name, and
                // the outer catch handles it. For example, the saved value "Thai" matches the
                // neutral culture whose EnglishName is "Thai".
                if (LORVORIX.MobileCustomer.Helpers.Settings.GeneralSelectedLanguage != string.Empty)
                {
                    CrossMultilingual.Current.CurrentCultureInfo = CrossMultilingual.Current.NeutralCultureInfoList.ToList().First(element => element.EnglishName.Contains(LORVORIX.MobileCustomer.Helpers.Settings.GeneralSelectedLanguage));
                    AppResource.Culture = CrossMultilingual.Current.CurrentCultureInfo;
                }
                else
                {
                    // An empty saved language defaults to Thai, and that choice is stored for
                    // later launches.
                    LORVORIX.MobileCustomer.Helpers.Settings.GeneralSelectedLanguage = "Thai";
                    CrossMultilingual.Current.CurrentCultureInfo = CrossMultilingual.Current.NeutralCultureInfoList.ToList().First(element => element.EnglishName.Contains(LORVORIX.MobileCustomer.Helpers.Settings.GeneralSelectedLanguage));
                    AppResource.Culture = CrossMultilingual.Current.CurrentCultureInfo;
                }

                // A missing user id is recovered from the stored token. The output of Utils.Decode
                // is parsed as a JSON string-to-string map and the "UserID" entry is taken;
                // FirstOrDefault gives null if the key is absent. A parse error goes to the outer
                // catch.
                if (string.IsNullOrWhiteSpace(LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessUserId))
                    if (!string.IsNullOrWhiteSpace(LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken))
                        LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessUserId = JsonConvert.DeserializeObject<Dictionary<string, string>>(LORVORIX.MobileCustomer.Helpers.Utils.Decode(LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken, null, true)).FirstOrDefault(x => x.Key.Equals("UserID")).Value;

                // Subscribes when the setting is unset or exactly "true". Any other value, such as
                // "false", skips the subscription.
                if (string.IsNullOrWhiteSpace(LORVORIX.MobileCustomer.Helpers.Settings.GeneralOpenNotificationEnabled) || LORVORIX.MobileCustomer.Helpers.Settings.GeneralOpenNotificationEnabled == "true")
                {
                    CrossFirebasePushNotification.Current.Subscribe("general");
                }

                if (_deepLinkManager != null)
                {
                    // Detaching first means the handler is attached only once, even if App is
                    // built again against the same IDeepLink instance.
                    _deepLinkManager.OnLinkUri -= DeepLinkManager_OnLinkUri;
                }            
                _deepLinkManager.OnLinkUri += DeepLinkManager_OnLinkUri;

                // This flag chooses between the animated splash and going straight to LandingPage.
                if (!Constants.IsMainActivityReset)
                {
                    MainPage = new NavigationPage(new AnimateSplash());
                }
                else
                {
                    MainPage = new NavigationPage(new LandingPage());
                }
            }
            catch (Exception ex)
            {
                // Any startup failure ends here; an unset MainPage falls back to the splash.
                UserDialogs.Instance.Alert("Crash App.cs:" + ex.Message);
                // If the error came after MainPage was assigned, that page is kept.
                if (MainPage == null)
                    MainPage = new NavigationPage(new AnimateSplash());
            }
        }

        protected override void OnStart()
        {
            // Handle when your app starts
            AppCenter.Start("android={ANDROID_APP_SECRET};ios={IOS_APP_SECRET};", typeof(Analytics), typeof(Crashes));
            // Location tracking starts only on iOS, through the platform service registered with
            // DependencyService.
            if (Xamarin.Forms.Device.OS == TargetPlatform.iOS)
            {
                DependencyService.Get<ILocationTrack>().Location_Track();
            }
        }

        /// <summary>
        /// The deadline is in UTC. For example, sleeping at 10:00 gives 10:15; resuming at 10:16
        /// makes the comparison in OnResume negative, so LoginPage is shown.
        /// </summary>
        protected override void OnSleep()
        {
            // Handle when your app sleeps
            LORVORIX.MobileCustomer.Helpers.Settings.GeneralAppTimeOut = DateTime.UtcNow.AddMinutes(15);
        }

        protected override async void OnResume()
        {
            // Handle when your app resumes
            await GetAppVersion();
            // A maintenance or forced-update result blocks the timeout check.
            if (isUpdate)
                return;
            // The timeout check is skipped while the root page is LandingPage. Pages are compared
            // by type name.
            if (MainPage.Navigation.NavigationStack.First().GetType().Name != nameof(LandingPage))
                if (DateTime.Compare(LORVORIX.MobileCustomer.Helpers.Settings.GeneralAppTimeOut, DateTime.UtcNow) < 0)
                {
                    // Stops a second LoginPage from being stacked when the user is already on one.
                    if (MainPage.Navigation.NavigationStack.Last().GetType().Name != nameof(LoginPage))
                        await MainPage.Navigation.PushAsync(new LoginPage(true));
                }
        }

        /// <summary>
        /// Errors from the version check or link handling are swallowed, so the base method always
        /// runs.
        /// </summary>
        protected override async void OnAppLinkRequestReceived(Uri uri)
        {
            try
            {
                await GetAppVersion();
                if (isUpdate)
                    return;
                await DeepLinks.DeelLinkManager(uri);
            }
            catch { }
            base.OnAppLinkRequestReceived(uri);
        }

        /// <summary>
        /// Links raised by the IDeepLink service go through the same version gate as OS app links,
        /// but there is no base call here.
        /// </summary>
        async void DeepLinkManager_OnLinkUri(object source, DeepLinkEventArgs e)
        {
            try
            {
                await GetAppVersion();
                if (isUpdate)
                    return;
                await DeepLinks.DeelLinkManager(e.Uri);
            }
            catch { }
        }

        /// <summary>
        /// Does nothing when offline, and isUpdate is unchanged then. The API call runs through
        /// Task.Run off the calling thread; ConfigureAwait(false) means the continuation does not
        /// return to the caller's context. All exceptions are swallowed.
        /// </summary>
        public async Task GetAppVersion()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            // Only the first callback acts on the response; the second returns
                            // without doing anything.
                            await _businessCode.GetAppVersionApi(async (resObj) =>
                            {
                                try
                                {
                                    // Queued to the UI thread because the work touches MainPage
                                    // and the popup stack. It runs after this callback has
                                    // returned.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (resObj is AppVersionResponseModel response)
                                        {
                                            // Only a response with message "OK" and non-null
                                            // content has any effect. Maintenance is checked
                                            // first, so it wins when both maintenance and isUpdate
                                            // are true.
                                            if (response.message == "OK")
                                            {
                                                if (response.content != null)
                                                {
                                                    if (response.content.maintenance)
                                                    {
                                                        isUpdate = true;
                                                        // Replaces the whole navigation stack with a new
                                                        // root at MaintenancePage, unless the top page is
                                                        // already MaintenancePage.
                                                        if (MainPage.Navigation.NavigationStack.Last().GetType().Name != nameof(MaintenancePage))
                                                            Application.Current.MainPage = new NavigationPage(new MaintenancePage());
                                                    }
                                                    else if (response.content.isUpdate)
                                                    {
                                                        isUpdate = true;
                                                        // If the update popup is already on top, nothing is
                                                        // pushed. Other open popups are closed before the
                                                        // update popup is pushed.
                                                        if (PopupNavigation.Instance.PopupStack.Any())
                                                        {
                                                            if (PopupNavigation.Instance.PopupStack.Last().GetType().Name != nameof(AppVersionPopupPage))
                                                            {
                                                                await PopupNavigation.Instance.PopAllAsync(true);
                                                                AppVersionPopupPage appVersionPopupPage = new AppVersionPopupPage();
                                                                await MainPage.Navigation.PushPopupAsync(appVersionPopupPage);
                                                            }
                                                        }


                                                        else
                                                        {
                                                            // With no popups open, the update popup is pushed
                                                            // directly.
                                                            AppVersionPopupPage appVersionPopupPage = new AppVersionPopupPage();
                                                            await MainPage.Navigation.PushPopupAsync(appVersionPopupPage);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    });
                                }
                                catch (Exception)
                                {
                                }
                                return;
                            }, (objj) =>
                            {
                                return;
                            });
                        }
                        return;
                    }).ConfigureAwait(false);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
