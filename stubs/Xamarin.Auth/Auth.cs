// Stand-in: Xamarin.Auth (authenticators, presenter, Android configuration). No sign-in service can be
// reached here: a login asks the user on the phone for the account name (CANCEL cancels) and completes with
// that account, which carries no tokens: nothing is granted that the real service would have to grant.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Phone;

namespace Xamarin.Auth
{
    public class Account
    {
        /// <summary>
        /// Internal in this stub, so only the presenter creates accounts, whereas Xamarin.Auth's
        /// Account has public constructors.
        /// </summary>
        internal Account(string username) { Username = username; }

        public string Username { get; }
        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();
    }

    public class AuthenticatorCompletedEventArgs : EventArgs
    {
        internal AuthenticatorCompletedEventArgs(Account account) { Account = account; }

        public bool IsAuthenticated => Account != null;
        public Account Account { get; }
    }

    public class AuthenticatorErrorEventArgs : EventArgs { }

    public abstract class Authenticator
    {
        public string Title { get; set; }
        public bool AllowCancel { get; set; } = true;
        public bool ShowErrors { get; set; } = true;

        public event EventHandler<AuthenticatorCompletedEventArgs> Completed;
#pragma warning disable CS0067 // no sign-in service is reached here, so no error can come back from one
        public event EventHandler<AuthenticatorErrorEventArgs> Error;
#pragma warning restore CS0067

        internal void OnCompleted(Account account) => Completed?.Invoke(this, new AuthenticatorCompletedEventArgs(account));
    }

    public abstract class WebAuthenticator : Authenticator
    {
        internal Uri authorizeUrl;
        internal Dictionary<string, string> query;

        public bool ClearCookiesBeforeLogin { get; set; }
        public Dictionary<string, string> RequestParameters { get; set; } = new Dictionary<string, string>();

        /// <summary>The sign-in page's address: the authorize URL with the authenticator's and the given query parameters.</summary>
        public Task<Uri> GetInitialUrlAsync(Dictionary<string, string> custom_query_parameters = null)
        {
            var all = new Dictionary<string, string>(query);
            foreach (var p in (RequestParameters ?? all).Concat(custom_query_parameters ?? all).ToList())
                all[p.Key] = p.Value;
            var text = string.Join("&", all.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? "")));
            return Task.FromResult(new UriBuilder(authorizeUrl) { Query = text }.Uri);
        }
    }

    public class OAuth1Authenticator : WebAuthenticator
    {
        /// <summary>
        /// Only the authorize URL, consumer key and callback are kept here. Xamarin.Auth's
        /// OAuth1Authenticator first fetches a request token from requestTokenUrl before it builds
        /// the sign-in address.
        /// </summary>
        public OAuth1Authenticator(string consumerKey, string consumerSecret, Uri requestTokenUrl, Uri authorizeUrl, Uri accessTokenUrl, Uri callbackUrl)
        {
            this.authorizeUrl = authorizeUrl;
            query = new Dictionary<string, string> { ["oauth_consumer_key"] = consumerKey, ["oauth_callback"] = callbackUrl?.AbsoluteUri };
        }
    }

    public class OAuth2Authenticator : WebAuthenticator
    {
        public OAuth2Authenticator(string clientId, string scope, Uri authorizeUrl, Uri redirectUrl)
        {
            this.authorizeUrl = authorizeUrl;
            query = new Dictionary<string, string>
            {
                ["client_id"] = clientId, ["redirect_uri"] = redirectUrl?.AbsoluteUri, ["response_type"] = "token", ["scope"] = scope,
            };
        }

        /// <summary>
        /// getUsernameAsync is ignored in this stub, whereas Xamarin.Auth calls it after sign-in to
        /// get the account's user name.
        /// </summary>
        public OAuth2Authenticator(string clientId, string scope, Uri authorizeUrl, Uri redirectUrl, Func<IDictionary<string, string>, Task<string>> getUsernameAsync)
            : this(clientId, scope, authorizeUrl, redirectUrl) { }
    }

    /// <summary>Settings of Android's custom tabs, in which the real sign-in page opens.</summary>
    public static class CustomTabsConfiguration
    {
        public static string ActionLabel { get; set; }
        public static string MenuItemTitle { get; set; }
        public static string CustomTabsClosingMessage { get; set; }
        public static bool AreAnimationsUsed { get; set; }
        public static bool IsShowTitleUsed { get; set; }
        public static bool IsUrlBarHidingUsed { get; set; }
        public static bool IsCloseButtonIconUsed { get; set; }
        public static bool IsActionButtonUsed { get; set; }
        public static bool IsActionBarToolbarIconUsed { get; set; }
        public static bool IsDefaultShareMenuItemUsed { get; set; }
        public static bool IsWarmUpUsed { get; set; }
        public static bool IsPrefetchUsed { get; set; }
        public static Android.Graphics.Color ToolbarColor { get; set; }
        public static Android.Content.ActivityFlags ActivityFlags { get; set; }
    }
}

namespace Xamarin.Auth.Presenters
{
    using Xamarin.Auth;

    public class OAuthLoginPresenter
    {
        /// <summary>Shows the sign-in on the phone; the authenticator completes with the account the user names.</summary>
        public async void Login(Authenticator authenticator)
        {
            var web = authenticator as WebAuthenticator;
            var page = web == null ? null : await web.GetInitialUrlAsync();
            var answer = (await Handset.Ask("sign-in", authenticator.Title, $"Sign in at {page?.Host}: the account name", "CANCEL"))?.Trim();
            authenticator.OnCompleted(string.IsNullOrEmpty(answer) || answer == "CANCEL" ? null : new Account(answer));
        }
    }
}

namespace Xamarin.Auth.Presenters.XamarinAndroid
{
    public static class AuthenticationConfiguration
    {
        /// <summary>
        /// Empty in this stub, whereas Xamarin.Auth's Init records the activity from which the
        /// Android sign-in is launched.
        /// </summary>
        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle) { }
    }
}
