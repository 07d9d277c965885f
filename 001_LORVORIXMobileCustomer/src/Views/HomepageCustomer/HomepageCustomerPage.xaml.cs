/*
 * Runs the customer home screen: each time it appears it checks the app version status, loads the
 * profile picture, pulls step and calorie totals from whichever fitness source is linked, and
 * refreshes notifications, points and user details through the view model. Most values flow one
 * way, from Settings into the view model, and SetDefaultData rebuilds the menu grid and greeting
 * from Settings both before and after the network calls. MessagingCenter subscriptions let
 * platform code push step, calorie, Fitbit and notification updates later. Tapping a menu tile
 * maps its label to a tracking event and a navigation target.
 */
namespace LORVORIX.MobileCustomer.Views.HomepageCustomer
{
    #region NameSpaces

    using LORVORIX.MobileCustomer.Popup;
    using DLToolkit.Forms.Controls;
    using FFImageLoading.Svg.Forms;
    using FFImageLoading.Transformations;
    using GoogleFitInterfaces;
    using Helpers;
    using Interfaces;
    using Rg.Plugins.Popup.Extensions;
    using Rg.Plugins.Popup.Services;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;
    using Utility;
    using Xamarin.Forms;
    using Xamarin.Forms.PlatformConfiguration;
    using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
    using Application = Xamarin.Forms.Application;
    using ListView = Xamarin.Forms.ListView;
    using NavigationPage = Xamarin.Forms.NavigationPage;
    using Xamarin.Forms.Xaml;

    #endregion NameSpaces

    /// <summary>
    /// Represents the Home Page Customer page.
    /// </summary>
    /// <seealso cref="global::Xamarin.Forms.ContentPage" />
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomepageCustomerPage : ContentPage
    {
        /// <summary>
        /// Passed to the My Account and Settings pages so they know they were opened from the home
        /// screen.
        /// </summary>
        public string Pagetype = "HomePage";
        //Common
        protected HomepageCustomerPageVM homepageCustomerPageVM;
        protected ProspectPopup _prospectPopup;
        LocationNoPopup LocationNoPopupPage;
        InsurancePopup InsurancePopupPage;
        LocationServicePopup LocationServicePopupPage;
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HomepageCustomerPage"/> class.
        /// </summary>
        public HomepageCustomerPage()
        {
            this.InitializeComponent();
            // The view model receives this page's Navigation so its own commands can push pages on
            // the same stack.
            this.homepageCustomerPageVM = new HomepageCustomerPageVM(this.Navigation);
            this.BindingContext = homepageCustomerPageVM;
            // Android tablets get wider side margins on the step grid and pull the points text
            // upward; every other platform and idiom keeps the XAML layout.
            if (Device.RuntimePlatform == "Android" && Device.Idiom == TargetIdiom.Tablet)
            {
                this.gridstep.Margin = new Thickness(20, 0, 20, 0);
                this.GroupPointText.Margin = new Thickness(0, -80, 0, 0);
            }

            // Keeps iOS content inside the safe area, clear of the notch and home indicator.
            this.On<iOS>().SetUseSafeArea(true);
            Constants.IsUserLogin = true;
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // A fresh token source is created on every appearance, so cancelling it below only
                // affects work started by this visit.
                homepageCustomerPageVM.CancelTokenSource = new System.Threading.CancellationTokenSource();
                await homepageCustomerPageVM.GetAppVersion();
                if (homepageCustomerPageVM.AppVersionData != null)
                {
                    // Maintenance takes priority over an update notice; either one cancels the
                    // token and returns before any data loading, leaving the rest of the page
                    // unloaded.
                    if (homepageCustomerPageVM.AppVersionData.maintenance)
                    {
                        homepageCustomerPageVM.Showloading = false;
                        // Replaces the whole root page rather than pushing, so the user cannot
                        // navigate back to the home screen.
                        Application.Current.MainPage = new NavigationPage(new Maintenance.MaintenancePage());
                        homepageCustomerPageVM.CancelTokenSource.Cancel();
                        return;

                    }
                    else if (homepageCustomerPageVM.AppVersionData.isUpdate)
                    {
                        homepageCustomerPageVM.Showloading = false;
                        // Any open popups are closed first so the update popup is the only one on
                        // the stack.
                        if (PopupNavigation.Instance.PopupStack.Any())
                        {
                            await PopupNavigation.Instance.PopAllAsync(true);
                        }
                        Popup.AppVersionPopupPage page = new AppVersionPopupPage();
                        await this.Navigation.PushPopupAsync(page, true);
                        homepageCustomerPageVM.CancelTokenSource.Cancel();
                        return;
                    }
                }

                // An empty stored picture falls back to a bundled image chosen by gender; a
                // missing gender is treated like "F", so only a non-empty value other than "F",
                // such as "M", gives BoyProfile.png.
                if (Settings.GeneralProfilePic == string.Empty)
                {
                    if (string.IsNullOrEmpty(Settings.GeneralGender) || Settings.GeneralGender == "F")
                    {
                        homepageCustomerPageVM.homeProPic = ImageSource.FromFile("homeprofile.png");
                    }
                    else
                    {
                        homepageCustomerPageVM.homeProPic = ImageSource.FromFile("BoyProfile.png");
                    }
                }
                else
                {
                    // A non-empty setting is decoded as Base64 image data; a failure here is
                    // caught below and gives the gender fallback instead.
                    homepageCustomerPageVM.homeProPic = LORVORIX.MobileCustomer.Utility.Utility.GetImageFromBase64(Settings.GeneralProfilePic);
                }
            }
            catch
            {
                if (string.IsNullOrEmpty(Settings.GeneralGender) || Settings.GeneralGender == "F")
                {
                    homepageCustomerPageVM.homeProPic = ImageSource.FromFile("homeprofile.png");
                }
                else
                {
                    homepageCustomerPageVM.homeProPic = ImageSource.FromFile("BoyProfile.png");
                }
            }

            if (Device.OS.Equals(TargetPlatform.iOS))
            {
                Constants.NavigatoToLandingAndHomepageCustomerPage = "HomePage";
            }

            // A non-empty Google Fit or HealthKit setting counts as linked; with neither set this
            // whole block is skipped.
            if (Settings.GeneralGoogleFit != string.Empty || Settings.GeneralHelathKit != string.Empty)
            {
                if (Device.OS == TargetPlatform.Android)
                {
                    // On Android the refresh is requested by message, and the view model shows the
                    // stored totals immediately; newer values can arrive later through the
                    // StepCounter and CaloriesCounter subscriptions.
                    MessagingCenter.Send(string.Empty, "GoogleFitMethod");
                    homepageCustomerPageVM.StepCount = Settings.GeneralTotalStepsCount;
                    homepageCustomerPageVM.Calories = Settings.GeneralTotalCalories;
                }
                else
                {
                    // On iOS health data is only requested once a step total has already been
                    // stored.
                    if (Settings.GeneralTotalStepsCount != string.Empty)
                    {
                        DependencyService.Get<IEventCounter>().GetHealthData();
                        homepageCustomerPageVM.StepCount = Settings.GeneralTotalStepsCount;
                        homepageCustomerPageVM.Calories = Settings.GeneralTotalCalories;
                    }
                }
            }
            // Unsubscribing first keeps one handler per message, instead of adding another one on
            // every appearance of the page.
            MessagingCenter.Unsubscribe<MainPage, string>(this, "StepCounter");
            MessagingCenter.Subscribe<MainPage, string>(this, "StepCounter", (sender, arg) =>
            {
                // The linked check runs when the message arrives, so updates are ignored once both
                // settings have been cleared.
                if (Settings.GeneralGoogleFit != string.Empty || Settings.GeneralHelathKit != string.Empty)
                {
                    homepageCustomerPageVM.StepCount = arg;
                }
            });

            MessagingCenter.Unsubscribe<MainPage, string>(this, "CaloriesCounter");
            MessagingCenter.Subscribe<MainPage, string>(this, "CaloriesCounter", (sender, arg) =>
            {
                if (Settings.GeneralGoogleFit != string.Empty || Settings.GeneralHelathKit != string.Empty)
                {
                    homepageCustomerPageVM.Calories = arg;
                }
            });

            MessagingCenter.Unsubscribe<MainPage, string>(this, "RecevieFIT_HelthKitData");
            MessagingCenter.Subscribe<MainPage, string>(this, "RecevieFIT_HelthKitData", async (sender, arg) =>
            {

                // The message text is shown in an alert, marshalled to the UI thread because the
                // sender may publish from a background thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    DisplayAlert("Message", arg, "OK");
                });
            });

            // The count is loaded once now; afterwards any "GetNotiCount" message from a string
            // sender reloads it on the main thread.
            await homepageCustomerPageVM.GetNotiCount();
            MessagingCenter.Unsubscribe<string>(this, "GetNotiCount");
            MessagingCenter.Subscribe<string>(this, "GetNotiCount", (sender) =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await homepageCustomerPageVM.GetNotiCount();
                });
            });

            if (Settings.GeneralGarminFit != string.Empty)
            {
                // After the Garmin daily summary call completes, the stored totals are copied into
                // the view model.
                await GarminHealthApi.GarminConnect.GetSummaryDailiesDataAsync();
                homepageCustomerPageVM.StepCount = Settings.GeneralTotalStepsCount;
                homepageCustomerPageVM.Calories = Settings.GeneralTotalCalories;
            }

            if (Settings.GeneralFitBit != string.Empty)
            {
                // The Fitbit handler is only registered while a Fitbit setting exists, and it runs
                // the view model's FitbitConnect on the UI thread.
                MessagingCenter.Unsubscribe<string, string>(this, "FitbitConnect");
                MessagingCenter.Subscribe<string, string>(this, "FitbitConnect", async (sender, arg) =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        homepageCustomerPageVM.FitbitConnect();
                    });

                });
                await Fitbit.FitbitConnect.GetSummaryDailiesDataAsync();
                homepageCustomerPageVM.StepCount = Settings.GeneralTotalStepsCount;
                homepageCustomerPageVM.Calories = Settings.GeneralTotalCalories;
            }

            // Totals are saved when either value differs from "0"; for example steps "0" and
            // calories "12" still save, and only both equal to "0" skips the call.
            if (homepageCustomerPageVM.StepCount != "0" || homepageCustomerPageVM.Calories != "0")
            {
                await homepageCustomerPageVM.SaveUserStepCal();
            }

            // The first call shows stored points, totals, menu and name before the slower network
            // calls; the call at the end shows them again after those calls have run.
            this.SetDefaultData();
            Settings.GeneralAppPoint = homepageCustomerPageVM.BalancePoint;
            await homepageCustomerPageVM.GetWebSource();
            await homepageCustomerPageVM.GetUserInfo();

            // The customer check only runs for users whose nationality is "thai" in any letter
            // case, who have no policy and no member number.
            if (Settings.GeneralNationality.ToLower() == "thai" && Settings.GeneralUserPolicy == "NotYetHavePolicy" && Settings.GeneralMemberNo == string.Empty)
            {
                await homepageCustomerPageVM.VerifyCustomerApi();
            }
            await homepageCustomerPageVM.GetSayHi();
            await homepageCustomerPageVM.GetPointLoyalty();
            this.SetDefaultData();
        }

        /// <summary>
        /// Rebuilds the page's display state purely from Settings, so it can be called any number
        /// of times and always reflects the current stored values.
        /// </summary>
        private void SetDefaultData()
        {
            homepageCustomerPageVM.BalancePoint = Settings.GeneralAppPoint;
            // Empty stored totals become "0", which is the value the save check in OnAppearing
            // treats as nothing to send.
            homepageCustomerPageVM.StepCount = Settings.GeneralTotalStepsCount == string.Empty ? "0" : Settings.GeneralTotalStepsCount;
            homepageCustomerPageVM.Calories = Settings.GeneralTotalCalories == string.Empty ? "0" : Settings.GeneralTotalCalories;

            // Members get the menu with Care Card and Claim tiles: either status "True", or status
            // "False" with a member number. Any other status, including an empty one, gets the
            // prospect menu below.
            if (Settings.GeneralPolicyStatus == "True" || (Settings.GeneralPolicyStatus == "False" && Settings.GeneralMemberNo != string.Empty))
            {
                this.HomeflowListView.FlowItemsSource = new List<HomeList>
                {
                    new HomeList { img = "plustwo.png", ImgLabel = AppResource.LabelFindHospitalInApp, SubText = AppResource.LabelHospitals, IsFrameVisible=true },
                    new HomeList { img = "usernotetwo.png", ImgLabel = AppResource.LabelCareCardCareCard, SubText = AppResource.LabelCareCardCoverage,IsFrameVisible=true },
                    new HomeList { img = "Onlinetwo.png", ImgLabel = AppResource.LabelClaim,IsFrameVisible=true },
                    new HomeList { img = "circlecrown.png", ImgLabel = AppResource.LabelActivitiesActivities, SubText = AppResource.LabelActivitiesChallenges,IsFrameVisible=true },
                    new HomeList { img = "giftorg.png", ImgLabel = AppResource.LabelGiftBox, IsFrameVisible=true },
                    new HomeList { img = "trolly.png", ImgLabel = AppResource.LabelBuyInsuranceInApp, SubText = AppResource.LabelBuyInsurance,IsFrameVisible=true },
                    new HomeList { img = "telemed.png", ImgLabel = AppResource.txtTelemedServiceVirtual, SubText = AppResource.txtTelemedServiceHealthcare,IsFrameVisible=true },
                    new HomeList { img = "articleactive.png", ImgLabel = AppResource.LabelWellness,IsFrameVisible=true },
                    new HomeList { img = "heartbeattwo.png", ImgLabel = AppResource.LabelWhatsNew, IsFrameVisible=true }
                };
            }
            else
            {
                // The prospect menu drops Care Card and Claim, adds My Account and Setting, and
                // orders the tiles differently, but still has nine entries.
                this.HomeflowListView.FlowItemsSource = new List<HomeList>
                {
                    new HomeList { img = "plustwo.png", ImgLabel = AppResource.LabelFindHospitalInApp, SubText = AppResource.LabelHospitals,IsFrameVisible=true },
                    new HomeList { img = "trolly.png", ImgLabel = AppResource.LabelBuyInsuranceInApp, SubText = AppResource.LabelBuyInsurance ,IsFrameVisible=true},
                    new HomeList { img = "telemed.png", ImgLabel = AppResource.txtTelemedServiceVirtual, SubText = AppResource.txtTelemedServiceHealthcare,IsFrameVisible=true },
                    new HomeList { img = "circlecrown.png", ImgLabel = AppResource.LabelActivitiesActivities, SubText = AppResource.LabelActivitiesChallenges,IsFrameVisible=true },
                    new HomeList { img = "giftorg.png", ImgLabel = AppResource.LabelGiftBox, IsFrameVisible=true },
                    new HomeList { img = "heartbeattwo.png", ImgLabel = AppResource.LabelWhatsNew, IsFrameVisible=true },
                    new HomeList { img = "articleactive.png", ImgLabel = AppResource.LabelWellness,IsFrameVisible=true },
                    new HomeList { img = "userdiaryblue.png", ImgLabel = AppResource.LabelMyAccount, IsFrameVisible=true },
                    new HomeList { img = "settingblue.png", ImgLabel = AppResource.LabelSetting , IsFrameVisible=true}
                };
            }

            // With Thai selected, the Thai first and last names are preferred and the English
            // names are only a fallback. Every Thai result starts with a fixed Thai prefix.
            if (Settings.GeneralSelectedLanguage == "Thai")
            {
                if (!string.IsNullOrEmpty(Settings.GeneralFirstName) && !string.IsNullOrEmpty(Settings.GeneralLastName) && !string.IsNullOrEmpty(Settings.GeneralEnglishName) && !string.IsNullOrEmpty(Settings.GeneralSureNameEnglish))
                {
                    homepageCustomerPageVM.UserName = "คุณ" + Settings.GeneralFirstName + " " + Settings.GeneralLastName;
                }
                else if (!string.IsNullOrEmpty(Settings.GeneralFirstName) || !string.IsNullOrEmpty(Settings.GeneralLastName))
                {
                    homepageCustomerPageVM.UserName = "คุณ" + Settings.GeneralFirstName + " " + Settings.GeneralLastName;
                }
                else if (!string.IsNullOrEmpty(Settings.GeneralEnglishName) || !string.IsNullOrEmpty(Settings.GeneralSureNameEnglish))
                {
                    // Reached only when both Thai names are empty; if every name is empty,
                    // UserName keeps its previous value.
                    homepageCustomerPageVM.UserName = "คุณ" + Settings.GeneralEnglishName + " " + Settings.GeneralSureNameEnglish;
                }
            }
            else
            {
                // Any other language prefers the English names and falls back to the Thai-script
                // names. Because the parts are joined with a space, only a surname gives a leading
                // space in the result.
                if (!string.IsNullOrEmpty(Settings.GeneralEnglishName) && !string.IsNullOrEmpty(Settings.GeneralSureNameEnglish) && !string.IsNullOrEmpty(Settings.GeneralFirstName) && !string.IsNullOrEmpty(Settings.GeneralLastName))
                {
                    homepageCustomerPageVM.UserName = Settings.GeneralEnglishName + " " + Settings.GeneralSureNameEnglish;
                }
                else if (!string.IsNullOrEmpty(Settings.GeneralEnglishName) || !string.IsNullOrEmpty(Settings.GeneralSureNameEnglish))
                {
                    homepageCustomerPageVM.UserName = Settings.GeneralEnglishName + " " + Settings.GeneralSureNameEnglish;
                }
                else if (!string.IsNullOrEmpty(Settings.GeneralFirstName) || !string.IsNullOrEmpty(Settings.GeneralLastName))
                {
                    homepageCustomerPageVM.UserName = Settings.GeneralFirstName + " " + Settings.GeneralLastName;
                }
            }
        }

        /// <summary>
        /// Asks HealthKit for permission through a callback and, only when it is granted, fetches
        /// the step total.
        /// </summary>
        private void FetchHealthData()
        {
            var tasks = new List<Task>();
            DependencyService.Get<IHealthKit>().GetHealthPermissionAsync(result =>
            {
                if (result)
                {
                    DependencyService.Get<IHealthKit>().FetchSteps(totalSteps =>
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // The step total is rounded down before display, so 1234.7 steps shows
                            // as "1234"; the update is posted to the UI thread because the
                            // callback may arrive on another thread.
                            homepageCustomerPageVM.StepCount = Math.Floor(totalSteps).ToString() ?? "";
                        });
                    });
                }
            });
        }
        /// <summary>
        /// Clearing the selection raises this event again with a null item, which the early return
        /// ignores; it also lets the same tile be selected twice in a row.
        /// </summary>
        private async void HomeflowListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
                return;

            ((ListView)sender).SelectedItem = null;
        }
        private void HomeflowListView_Refreshing(object sender, EventArgs e)
        {

        }
        private async void HomeflowListView_FlowItemTapped(object sender, ItemTappedEventArgs e)
        {

        }

        /// <summary>
        /// Tiles are identified by label. Each label is compared with an English literal and with
        /// the localized resource, so a tile still matches when the text comes from resources in
        /// another language.
        /// </summary>
        private async void HomeItem_Tapped(object sender, EventArgs e)
        {
            // The tapped Grid's binding context is the HomeList entry built in SetDefaultData.
            HomepageCustomerPage.HomeList item = (sender as Grid).BindingContext as HomepageCustomerPage.HomeList;

            // These are separate if statements rather than else-if, so every label test runs on
            // each tap; only the branch whose label matches does anything.
            if (item.ImgLabel == "My Account" || item.ImgLabel == AppResource.LabelMyAccount)
            {
                homepageCustomerPageVM.eventTracker.SendEvent("profile", null);
                await this.Navigation.PushAsync(new MyAccount.MyAccountPage(Pagetype));
            }

            if (item.ImgLabel == "Claim" || item.ImgLabel == AppResource.LabelClaim)
            {
                homepageCustomerPageVM.eventTracker.SendEvent("claim_menu", null);
                await this.Navigation.PushAsync(new Claim.ClaimPage());
            }

            if (item.ImgLabel == "Care Card" || item.ImgLabel == AppResource.LabelCareCardCareCard)
            {
                homepageCustomerPageVM.eventTracker.SendEvent("care_card_coverage_menu", null);
                await this.Navigation.PushAsync(new CareCard.CareCardMainPage(0));
            }

            if (item.ImgLabel == "Articles" || item.ImgLabel == AppResource.LabelWellness)
            {
                homepageCustomerPageVM.eventTracker.SendEvent("articles_menu", null);
                await this.Navigation.PushAsync(new GoodStory.SubNewFeed("Article"));
            }

            if (item.ImgLabel == "Find a hospital" || item.ImgLabel == AppResource.LabelFindHospitalInApp)
            {
                homepageCustomerPageVM.eventTracker.SendEvent("hospitals_network", null);
                // PageType is set before TraceGPS so the hospital flow can tell it was started
                // from the home screen.
                Constants.PageType = "HomePage";
                this.TraceGPS();
            }

            if (item.ImgLabel == "Health Track Equipment" || item.ImgLabel == AppResource.LabelEquipment)
            {
                homepageCustomerPageVM.eventTracker.SendEvent("wearable", null);
                await this.Navigation.PushAsync(new HealthTrackEquipment.HealthTrackEquipmentPage());
            }

            if (item.ImgLabel == "Setting" || item.ImgLabel == AppResource.LabelSetting)
            {
                homepageCustomerPageVM.eventTracker.SendEvent("setting_home_menu", null);
                await this.Navigation.PushAsync(new Views.Setting.SettingsPage(Pagetype));
            }

            if (item.ImgLabel == "Gift Box" || item.ImgLabel == AppResource.LabelGiftBox)
            {
                homepageCustomerPageVM.eventTracker.SendEvent("gift_box_menu", null);
                await this.Navigation.PushAsync(new GiftBoxWebviewPage("giftbox"));
            }
            if (item.ImgLabel == "Health Market" || item.ImgLabel == AppResource.LabelHealthMarket)
            {
                homepageCustomerPageVM.eventTracker.SendEvent("health_market", null);
                await this.Navigation.PushAsync(new GiftBoxWebviewPage("healthmarket"));
            }
            if (item.ImgLabel == "Buy Insurance" || item.ImgLabel == AppResource.LabelBuyInsuranceInApp)
            {
                homepageCustomerPageVM.eventTracker.SendEvent("recommended_plan", null);

                // An empty insurance URL opens the not-available page; otherwise the URL is
                // extended with the user's query values and opened outside the app.
                if (homepageCustomerPageVM.WebSourceInsurance != "")
                {
                    var uriBuilder = new UriBuilder(homepageCustomerPageVM.WebSourceInsurance);

                    // Parsing the existing query keeps any parameters already in the URL, and the
                    // assignments below add or overwrite only lan, usr, nat, topup and id.
                    var query = System.Web.HttpUtility.ParseQueryString(uriBuilder.Query);

                    if (Settings.GeneralSelectedLanguage == "Thai")
                    {
                        query["lan"] = "th";
                    }
                    else
                    {
                        query["lan"] = "en";
                    }

                    // Only status "True" counts as a member here, so status "False" with a member
                    // number is still sent as "p". This differs from the menu choice in
                    // SetDefaultData.
                    if (Settings.GeneralPolicyStatus == "True")
                    {
                        query["usr"] = "m";
                    }
                    else
                    {
                        query["usr"] = "p";
                    }

                    // Nationality is compared after upper-casing against a fixed set of accepted
                    // values, so "thai", "Th" and "THA" all give nat=th. Anything else gives "fn".
                    if (Settings.GeneralNationality.ToUpper().Equals("THAI") || Settings.GeneralNationality.ToUpper().Equals("TH") ||
                        Settings.GeneralNationality.ToUpper().Equals("THA") || Settings.GeneralNationality.ToUpper().Equals("NATION-00202") || Settings.GeneralNationality.ToUpper().Equals("THAILAND"))
                    {
                        query["nat"] = "th";
                    }
                    else
                    {
                        query["nat"] = "fn";
                    }

                    if (Settings.GeneralIsTopUp == true)
                    {
                        query["topup"] = "y";
                    }
                    else
                    {
                        query["topup"] = "n";
                    }

                    query["id"] = Settings.GeneralAccessUserId;

                    // With Thai selected, status "True", nationality "TH" and no top-up, the query
                    // becomes lan=th&usr=m&nat=th&topup=n plus the user id.
                    uriBuilder.Query = query.ToString();
                    await LauncherExtension.Launcher(uriBuilder.ToString());
                }
                else
                {
                    await this.Navigation.PushAsync(new PageNotHave.NotHavePage(false));
                }
            }

            if (item.ImgLabel == "Activities" || item.ImgLabel == AppResource.LabelActivitiesActivities)
            {
                homepageCustomerPageVM.eventTracker.SendEvent("activities_challenges_menu", null);
                await this.Navigation.PushAsync(new Activities.ActivityArticlesPage());
            }

            if (item.ImgLabel == "Promotions" || item.ImgLabel == AppResource.LabelPromotion)
            {
                homepageCustomerPageVM.eventTracker.SendEvent("promotion_home_menu", null);
                await this.Navigation.PushAsync(new Promotion.PromotionPage());
            }

            if (item.ImgLabel == "Telemed" || item.ImgLabel == AppResource.txtTelemedServiceVirtual)
            {
                // FlagClick blocks repeated taps while the telemed check is running, and is set
                // back to true once the check has finished.
                if (homepageCustomerPageVM.FlagClick)
                {
                    homepageCustomerPageVM.FlagClick = false;
                    homepageCustomerPageVM.eventTracker.SendEvent("virtual_health_home_menu", null);
                    await homepageCustomerPageVM.CheckAnyTelemedAppAvailable();
                    homepageCustomerPageVM.FlagClick = true;
                }

            }

            if (item.ImgLabel == "What's New" || item.ImgLabel == AppResource.LabelWhatsNew)
            {
                homepageCustomerPageVM.eventTracker.SendEvent("whatsnew_home_mmenu", null);
                // The second argument asks for an animated push.
                await this.Navigation.PushAsync(new LORVORIX.MobileCustomer.Views.WhatsNew.WhatsNewPage(), true);
            }
        }
    }

    #endregion Constructor
}
