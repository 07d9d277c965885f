/*
 * Holds app-wide state as public static fields that pages read and write directly, so a value set
 * on one screen stays visible to every later screen until something overwrites it. The fields
 * cover navigation and flow flags, attachment and claim image collections, bank account data,
 * consent progress, and location coordinates. Two helpers sit alongside them: one picks a name
 * prefix for a language, and one asks the device for its position and reverse-geocodes it. Nothing
 * resets these fields automatically, so a flow that reuses a collection must clear it itself.
 */
using LORVORIX.MobileCustomer.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;
using LORVORIX.MobileCustomer.CustomControl;

namespace LORVORIX.MobileCustomer.Helpers
{
    /// <summary>
    /// Never instantiated for its state: every field is static, so all pages share one copy for the
    /// app's lifetime.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Independent of IsiPhoneX below; setting one does not update the other.
        /// </summary>
        public static bool onIphoneX = false;

        public static string ProfileImg;
        public static string IsPageType = string.Empty;
        public static string PageType = string.Empty;
        public static bool IsStepRest = false;
        public static bool IsUserLogin = false;
        public static List<Models.Image> BannerImages = new List<Models.Image>();
        public static bool IsCameraAllow = false;
        public static bool IsCamera = false;
        public static bool IsGallery = false;
        public static bool IsNewAttatchment = false;
        public static bool isLandingPage = false;
        public static bool IsChaingPhnNum = false;
        /// <summary>
        /// Shared collections, so items added on one page are still present when another page binds
        /// to them.
        /// </summary>
        public static ObservableCollection<AttachmentImageList> attachmentImageLists = new ObservableCollection<AttachmentImageList>();
        public static ObservableCollection<NewAttachmentImageList> newAttachmentImageLists = new ObservableCollection<NewAttachmentImageList>();
        public static string ChangeNameSureName = string.Empty;
        public static List<CustomPin> customPins = new List<CustomPin>();
        public static string AttatchmentTyape = string.Empty;

        /// <summary>
        /// Unlike most string fields here, this one has no initializer, so it is null until
        /// assigned.
        /// </summary>
        public static string AddBankFlag { get; set; }

        /// <summary>
        /// Online-claim images kept in one list per document category.
        /// </summary>
        public static ObservableCollection<OnlineClaimImageList> iDCardImageListPictureList = new ObservableCollection<OnlineClaimImageList>();
        public static ObservableCollection<OnlineClaimImageList> medicalList = new ObservableCollection<OnlineClaimImageList>();
        public static ObservableCollection<OnlineClaimImageList> recieptList = new ObservableCollection<OnlineClaimImageList>();
        public static ObservableCollection<OnlineClaimImageList> claimFormList = new ObservableCollection<OnlineClaimImageList>();
        public static ObservableCollection<OnlineClaimImageList> otherDocList = new ObservableCollection<OnlineClaimImageList>();

        /// <summary>
        /// BankAcountDataPre is a separate instance, so edits to BankAcountData do not change it.
        /// </summary>
        public static BankaccoutPageModel BankAcountData = new BankaccoutPageModel();
        public static BankaccoutPageModel BankAcountDataPre = new BankaccoutPageModel();
        public static ObservableCollection<OnlineClaimImageList> BankaccoutPageList = new ObservableCollection<OnlineClaimImageList>();
        public static bool HasBankData = false;
        public static bool AddNewBank = false;
        public static string ClaimMemberNo = string.Empty;
        public static ClaimPendingAttachmentRequestModel ClaimPendingData = new ClaimPendingAttachmentRequestModel();
        public static ObservableCollection<Message> ClaimStatusImageList = new ObservableCollection<Message>();
        public static bool RegisFlag = false;//// For Register page
        public static bool UpgradeFlag = false;
        public static bool ForgotPassFlag = false;
        public static string OtpCode = string.Empty;
        public static bool IsiPhoneX = false;
        public static string Nationality = string.Empty;
        public static bool IsWishes = false;
        public static bool IsNoDesire = false;
        public static bool IsSettingPage = false;
        public static bool IsLandingPage = false;
        public static string Policy = string.Empty;
        /// <summary>
        /// Holds the text "false" rather than a bool, so callers must compare strings.
        /// </summary>
        public static string CurrentPageLanding = "false";
        public static bool IsAddedEmail = false;
        public static bool IsAddedPhoneNum = false;
        public static bool GettingLocation = false;
        public static bool IsMainActivityReset = false;
        public static bool Locationchecked = false;
        /// <summary>
        /// Zero until set, which cannot be told apart from a real position at latitude and
        /// longitude 0.
        /// </summary>
        public static double CurrentOriginLattitude = 0;
        public static double CurrentOriginLongitude = 0;
        public static bool DeviceIntoLandScapeMode = false;
        public static string TransitionMessage = "Transition";
        public static bool IsLocationOn = true;
        public static string NavigatoToLandingAndHomepageCustomerPage = string.Empty;
        public static RegisterRequestModel NewUserRegitration = new RegisterRequestModel();
        public static double UserCurrentLattitude = 0;
        public static double UserCurrentLongitude = 0;
        public static string NavigateToAnotherPage = string.Empty;
        public static decimal PatientAmount = 0;
        public static ObservableCollection<AttachmentImageList> AttachmentPictureList = new ObservableCollection<AttachmentImageList>();
        public static ClaimRequestModel ObjClaimRequestModel = new ClaimRequestModel();
        public static string CareCardBgBase64 = string.Empty;
        public static ObservableCollection<AllHospital> AllHospital = new ObservableCollection<AllHospital>();
        public static bool UserPolicyStatus = false;
        public static string BatchNumber = string.Empty;
        /// <summary>
        /// Every consent section starts at Idle and moves only when a page assigns a new state.
        /// </summary>
        public static ConsentState ConsentRegisterPart1 = ConsentState.Idle;
        public static ConsentState ConsentRegisterPart2 = ConsentState.Idle;
        public static ConsentState ConsentClaimPart1 = ConsentState.Idle;
        public static ConsentState ConsentClaimPart2 = ConsentState.Idle;
        public static ConsentState ConsentClaimPart3 = ConsentState.Idle;
        public static ConsentState ConsentTelemedPart1 = ConsentState.Idle;
        public static ConsentState ConsentTelemedPart2 = ConsentState.Idle;
        public static bool SendConsentClaimPart1 = false;
        public static bool DeeplinkFlag = false;
        /// <summary>
        /// Marks a hospital that also takes car insurance.
        /// </summary>
        public static string Car = "C";
        /// <summary>
        /// Name prefix of the member the identity check found, in the app's language.
        /// </summary>
        public static string ID_PreName = string.Empty;

        /// <summary>
        /// The name prefix in the given language: the Thai one for "Thai" (from the English title
        /// when no Thai one is given, e.g. "Mrs" gives "นาง"), the English title otherwise.
        /// </summary>
        public static string GetPrefixID(string titleTH, string titleEN, string language)
        {
            // The match is exact and case-sensitive, so "thai", null or any other value returns
            // the English title unchanged, even when it is null.
            if (language != "Thai")
                return titleEN;
            if (!string.IsNullOrEmpty(titleTH))
                return titleTH;
            // Normalises the English title before matching, for example " MRS. " becomes "mrs"; a
            // null title becomes an empty string for the switch.
            switch ((titleEN ?? string.Empty).Trim().TrimEnd('.').ToLowerInvariant())
            {
                case "mr": return "นาย";
                case "mrs": return "นาง";
                case "miss":
                case "ms": return "นางสาว";
                // An unrecognised title comes back as given, untrimmed, so a Thai caller can still
                // get English text or null.
                default: return titleEN;
            }
        }


        /// <summary>
        /// Consent version tags are compile-time constants, so changing them requires a rebuild of
        /// every assembly that uses them.
        /// </summary>
        public const string ConsentRegisterVersion = "Reg_1";
        public const string ConsentClaimVersion = "Claim_1";
        public const string ConsentTelemedVersion = "Telemed_1";

        /// <summary>
        /// Asks the device for its current position and reverse-geocodes it; any exception drops
        /// through to a last-known-location lookup.
        /// </summary>
        public static async System.Threading.Tasks.Task GetlatLongAddress()
        {
            try
            {
                // The location settings screen is opened only when location services are off,
                // before the permission check.
                if (!Plugin.Geolocator.CrossGeolocator.Current.IsGeolocationEnabled)
                    Xamarin.Forms.DependencyService.Get<Interfaces.ILocSettings>().OpenSettings();
                // The permission request runs even after the settings screen is opened, because
                // OpenSettings does not wait for the user.
                var hasPermission = await Utils.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                // Check if user has permission
                if (!hasPermission)
                {
                    // Without permission the method returns quietly and no position is requested.
                    return;
                }
                else
                {
                    var locator = Plugin.Geolocator.CrossGeolocator.Current;
                    // The Geolocator plugin treats DesiredAccuracy as metres, so this asks for a
                    // fix within about 100 m.
                    locator.DesiredAccuracy = 100;
                    // Waits at most ten seconds; a timeout or failure throws and is handled by the
                    // catch block below.
                    var modelposition = await locator.GetPositionAsync(timeout: TimeSpan.FromSeconds(10), includeHeading: true);
                    if (modelposition == null)
                    {
                        return;
                    }
                    // Turns the coordinates into zero or more street addresses, which needs
                    // network access.
                    var position = await locator.GetAddressesForPositionAsync(modelposition, "YOUR_MAP_SERVICE_KEY");

                    // Guards against a null or empty result before the first address is read.
                    if (position != null && position.Count() != 0)
                    {
                        var address = position.FirstOrDefault();
                        // Builds one multi-line string from the first address's fields, each
                        // separated by a newline.
                        string text = "Address: Thoroughfare = " + address.Thoroughfare + "\nLocality = " + address.Locality + "\nCountryCode = " + address.CountryCode + "\nCountryName = "
                                + address.CountryName + "\nPostalCode = " + address.PostalCode + "\nSubLocality = " + address.SubLocality + "\nSubThoroughfare = " + address.SubThoroughfare;

                    }

                }
            }
            catch (Exception ex)
            {
                // Falls back to the position cached by the platform, which needs no fresh fix and
                // does not wait for a timeout.
                var locator = Plugin.Geolocator.CrossGeolocator.Current;
                locator.DesiredAccuracy = 100;
                var lastposition = await locator.GetLastKnownLocationAsync();
                // Returns when no cached position exists either.
                if (lastposition == null)
                {
                    return;
                }
            }
        }
    }
}
