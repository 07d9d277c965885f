/*
 * View model that reports fingerprint availability as a message and offers two commands. One
 * starts the platform's local authentication through the ILocalAuth dependency service; the other
 * pushes the Google Fit page onto the navigation stack passed in.
 */
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Pages;
using LORVORIX.MobileCustomer.Views;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.ViewModels
{
    /// <summary>
    /// The local-authentication demo's sign-in page: says whether the phone can sign in with a
    /// fingerprint, signs in with it, and opens the Google Fit page.
    /// </summary>
    public class LoginViewModel : BaseViewModel
    {
        string _FingerPrintStatus;

        /// <summary>
        /// The base constructor receives null and Navigation is set from the argument, so
        /// GoogleFitCommand needs a non-null INavigation.
        /// </summary>
        public LoginViewModel(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            SignInCommand = new DelegateCommand(obj => DependencyService.Get<ILocalAuth>().AuthenticateUser());
            GoogleFitCommand = new DelegateCommand(async obj => await Navigation.PushAsync(new GoogleFitPage()));
        }

        public DelegateCommand SignInCommand { get; }
        public DelegateCommand GoogleFitCommand { get; }

        /// <summary>
        /// These let the page switch platform-specific parts on Device.RuntimePlatform.
        /// </summary>
        public bool IsiOS => Device.RuntimePlatform == Device.iOS;
        public bool IsAndroid => Device.RuntimePlatform == Device.Android;

        public string FingerPrintStatus
        {
            get { return _FingerPrintStatus; }
            // Change notification is raised only when the text actually changes.
            set { if (_FingerPrintStatus != value) { _FingerPrintStatus = value; OnPropertyChanged(nameof(FingerPrintStatus)); } }
        }

        /// <summary>The same messages the passcode log-in shows for each availability.</summary>
        public async Task CheckFingerPrintStatus()
        {
            var availability = await CrossFingerprint.Current.GetAvailabilityAsync(true);
            // Any availability value other than the four checked here leaves the previous message
            // in place.
            if (availability == FingerprintAvailability.NoSensor || availability == FingerprintAvailability.NoApi)
                FingerPrintStatus = "Your device does not support Finger print feature.";
            else if (availability == FingerprintAvailability.NoFingerprint)
                FingerPrintStatus = "No finger print registered. Please go to the settings of your phone to set a finger print.";
            else if (availability == FingerprintAvailability.Available)
                FingerPrintStatus = "Please tap on Finger Print Option to Login through Finger Print.";
        }
    }
}
