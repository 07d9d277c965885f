/*
 * Runs the landing screen. The constructor binds a view model, zeroes the stored daily step and
 * calorie totals when the saved date is from an earlier day, enlarges controls on Android tablets,
 * and starts a 500 ms poll that opens hospital search after an activity reset. Each time the page
 * appears it fetches app version data first, and either replaces the app with a maintenance page
 * or shows an update popup and stops there. Otherwise it loads news and banners only if they are
 * not yet loaded. For users with an access id it listens for advertising ids. OnDisappearing
 * cancels the view model's token source and removes that listener.
 */
using System;
using System.Linq;
using System.Threading;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interface;
using LORVORIX.MobileCustomer.Popup;
using LORVORIX.MobileCustomer.Views.Maintenance;
using LORVORIX.MobileCustomer.Views.SearchHospital;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Landing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LandingPage : ContentPage, INavigationActionBarConfig
    {
        protected LandingPageVM landingPageVM;
        private AppVersionPopupPage _appVersionPopupPage;
        private int _currentIndex;
        private int BannerImageCount;
        private Login.StoppableTimer _stoppableTimer;

        public int AnimationStyle { get; set; }

        public LandingPage()
        {
            InitializeComponent();
            AnimationStyle = -1;
            landingPageVM = new LandingPageVM(Navigation);
            BindingContext = landingPageVM;
            Settings.GeneralThisPage = "LandingPage";

            // Only the date parts are compared. A value saved earlier today keeps the totals,
            // while one saved yesterday at 23:59 resets them the first time the page is built
            // today.
            DateTime savedBandDataDate = Settings.SaveBandDataDate;
            if (savedBandDataDate.Date < DateTime.Now.Date)
            {
                Settings.SaveBandDataDate = DateTime.Now;
                Settings.GeneralTotalStepsCount = "0";
                Settings.GeneralTotalCalories = "0";
            }

            FindHospital.Text = AppResource.LabelFindHospitalLanding;
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);

            // The callback returns true, so polling continues, until IsMainActivityReset and
            // GettingLocation are both set. It then clears the reset flag, pushes
            // SearchHospitalPage with a null argument, and returns false so the timer stops.
            Device.StartTimer(TimeSpan.FromMilliseconds(500), () =>
            {
                if (Constants.IsMainActivityReset)
                {
                    if (Constants.GettingLocation)
                    {
                        Constants.IsMainActivityReset = false;
                        Navigation.PushAsync(new SearchHospitalPage(null));
                        return false;
                    }
                    return true;
                }
                return true;
            });

            // Other platforms and phones keep the sizes set in XAML.
            if (Device.RuntimePlatform == Device.Android && Device.Idiom == TargetIdiom.Tablet)
            {
                Rowlogo.Height = 100;
                logo.WidthRequest = 130;
                logo.HeightRequest = 100;
                logo.Margin = new Thickness(20, 0, 0, 0);
                LabelEN.FontSize = 30;
                RegisterOrLogin.FontSize = 30;
                FindHospital.FontSize = 30;
                Path1.WidthRequest = 20;
                Path1.HeightRequest = 20;
                Path2.WidthRequest = 20;
                Path2.HeightRequest = 20;
                imgContact.WidthRequest = 30;
                imgContact.HeightRequest = 30;
                LabelContact.FontSize = 22;
                imgPromotion.WidthRequest = 30;
                imgPromotion.HeightRequest = 30;
                LabelPromotion.FontSize = 22;
                imgMessage.WidthRequest = 30;
                imgMessage.HeightRequest = 30;
                LabelMessage.FontSize = 22;
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // A new source is created on every appearance, because OnDisappearing cancels the
                // previous one and a cancelled source cannot be reused.
                landingPageVM.CancelTokenSource = new CancellationTokenSource();
                await landingPageVM.GetAppVersion();

                // When no version data came back, both the maintenance and update checks are
                // skipped and loading continues.
                if (landingPageVM.AppVersionData != null)
                {
                    if (landingPageVM.AppVersionData.maintenance)
                    {
                        landingPageVM.Showloading = false;
                        // Replacing MainPage discards the current navigation stack, so the
                        // remaining setup is not run.
                        Application.Current.MainPage = new NavigationPage(new MaintenancePage());
                        return;
                    }

                    if (landingPageVM.AppVersionData.isUpdate)
                    {
                        landingPageVM.Showloading = false;
                        _appVersionPopupPage = new AppVersionPopupPage();
                        // No news or banners are loaded while the update popup is shown.
                        await Navigation.PushPopupAsync(_appVersionPopupPage, true);
                        return;
                    }
                }

                // News is fetched only while the view model holds none. A pending deep link clears
                // its flag instead, so news is skipped for that appearance.
                if (landingPageVM.NewsPopupData == null)
                {
                    if (!Constants.DeeplinkFlag)
                    {
                        await landingPageVM.GetNewsPopupApi();
                    }
                    else
                    {
                        Constants.DeeplinkFlag = false;
                    }
                }

                // A null or empty banner list triggers a fetch, so an empty result is retried on
                // the next appearance.
                if (landingPageVM.BannerImageList == null || !landingPageVM.BannerImageList.Any())
                {
                    await landingPageVM.GetBannerImage();
                }

                Constants.IsLandingPage = true;
                Constants.NavigatoToLandingAndHomepageCustomerPage = string.Empty;

                if (!string.IsNullOrWhiteSpace(Settings.GeneralAccessUserId))
                {
                    MessagingCenter.Subscribe<object, string>(this, "AdvertiseId", (sender, arg) =>
                    {
                        // The ids are compared case-insensitively through ToUpper. A blank id, the
                        // stored id and the empty GUID string are not sent.
                        if (!string.IsNullOrWhiteSpace(arg) && arg.ToUpper() != Settings.GeneralAdvertiseId.ToUpper())
                        {
                            if (arg != Guid.Empty.ToString())
                            {
                                landingPageVM.SendAdvertiseId(arg);
                            }
                        }
                    });
                    landingPageVM._advertiseIdManager.GetAdvertiseId();
                }
            }
            catch (Exception)
            {
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            try
            {
                // Cancelling lets view model calls that use this token stop once the page is left.
                landingPageVM.CancelTokenSource.Cancel();
                Constants.IsLandingPage = true;
                if (_stoppableTimer != null)
                {
                    _stoppableTimer.Stop();
                }
                // This removes the handler added in OnAppearing, so repeated appearances do not
                // stack duplicate handlers.
                MessagingCenter.Unsubscribe<object, string>(this, "AdvertiseId");
            }
            catch
            {
            }
        }
    }
}
