/*
 * View model for a failure page that loads a configured insurance web address, exposes it and a
 * visibility flag for binding, and offers two commands: return to the customer home page, or open
 * that address outside the app. GetWebSource fills WebSourceInsurance; until it holds a non-empty
 * value, the open command pushes a NotHavePage instead. Both commands use the inherited FlagClick
 * guard, so a second tap is ignored while an action is still running. The opened address gets
 * query parameters built from the current Settings values.
 */
using LORVORIX.MobileCustomer.BusinessCode;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.HomepageCustomer;
using LORVORIX.MobileCustomer.Views.PageNotHave;
using System;
using System.Threading.Tasks;
using System.Web;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.VAS
{
    public class VasFailedPageVM : BaseViewModel
    {
        /// <summary>
        /// Starts false and is set true only when a non-blank address arrives; a blank result never
        /// resets it.
        /// </summary>
        private bool _IsVisible;
        public VasFailedPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            WebviewShowPageCommand = new DelegateCommand(WebviewShowPageCommandAsync);
        }

        /// <summary>
        /// The empty string marks "no address"; the open command compares against it to choose
        /// between launching and NotHavePage.
        /// </summary>
        private string _WebSourceInsurance = "";

        public string WebSourceInsurance
        {
            get { return _WebSourceInsurance; }
            set
            {
                _WebSourceInsurance = value;
                this.OnPropertyChanged(nameof(WebSourceInsurance));
            }
        }

        public bool IsVisible
        {
            get { return _IsVisible; }
            set
            {
                // Raises PropertyChanged only on an actual change, unlike WebSourceInsurance,
                // which raises it on every set.
                if (_IsVisible != value)
                {
                    _IsVisible = value;
                    this.OnPropertyChanged(nameof(IsVisible));
                }
            }
        }

        public DelegateCommand BackCommand { get; }

        public DelegateCommand WebviewShowPageCommand { get; }

        private async void BackCommandAsync(object obj)
        {
            if (FlagClick)
            {
                FlagClick = false;
                // Replacing MainPage with a new NavigationPage discards the current navigation
                // stack rather than popping back to an earlier page.
                Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
                FlagClick = true;
            }
        }
        private async void WebviewShowPageCommandAsync(object obj)
        {
            if (FlagClick)
            {
                FlagClick = false;

                if (WebSourceInsurance != "")
                {
                    var uri = new UriBuilder(WebSourceInsurance);
                    var queryString = HttpUtility.ParseQueryString(uri.Query);
                    if (Settings.GeneralSelectedLanguage == "Thai")
                    {
                        queryString["lan"] = "th";
                    }
                    else
                    {
                        queryString["lan"] = "en";
                    }
                    // The policy status is stored as text, so only the exact string "True" yields
                    // usr=m.
                    if (Settings.GeneralPolicyStatus == "True")
                    {
                        queryString["usr"] = "m";
                    }
                    else
                    {
                        queryString["usr"] = "p";
                    }

                    // Nationality is upper-cased and matched against several spellings and one
                    // code; any match gives nat=th, everything else nat=fn.
                    if (Settings.GeneralNationality.ToUpper().Equals("THAI") || Settings.GeneralNationality.ToUpper().Equals("TH") || Settings.GeneralNationality.ToUpper().Equals("THA") || Settings.GeneralNationality.ToUpper().Equals("NATION-00202") || Settings.GeneralNationality.ToUpper().Equals(("THAILAND")))
                    {
                        queryString["nat"] = "th";
                    }
                    else
                    {
                        queryString["nat"] = "fn";
                    }

                    if (Settings.GeneralIsTopUp)
                    {
                        queryString["topup"] = "y";
                    }
                    else
                    {
                        queryString["topup"] = "n";
                    }
                    queryString["id"] = Settings.GeneralAccessUserId;


                    // The collection's ToString re-encodes all parameters into a single query
                    // string.
                    uri.Query = queryString.ToString();
                    await Helpers.LauncherExtension.Launcher(uri.ToString());
                }
                else
                {
                    await Navigation.PushAsync(new NotHavePage(false));
                }
                // Reset only after the launch or page push has completed, so taps are blocked for
                // its whole duration.
                FlagClick = true;

            }
        }

        /// <summary>
        /// When online, requests the URL configuration on a background task and hands the result to
        /// the main thread so bound properties change there. The language setting picks the
        /// configuration key. When offline, or on any exception, the page is popped without
        /// animation.
        /// </summary>
        public async Task GetWebSource()
        {
            try
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        // If no business code object exists, nothing is requested and the address
                        // stays empty.
                        if (_businessCode != null)
                        {

                            await _businessCode.GetUrlConfig(async (resObj) =>
                            {
                                try
                                {
                                    var result = resObj as UrlConfigModel;
                                    // The callback can run off the UI thread, so property updates
                                    // are posted to the main thread.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (result != null)
                                        {
                                            if (!string.IsNullOrWhiteSpace(result?.Url))
                                            {
                                                WebSourceInsurance = result.Url;
                                                IsVisible = true;
                                            }
                                            else
                                            {
                                                WebSourceInsurance = "";

                                            }
                                        }
                                        else
                                        {
                                            WebSourceInsurance = "";

                                        }
                                    });
                                }
                                catch (Exception ex)
                                {

                                }
                            },
                            (objj) =>
                            {
                            },
                            Settings.GeneralSelectedLanguage == "Thai" ? "INSURE-TH" : "INSURE-EN");
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    await Navigation.PopAsync(false);
                }
            }
            catch (Exception ex)
            {
                // Popping is posted to the main thread because, after ConfigureAwait(false), the
                // exception may surface on a background thread.
                Device.BeginInvokeOnMainThread(async () => await Navigation.PopAsync(false));
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }

    }
}
