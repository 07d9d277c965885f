// Stand-in: Plugin.Fingerprint. The phone has a fingerprint sensor with a finger enrolled; an authentication
// asks the user on the phone: OK is a matching finger, CANCEL (or the cancel button's title) cancels, any
// other answer is a finger that does not match.
using System;
using System.Threading.Tasks;
using Phone;
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint
{
    public static class CrossFingerprint
    {
        public static IFingerprint Current { get; } = new FingerprintImplementation();

        /// <summary>Android's way to the activity that shows the dialog; the phone shows it itself.</summary>
        public static void SetCurrentActivityResolver(Func<Android.App.Activity> resolver) { }
    }

    sealed class FingerprintImplementation : IFingerprint
    {
        public Task<FingerprintAvailability> GetAvailabilityAsync(bool allowAlternativeAuthentication = false) =>
            Task.FromResult(FingerprintAvailability.Available);

        public async Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig)
        {
            var cancel = string.IsNullOrEmpty(authRequestConfig.CancelTitle) ? "CANCEL" : authRequestConfig.CancelTitle;
            var answer = await Handset.Ask("fingerprint", authRequestConfig.Title, authRequestConfig.Reason, "OK", cancel).ConfigureAwait(false);
            return new FingerprintAuthenticationResult(answer == "OK" ? FingerprintAuthenticationResultStatus.Succeeded
                : answer == "CANCEL" || answer == cancel ? FingerprintAuthenticationResultStatus.Canceled
                : FingerprintAuthenticationResultStatus.Failed);
        }
    }
}

namespace Plugin.Fingerprint.Abstractions
{
    public interface IFingerprint
    {
        Task<FingerprintAvailability> GetAvailabilityAsync(bool allowAlternativeAuthentication = false);
        Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig);
    }

    public class AuthenticationRequestConfiguration
    {
        public AuthenticationRequestConfiguration(string title, string reason)
        {
            Title = title;
            Reason = reason;
        }

        internal string Title { get; }
        internal string Reason { get; }
        public string CancelTitle { get; set; }
        public string FallbackTitle { get; set; }
    }

    public class FingerprintAuthenticationResult
    {
        internal FingerprintAuthenticationResult(FingerprintAuthenticationResultStatus status) { Status = status; }

        public bool Authenticated => Status == FingerprintAuthenticationResultStatus.Succeeded;
        public FingerprintAuthenticationResultStatus Status { get; }
    }

    public enum FingerprintAvailability { Available, NoSensor, NoFingerprint, NoApi }

    public enum FingerprintAuthenticationResultStatus { Unknown, Succeeded, Canceled, Failed, NotAvailable, TooManyAttempts, UnknownError }
}
