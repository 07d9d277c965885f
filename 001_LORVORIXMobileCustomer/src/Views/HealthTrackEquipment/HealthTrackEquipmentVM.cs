/*
 * Backs the screen that links one health-data source. It keeps four change-notifying source flags,
 * a back command that pops the page without animation, and two login starters, GarminConnect
 * (OAuth 1.0) and FitbitConnect (OAuth 2.0). Each starter builds an authenticator, wires Completed
 * and Error handlers, registers it in AuthenticationState on iOS, and opens it through a new
 * OAuthLoginPresenter. On success the account is saved to secure storage under a fixed key, the
 * other source flags are cleared, and a daily-summary fetch is started. Cancellation, a missing
 * account, an error event or a setup exception clears the matching Settings value and resets that
 * source's flag.
 */
using System;
using System.Collections.Generic;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.GarminHealthApi;
using LORVORIX.MobileCustomer.Fitbit;
using LORVORIX.MobileCustomer.GoogleFitInterfaces;
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Auth;
using Xamarin.Auth.Presenters;
using Xamarin.Essentials;
using Xamarin.Forms;
using Settings = LORVORIX.MobileCustomer.Helpers.Settings;


namespace LORVORIX.MobileCustomer.Views.HealthTrackEquipment
{
    public class HealthTrackEquipmentVM : BaseViewModel
    {

        /// <summary>
        /// These are fields rather than locals, so each call to GarminConnect or FitbitConnect
        /// replaces the previous authenticator and presenter.
        /// </summary>
        protected WebAuthenticator oAuth1Authenticator;
        protected WebAuthenticator oAuth2Authenticator;
        protected OAuthLoginPresenter presenter;
        /// <summary>
        /// DependencyService.Get returns null when no implementation is registered, so this can be
        /// null on a platform without one.
        /// </summary>
        public readonly IEventCounter appleHealth;

        public HealthTrackEquipmentVM(INavigation _Nav):base(null)
        {
            // Navigation must be set here because BackCommandAsync pops from it.
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            appleHealth = DependencyService.Get<IEventCounter>();
        }


        #region Setter-Getter

        bool _GeneralHelathKit;
        public bool GeneralHelathKit
        {
            get { return _GeneralHelathKit; }
            // The event fires only on a real change: setting true twice raises PropertyChanged
            // once. The other three flags follow the same pattern.
            set { if (_GeneralHelathKit != value) { _GeneralHelathKit = value; OnPropertyChanged("GeneralHelathKit"); } }
        }

        bool _GeneralGoogleFit;
        public bool GeneralGoogleFit
        {
            get { return _GeneralGoogleFit; }
            set { if (_GeneralGoogleFit != value) { _GeneralGoogleFit = value; OnPropertyChanged("GeneralGoogleFit"); } }
        }

        bool _GeneralFitBit;
        public bool GeneralFitBit
        {
            get { return _GeneralFitBit; }
            set { if (_GeneralFitBit != value) { _GeneralFitBit = value; OnPropertyChanged("GeneralFitBit"); } }
        }

        bool _GeneralGarminFit;
        public bool GeneralGarminFit
        {
            get { return _GeneralGarminFit; }
            set { if (_GeneralGarminFit != value) { _GeneralGarminFit = value; OnPropertyChanged("GeneralGarminFit"); } }
        }
        #endregion

        #region Commands
        public DelegateCommand BackCommand { get; }
        #endregion

        #region Methods
        async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync(false);
        }

        /// <summary>
        /// Garmin
        /// </summary>
        public void GarminConnect()
        {
            try
            {
                oAuth1Authenticator = new OAuth1Authenticator(
                            consumerKey: "GARMIN_CONSUMER_KEY",
                            consumerSecret: "GARMIN_CONSUMER_SECRET",
                            requestTokenUrl: new Uri("https://connectapi.garmin.com/oauth-service/oauth/request_token"),
                            authorizeUrl: new Uri("https://connect.garmin.com/oauthConfirm"),
                            accessTokenUrl: new Uri("https://connectapi.garmin.com/oauth-service/oauth/access_token"),
                            callbackUrl: new Uri("healthapp://authorize/garmin"));
                // With AllowCancel set, a user who cancels reaches Completed with IsAuthenticated
                // false, which takes the reset branch below.
                oAuth1Authenticator.AllowCancel = true;
                oAuth1Authenticator.Title = "Garmin Authenticate";
                // With ShowErrors false, the library shows no error message, and failures reach
                // the Error handler below.
                oAuth1Authenticator.ShowErrors = false;

                oAuth1Authenticator.Completed += async (s, e) =>
                {
                    if (e.IsAuthenticated)
                    {
                        // Success needs both a non-null Account and non-null Properties; anything
                        // else is treated like a failed login.
                        if (e.Account != null && e.Account.Properties != null)
                        {
                            // The save is awaited before the flags change and the fetch starts.
                            await SecureStorageAccountStore.SaveAsync(e.Account, "GarminAccount");
                            // Only the other three source flags are cleared; GeneralGarminFit is
                            // left as it is.
                            GeneralHelathKit = false;
                            GeneralGoogleFit = false;
                            GeneralFitBit = false;
                            // Neither call is awaited, so the handler ends without waiting for the
                            // fetch or the token revoke.
                            LORVORIX.MobileCustomer.GarminHealthApi.GarminConnect.GetSummaryDailiesDataAsync();
                            LORVORIX.MobileCustomer.Fitbit.FitbitConnect.RevokeTokenAsync();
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
                // The Error handler performs the same reset as a failed Completed.
                oAuth1Authenticator.Error += (s, e) =>
                {
                    Settings.GeneralGarminFit = string.Empty; 
                    GeneralGarminFit = false;
                };
                if (Device.RuntimePlatform == Device.iOS)
                {
                    // This registration happens only on iOS; other platforms skip it.
                    AuthenticationState.Authenticator = oAuth1Authenticator;
                }
                presenter = new OAuthLoginPresenter();
                presenter.Login(oAuth1Authenticator);
            }
            catch (Exception ex)
            {
                // A setup exception is only logged; the Garmin setting and flag are reset as for a
                // failed login.
                Settings.GeneralGarminFit = string.Empty;
                GeneralGarminFit = false;
                System.Console.WriteLine(ex.Message);
            }            
        }

        /// <summary>
        /// Fitbit
        /// </summary>
        public async void FitbitConnect()
        {
            try
            {
                // This overload takes no client secret and no access-token URL.
                oAuth2Authenticator = new OAuth2Authenticator(
                        clientId: "FITBIT_CLIENT_ID",
                        scope: "activity",
                        authorizeUrl: new Uri("https://www.fitbit.com/oauth2/authorize"),
                        redirectUrl: new Uri("healthapp://authorize/fitbit"));
                oAuth2Authenticator.AllowCancel = true;
                oAuth2Authenticator.Title = "Fitbit Authenticate";
                oAuth2Authenticator.ShowErrors = false;
                // Existing browser cookies are kept, so an earlier session with the provider can
                // carry over into this login.
                oAuth2Authenticator.ClearCookiesBeforeLogin = false;
                // The same extra parameter is set on RequestParameters and passed again to
                // GetInitialUrlAsync, whose returned URL is discarded.
                oAuth2Authenticator.RequestParameters = new Dictionary<string, string> { { "expires_in", "31536000" } };

                await oAuth2Authenticator.GetInitialUrlAsync(new Dictionary<string, string> { { "expires_in", "31536000" } });

                // The handlers are attached after the await above, just before the presenter opens
                // the login.
                oAuth2Authenticator.Completed += async (s, e) =>
                {
                    if (e.IsAuthenticated)
                    {
                        if (e.Account != null && e.Account.Properties != null)
                        {
                            // This path mirrors the Garmin one but stores the account under its
                            // own key and revokes no other token.
                            await SecureStorageAccountStore.SaveAsync(e.Account, "FitbitAccount");
                            GeneralHelathKit = false;
                            GeneralGoogleFit = false;
                            GeneralGarminFit = false;
                            LORVORIX.MobileCustomer.Fitbit.FitbitConnect.GetSummaryDailiesDataAsync();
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
                // The Error handler performs the same Fitbit reset as a failed Completed.
                oAuth2Authenticator.Error += (s, e) =>
                {
                    Settings.GeneralFitBit = string.Empty; 
                    GeneralFitBit = false;
                };
                if (Device.RuntimePlatform == Device.iOS)
                {
                    AuthenticationState.Authenticator = oAuth2Authenticator;
                }
                presenter = new OAuthLoginPresenter();
                presenter.Login(oAuth2Authenticator);
            }
            catch (Exception ex)
            {
                // Exceptions here include any thrown by the awaited GetInitialUrlAsync call.
                Settings.GeneralFitBit = string.Empty;
                GeneralFitBit = false;
                System.Console.WriteLine(ex.Message);
            }   
        }
        #endregion
    }
}
