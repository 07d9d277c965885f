/*
 * Backs the Others menu with navigation commands, bindable flags and two background API calls.
 * Most menu commands log an event through IEventTracker. They then either push a page onto the
 * Navigation handed in by the page, or replace Application.Current.MainPage with a fresh
 * NavigationPage, which drops the whole stack. The constructor starts a timer that polls the
 * unread notification count at once and then every five minutes. GetUserInfo refreshes policy
 * status, member number and the HasBauCate flag. Both calls run the _businessCode API on a pool
 * thread and hand their results to the main thread through Device.BeginInvokeOnMainThread.
 */
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interface;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Resources;
using LORVORIX.MobileCustomer.Views.Alert;
using LORVORIX.MobileCustomer.Views.ContactSolrario;
using LORVORIX.MobileCustomer.Views.DisclosureInfoDepart;
using LORVORIX.MobileCustomer.Views.DownloadDocument;
using LORVORIX.MobileCustomer.Views.ElectronicPolicy;
using LORVORIX.MobileCustomer.Views.FAQ;
using LORVORIX.MobileCustomer.Views.HealthTrackEquipment;
using LORVORIX.MobileCustomer.Views.HomepageCustomer;
using LORVORIX.MobileCustomer.Views.Landing;
using LORVORIX.MobileCustomer.Views.MyAccount;
using LORVORIX.MobileCustomer.Views.Nationality;
using LORVORIX.MobileCustomer.Views.PrivacyPolicy;
using LORVORIX.MobileCustomer.Views.Setting;
using LORVORIX.MobileCustomer.Views.TermsCondition;
using LORVORIX.MobileCustomer.Views.VAS;
using Plugin.Connectivity;
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Other
{
    public class OtherPageVM : BaseViewModel
    {
        /// <summary>
        /// Platform event tracker resolved in the constructor; the menu commands send their event
        /// names through it before navigating.
        /// </summary>
        private IEventTracker eventTracker;
        private string _IsPageType;
        private bool _PolicyStatus;
        private string _MemberNo;
        private bool _Showloading;
        private long _NotiCount;
        private bool _HasBauCate;
        /// <summary>
        /// Held in a field so the System.Threading.Timer stays referenced for the view model's
        /// lifetime; an unreferenced timer can be garbage collected and stop firing.
        /// </summary>
        private Timer _notiTimer;
        /// <summary>
        /// Passed to TermsAndConditionsViewPage and MyAccountPage, so those pages are handed the
        /// string "OthersPage".
        /// </summary>
        public string IsPage = "OthersPage";

        /// <summary>
        /// Storing the page's Navigation makes every push land on the stack of the page that
        /// created this view model.
        /// </summary>
        public OtherPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            // Cleared on every construction; within this class only ExecuteUpgradeSolrarioCommand
            // sets it back to true, just before opening the nationality page.
            Constants.UpgradeFlag = false;
            BackCommand = new DelegateCommand(new Action<object>(this.BackCommandAsync));
            SettingCommand = new DelegateCommand(new Action<object>(this.ExecuteSettingCommand));
            UpgradeSolrarioCommand = new DelegateCommand(new Action<object>(this.ExecuteUpgradeSolrarioCommand));
            HomeCommand = new DelegateCommand(new Action<object>(this.ExecuteHomeCommand));
            AlertCommand = new DelegateCommand(new Action<object>(this.ExecuteAlertCommand));
            ElectronicPolicyCommand = new DelegateCommand(new Action<object>(this.ExecuteElectronicPolicyCommand));
            HealthTrackCommand = new DelegateCommand(new Action<object>(this.ExecuteHealthTrackCommand));
            FAQCommand = new DelegateCommand(new Action<object>(this.ExecuteFAQCommand));
            RevenueDepartmentCommand = new DelegateCommand(new Action<object>(this.ExecuteRevenueDepartmentCommand));
            ContactUsCommand = new DelegateCommand(new Action<object>(this.ExecuteContactUsCommand));
            DownloadDocumentCommand = new DelegateCommand(new Action<object>(this.ExecuteDownloadDocCommand));
            TermsConditionCommand = new DelegateCommand(new Action<object>(this.ExecuteTermsConditionCommand));
            MyAccountCommand = new DelegateCommand(new Action<object>(this.ExecuteMyAccountCommand));

            // Resolved here, after most commands are created but before any can be invoked; every
            // handler except Back, LogOut and ElectronicPolicy calls SendEvent on it.
            eventTracker = DependencyService.Get<IEventTracker>();
            PrivacyPolicyCommand = new DelegateCommand(new Action<object>(this.ExecutePrivacyPolicyCommand));
            LogOutCommand = new DelegateCommand(new Action<object>(this.ExecuteLogOutCommand));

            TapTwoComboCommand = new DelegateCommand(new Action<object>(this.TapTwoComboCommandCommand));   
            // Seeded from stored settings so TapTwoComboCommand routes by the saved value before
            // GetUserInfo refreshes it.
            HasBauCate = Settings.GeneralHasBauCategory;
            // A zero due time fires the first poll immediately on a thread-pool thread, then
            // repeats every 5 minutes, e.g. ticks at 0, 5 and 10 minutes after construction.
            var dueTime = TimeSpan.Zero;
            var interval = TimeSpan.FromMinutes(5);
            // The async lambda becomes an async void callback, so the timer does not wait for
            // GetNotiCount to finish before scheduling the next tick.
            _notiTimer = new Timer(async (e) => {
                await GetNotiCount();
            }, null, dueTime, interval);
        }

        public DelegateCommand BackCommand { get; }
        public DelegateCommand ContactUsCommand { get; }
        public DelegateCommand SettingCommand { get; }
        public DelegateCommand HomeCommand { get; }
        public DelegateCommand AlertCommand { get; }                  
        public DelegateCommand UpgradeSolrarioCommand { get; }
        public DelegateCommand ElectronicPolicyCommand { get; }
        public DelegateCommand HealthTrackCommand { get; }
        public DelegateCommand FAQCommand { get; }
        public DelegateCommand RevenueDepartmentCommand { get; }
        public DelegateCommand DownloadDocumentCommand { get; }
        public DelegateCommand TermsConditionCommand { get; }
        public DelegateCommand MyAccountCommand { get; }      
        public DelegateCommand PrivacyPolicyCommand { get; }
        public DelegateCommand LogOutCommand { get; }

        public DelegateCommand TapTwoComboCommand { get; } 
        
        /// <summary>
        /// Starts true; like every bindable property here, the setter raises OnPropertyChanged only
        /// when the value actually changes, so assigning the same value again causes no rebinding.
        /// </summary>
        private bool _UpgradeVisible = true;
        public bool UpgradeVisible
        {
            get
            {
                return this._UpgradeVisible;
            }
            set
            {
                bool flag = this._UpgradeVisible != value;
                if (flag)
                {
                    this._UpgradeVisible = value;
                    base.OnPropertyChanged("UpgradeVisible");
                }
            }
        }

        private bool _RevenueVisible = true;
        public bool RevenueVisible
        {
            get
            {
                return this._RevenueVisible;
            }
            set
            {
                bool flag = this._RevenueVisible != value;
                if (flag)
                {
                    this._RevenueVisible = value;
                    base.OnPropertyChanged("RevenueVisible");
                }
            }
        }      


        public string IsPageType
        {
            get
            {
                return this._IsPageType;
            }
            set
            {
                bool flag = this._IsPageType != value;
                if (flag)
                {
                    this._IsPageType = value;
                    base.OnPropertyChanged("IsPageType");
                }
            }
        }

        public bool PolicyStatus
        {
            get
            {
                return this._PolicyStatus;
            }
            set
            {
                bool flag = this._PolicyStatus != value;
                if (flag)
                {
                    this._PolicyStatus = value;
                    base.OnPropertyChanged("PolicyStatus");
                }
            }
        }

        public string MemberNo
        {
            get
            {
                return this._MemberNo;
            }
            set
            {
                bool flag = this._MemberNo != value;
                if (flag)
                {
                    this._MemberNo = value;
                    base.OnPropertyChanged("MemberNo");
                }
            }
        }

        public bool Showloading
        {
            get
            {
                return this._Showloading;
            }
            set
            {
                bool flag = this._Showloading != value;
                if (flag)
                {
                    this._Showloading = value;
                    base.OnPropertyChanged("Showloading");
                }
            }
        }

        /// <summary>
        /// Computed on each read from the selected language: "Thai" gives the Thai loading gif, and
        /// any other value, including null, gives the English one. No change notification is raised
        /// for it, so a bound view reads it again only when the binding is refreshed.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                bool flag = Settings.GeneralSelectedLanguage == "Thai";
                string result;
                if (flag)
                {
                    result = "showloading_th.gif";
                }
                else
                {
                    result = "showloading_en.gif";
                }
                return result;
            }
        }

        /// <summary>
        /// Unread notification count, written by GetNotiCount from NotificationCountModel.IsNotRead
        /// on the main thread.
        /// </summary>
        public long NotiCount
        {
            get
            {
                return this._NotiCount;
            }
            set
            {
                bool flag = this._NotiCount != value;
                if (flag)
                {
                    this._NotiCount = value;
                    base.OnPropertyChanged("NotiCount");
                }
            }
        }

        /// <summary>
        /// Chooses where TapTwoComboCommand goes: true opens the VAS page, false opens the contact
        /// page.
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
                    base.OnPropertyChanged("HasBauCate");
                }
            }
        }

        /// <summary>
        /// Does not pop the stack: it replaces the app's root with a new homepage inside a fresh
        /// NavigationPage, so the Others page and any pages pushed from it are discarded.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
        }

        private async void ExecuteSettingCommand(object obj)
        {
            eventTracker.SendEvent("setting");
            await Navigation.PushAsync(new SettingsPage(null));
        }

        private async void ExecuteContactUsCommand(object obj)
        {
            eventTracker.SendEvent("contactus_menu");
            await Navigation.PushAsync(new ContactSolrarioPage());
        }

     

        /// <summary>
        /// Same root replacement as BackCommandAsync, but it logs the homepage event first.
        /// </summary>
        private async void ExecuteHomeCommand(object obj)
        {
            eventTracker.SendEvent("homepage");
            Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
        }

        private async void ExecuteAlertCommand(object obj)
        {
            eventTracker.SendEvent("notification_menu");
            await Navigation.PushAsync(new AlertPage());
        }

        /// <summary>
        /// The flag is set before the push so it is already true when ChooseNationalityPage is
        /// constructed.
        /// </summary>
        private async void ExecuteUpgradeSolrarioCommand(object obj)
        {
            Constants.UpgradeFlag = true;
            eventTracker.SendEvent("upgrade_2customer");
            await Navigation.PushAsync(new ChooseNationalityPage(null));
        }

        private async void ExecuteElectronicPolicyCommand(object obj)
        {
            await Navigation.PushAsync(new ElectronicPolicyPage());
        }
        private async void ExecuteHealthTrackCommand(object obj)
        {
            eventTracker.SendEvent("wearable");
            await Navigation.PushAsync(new HealthTrackEquipmentPage());
        }

        private async void ExecuteFAQCommand(object obj)
        {
            eventTracker.SendEvent("faq");
            await Navigation.PushAsync(new FAQPage());
        }
        private async void ExecuteRevenueDepartmentCommand(object obj)
        {
            eventTracker.SendEvent("disclosure_to_revenue");
            await Navigation.PushAsync(new DisclosureInfoPage());
        }
        private async void ExecuteDownloadDocCommand(object obj)
        {
            eventTracker.SendEvent("download_document");
            await Navigation.PushAsync(new DownloadDocumentPage());
        }

        private async void ExecuteTermsConditionCommand(object obj)
        {
            eventTracker.SendEvent("terms_and_condition");
            await Navigation.PushAsync(new TermsAndConditionsViewPage(IsPage));
        }

        private async void ExecuteMyAccountCommand(object obj)
        {
            eventTracker.SendEvent("profile");
            await Navigation.PushAsync(new MyAccountPage(IsPage));
        }

        private async void ExecutePrivacyPolicyCommand(object obj)
        {
            eventTracker.SendEvent("privacy_policy");
            await Navigation.PushAsync(new PrivacyPolicyPage());
        }

        /// <summary>
        /// Swaps the root to a new LandingPage, discarding the whole navigation stack; nothing else
        /// is cleared here.
        /// </summary>
        private void ExecuteLogOutCommand(object obj)
        {
            Application.Current.MainPage = new NavigationPage(new LandingPage());
        }

        /// <summary>
        /// Tap target whose destination depends on HasBauCate, e.g. with the flag false it logs
        /// contactus_menu and opens the same page as ContactUsCommand.
        /// </summary>
        private async void TapTwoComboCommandCommand(object obj)
        {
            if (HasBauCate) {
                eventTracker.SendEvent("vas_home_menu");
                await Navigation.PushAsync(new VasMainPage());
            } else {
                eventTracker.SendEvent("contactus_menu");
                await Navigation.PushAsync(new ContactSolrarioPage());
            }
            
        }

        /// <summary>
        /// Shows the loader, then, when online, calls the user-info API on a pool thread. The
        /// success callback applies the response on the main thread, and the error callback hides
        /// both loaders. When _businessCode is null, no callback runs and Showloading stays true.
        /// </summary>
        public async Task GetUserInfo()
        {
            try
            {
                this.Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    // ConfigureAwait(false) means GetUserInfo's completion does not resume on the
                    // caller's context; UI-bound updates inside are marshalled explicitly instead.
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.GetUserInfoApi(async (resObj) =>
                            {
                                try
                                {
                                    UserInfoResponseModel res;
                                    // The as-cast yields null for a missing or differently typed
                                    // response, which sends it to the alert branch below.
                                    res = resObj as UserInfoResponseModel;
                                    // Bound properties and Settings are written on the main thread
                                    // because this callback may run on a pool thread.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (res != null)
                                        {
                                            this.Showloading = false;

                                            this.PolicyStatus = res.policyStatus;
                                            this.MemberNo = res.memberNo;
                                            // Re-reads the stored flag rather than a response
                                            // field, so TapTwoComboCommand follows whatever
                                            // Settings holds at this point.
                                            HasBauCate = Settings.GeneralHasBauCategory;
                                            // Persists the response's isTopUp into Settings.
                                            Settings.GeneralIsTopUp = res.isTopUp;
                                        }
                                        else
                                        {
                                            this.Showloading = false;
                                            Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                                        }
                                    });
                                }
                                catch (Exception ex)
                                {
                                    UserDialog.HideLoading();
                                }
                            },
                            (objj) =>
                            {
                                this.Showloading = false;
                                UserDialog.HideLoading();
                            }, CancelTokenSource.Token);
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    this.Showloading = false;
                    // Offline path: no API call is made, and the user gets an alert instead.
                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception exe)
            {
                // Reached when starting or awaiting the call throws, for example from the
                // connectivity check or inside Task.Run; the user sees a generic alert.
                this.Showloading = false;
                Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        /// <summary>
        /// Polled by the constructor's timer, so it usually runs off the main thread. Unlike
        /// GetUserInfo, it never sets Showloading to true; it only clears it.
        /// </summary>
        public async Task GetNotiCount()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {

                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            // No cancellation token is passed here, unlike the user-info call.
                            await _businessCode.GetNotificationCountApi(async (resObj) =>
                            {

                                try
                                {
                                // A null or wrongly typed result leaves NotiCount at its previous
                                // value.
                                var result = resObj as NotificationCountModel;
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    if (result != null)
                                    {
                                        // For example, an IsNotRead of 3 sets NotiCount to 3 and
                                        // raises the change; the same 3 on the next tick raises
                                        // nothing.
                                        NotiCount = result.IsNotRead;
                                    }
                                    Showloading = false;
                                });


                                // Runs right after the main-thread work is queued, usually before
                                // that block executes, so the loader is also cleared from the
                                // calling thread.
                                Showloading = false;
                                }
                                catch (Exception ex)
                                {
                                    Showloading = false;
                                    // Shown only if building or queuing the update throws; the
                                    // queued block itself runs outside this try.
                                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            },
                            (objj) =>
                            {

                                Showloading = false;
                            });
                        }

                    }).ConfigureAwait(false);
                }
                else
                {
                    // Because the timer calls this method every five minutes, the alert below
                    // appears on each tick while the device is offline.
                    Showloading = false;

                    await Acr.UserDialogs.UserDialogs.Instance
                            .AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception e)
            {
                // Failures are swallowed here without a dialog, so a polling error never
                // interrupts the user.
                Showloading = false;
            }
        }
    }
}
