/*
 * Backs a wearable-linking page with bindable on/off flags for four health sources and a loading
 * flag, commands to go back or continue to the registration-success page, and two methods that
 * start browser OAuth logins for Garmin (OAuth 1) and Fitbit (OAuth 2). Construction empties the
 * stored Settings value for each of the four sources and resets the step and calorie totals to
 * "0". Each login method builds an authenticator, attaches Completed and Error handlers, publishes
 * it through AuthenticationState on iOS and hands it to a new presenter. A successful login saves
 * the account under a fixed key, switches off the other source flags and starts a data fetch; any
 * failure empties that source's setting and switches its flag off.
 */
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Views.RegisterSuccess;
using Newtonsoft.Json;
using Xamarin.Auth;
using Xamarin.Auth.Presenters;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;
using LORVORIX.MobileCustomer.GarminHealthApi;
using LORVORIX.MobileCustomer.Fitbit;
using LORVORIX.MobileCustomer.GoogleFitInterfaces;

namespace LORVORIX.MobileCustomer.Views.Wearable
{
    public class WearablePageVM : BaseViewModel
    {
        /// <summary>
        /// Held in fields rather than locals, so the authenticator built by the latest
        /// GarminConnect or FitbitConnect call stays referenced after the method returns.
        /// </summary>
        protected WebAuthenticator oAuth1Authenticator;
        protected WebAuthenticator oAuth2Authenticator;
        /// <summary>
        /// Shared by both login flows and replaced with a new instance on each call.
        /// </summary>
        protected OAuthLoginPresenter presenter = null;
        /// <summary>
        /// Resolved once from the platform DependencyService in the constructor; what it returns
        /// depends on the platform registration.
        /// </summary>
        public readonly IEventCounter appleHealth;
        /// <summary>
        /// Passes null to the base constructor and sets Navigation directly, so both commands act
        /// on the navigation stack supplied by the caller.
        /// </summary>
        public WearablePageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            ContinueCommand = new DelegateCommand(ExecuteContinueCommand);

            appleHealth = DependencyService.Get<IEventCounter>();

            // Whatever a previous session stored, the page starts with no source recorded in
            // Settings; the totals are stored as strings, hence "0".
            Settings.GeneralHelathKit = string.Empty;
            Settings.GeneralGoogleFit = string.Empty;
            Settings.GeneralFitBit = string.Empty;
            Settings.GeneralGarminFit = string.Empty;
            Settings.GeneralTotalStepsCount = "0";
            Settings.GeneralTotalCalories = "0";
        }

        #region Properti

        /// <summary>
        /// Each of the four source flags raises PropertyChanged only when its value actually
        /// changes, so setting an already-false flag to false sends no update to bindings.
        /// </summary>
        public bool GeneralHelathKit
        {
            get { return _GeneralHelathKit; }
            set
            {
                if (_GeneralHelathKit != value)
                {
                    _GeneralHelathKit = value;
                    OnPropertyChanged("GeneralHelathKit");
                }
            }
        }

        public bool GeneralGoogleFit
        {
            get { return _GeneralGoogleFit; }
            set
            {
                if (_GeneralGoogleFit != value)
                {
                    _GeneralGoogleFit = value;
                    OnPropertyChanged("GeneralGoogleFit");
                }
            }
        }

        public bool GeneralFitBit
        {
            get { return _GeneralFitBit; }
            set
            {
                if (_GeneralFitBit != value)
                {
                    _GeneralFitBit = value;
                    OnPropertyChanged("GeneralFitBit");
                }
            }
        }

        bool _GeneralHelathKit = false;
        bool _GeneralGoogleFit = false;
        bool _GeneralFitBit = false;


        public bool GeneralGarminFit
        {
            get { return _GeneralGarminFit; }

            set
            {
                if (_GeneralGarminFit != value)
                {
                    _GeneralGarminFit = value;
                    OnPropertyChanged("GeneralGarminFit");
                }
            }
        }
        bool _GeneralGarminFit = false;

        public bool Showloading
        {
            get => _Showloading;

            set
            {
                if (_Showloading != value)
                {
                    _Showloading = value;
                    OnPropertyChanged("Showloading");
                }
            }
        }
        bool _Showloading = false;

        /// <summary>
        /// Recomputed on every read: only the exact Settings value "Thai" selects the Thai
        /// animation, and any other value, including empty or null, gives the English one.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                if (Settings.GeneralSelectedLanguage == "Thai")
                    return "showloading_th.gif";
                else
                    return "showloading_en.gif";
            }
        }

        #endregion

        #region Command

        public DelegateCommand BackCommand { get; }

        public DelegateCommand ContinueCommand { get; }

        /// <summary>
        /// Pops the page without animation.
        /// </summary>
        async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync(false);
        }

        async void ExecuteContinueCommand(object obj)
        {
            await Navigation.PushAsync(new RegisterSuccessPage());
        }

        #endregion

        #region GarminConnect

        /// <summary>
        /// Any exception while building or launching the login is caught and handled like a failed
        /// login: the stored Garmin setting is emptied and the flag is switched off.
        /// </summary>
        public void GarminConnect()
        {
            try
            {
                oAuth1Authenticator = new OAuth1Authenticator(
                    consumerKey: "YOUR_GARMIN_CONSUMER_KEY",
                    consumerSecret: "YOUR_GARMIN_CONSUMER_SECRET",
                    requestTokenUrl: new Uri("https://connectapi.garmin.com/oauth-service/oauth/request_token"),
                    authorizeUrl: new Uri("https://connect.garmin.com/oauthConfirm"),
                    accessTokenUrl: new Uri("https://connectapi.garmin.com/oauth-service/oauth/access_token"),
                    callbackUrl: new Uri("cignaanywhere://authorize/garmin")
                );
                oAuth1Authenticator.AllowCancel = true;
                oAuth1Authenticator.Title = "Garmin Authenticate";
                oAuth1Authenticator.ShowErrors = false;

                // Success needs three checks to pass: authenticated, a non-null Account and
                // non-null Properties, and each failing check falls through to the same reset as
                // Error. On success the account is saved under "GarminAccount" and the HealthKit,
                // Google Fit and Fitbit flags are cleared, while GeneralGarminFit itself keeps its
                // value. The daily summary fetch and the Fitbit token revocation are then started
                // without being awaited.
                oAuth1Authenticator.Completed += async (s, e) =>
                {
                    if (e.IsAuthenticated)
                    {
                        if (e.Account != null)
                        {
                            if (e.Account.Properties != null)
                            {
                                await SecureStorageAccountStore.SaveAsync(e.Account, "GarminAccount");
                                GeneralHelathKit = false;
                                GeneralGoogleFit = false;
                                GeneralFitBit = false;
                                GarminHealthApi.GarminConnect.GetSummaryDailiesDataAsync();
                                Fitbit.FitbitConnect.RevokeTokenAsync();
                            }
                            else
                            {
                                Settings.GeneralGarminFit = string.Empty;
                                GeneralGarminFit = false;
                            }
                        }
                        else
                        {
                            Settings.GeneralGarminFit = string.Empty;
                            GeneralGarminFit = false;
                        }
                    }
                    else
                    {
                        Settings.GeneralGarminFit = string.Empty;
                        GeneralGarminFit = false;
                    }
                };

                oAuth1Authenticator.Error += (s, e) =>
                {
                    Settings.GeneralGarminFit = string.Empty;
                    GeneralGarminFit = false;
                };

                // Only on iOS is the authenticator also published through AuthenticationState,
                // which lets code outside this view model reach the active login.
                if (Device.RuntimePlatform == Device.iOS)
                    AuthenticationState.Authenticator = oAuth1Authenticator;

                presenter = new OAuthLoginPresenter();
                presenter.Login(oAuth1Authenticator);
            }
            catch (Exception ex)
            {
                Settings.GeneralGarminFit = string.Empty;
                GeneralGarminFit = false;
                Console.WriteLine(ex.Message);
            }
        }

        #endregion

        #region Start Fitbit

        /// <summary>
        /// Declared async void, so callers cannot await it; an exception from the awaited
        /// initial-URL step is still caught by the catch block below.
        /// </summary>
        public async void FitbitConnect()
        {
            try
            {
                // Cookies are kept before login, and the same expires_in request parameter is set
                // here and passed again to GetInitialUrlAsync.
                oAuth2Authenticator = new OAuth2Authenticator(
                    clientId: "YOUR_FITBIT_CLIENT_ID",
                    scope: "activity",
                    authorizeUrl: new Uri("https://www.fitbit.com/oauth2/authorize"),
                    redirectUrl: new Uri("cignaanywhere://authorize/fitbit")
                )
                {
                    AllowCancel = true,
                    Title = "Fitbit Authenticate",
                    ShowErrors = false,
                    ClearCookiesBeforeLogin = false,
                    RequestParameters = new Dictionary<string, string> { { "expires_in", "31536000" } }
                };

                // Awaited before the Completed and Error handlers are attached, so the handlers
                // are in place only after this call returns.
                var initialUrl = await oAuth2Authenticator.GetInitialUrlAsync(new Dictionary<string, string> {
                    { "expires_in", "31536000" }
                });

                // Mirrors the Garmin handler: on success the account is saved under
                // "FitbitAccount", the HealthKit, Google Fit and Garmin flags are cleared, and the
                // Fitbit daily summary fetch starts unawaited. No token is revoked in this flow.
                oAuth2Authenticator.Completed += async (s, e) =>
                {
                    if (e.IsAuthenticated)
                    {
                        if (e.Account != null)
                        {
                            if (e.Account.Properties != null)
                            {
                                await SecureStorageAccountStore.SaveAsync(e.Account, "FitbitAccount");
                                GeneralHelathKit = false;
                                GeneralGoogleFit = false;
                                GeneralGarminFit = false;
                                Fitbit.FitbitConnect.GetSummaryDailiesDataAsync();
                            }
                            else
                            {
                                Settings.GeneralFitBit = string.Empty;
                                GeneralFitBit = false;
                            }
                        }
                        else
                        {
                            Settings.GeneralFitBit = string.Empty;
                            GeneralFitBit = false;
                        }
                    }
                    else
                    {
                        Settings.GeneralFitBit = string.Empty;
                        GeneralFitBit = false;
                    }
                };

                // This handler and the catch below reset only the Fitbit setting and flag, leaving
                // the other sources untouched.
                oAuth2Authenticator.Error += (s, e) =>
                {
                    Settings.GeneralFitBit = string.Empty;
                    GeneralFitBit = false;
                };

                if (Device.RuntimePlatform == Device.iOS)
                    AuthenticationState.Authenticator = oAuth2Authenticator;

                presenter = new OAuthLoginPresenter();
                presenter.Login(oAuth2Authenticator);
            }
            catch (Exception ex)
            {
                Settings.GeneralFitBit = string.Empty;
                GeneralFitBit = false;
                Console.WriteLine(ex.Message);
            }
        }

        #endregion
    }
}
