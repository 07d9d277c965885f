using Xamarin.Auth;

namespace LORVORIX.MobileCustomer.Helpers
{
    /// <summary>
    /// The sign-in in progress, kept where the redirect back to the app can find it and finish it.
    /// </summary>
    public static class AuthenticationState
    {
        public static WebAuthenticator Authenticator { get; set; }
    }
}
