/*
 * Keeps the app's user, session, consent, fitness and display values in the named preference store
 * SolrarioPreferences through the Plugin.Settings API, plus a few switches held only in memory.
 * Each stored value has a string key constant and a default. Its property reads with
 * GetValueOrDefault and writes with AddOrUpdateValue against that store, so nothing is cached in
 * the class and every access goes to the store. MigratePreferences copies a fixed list of keys out
 * of the unnamed store and then clears it. The properties read only the named store, so data still
 * sitting in the unnamed store stays unseen until migration has run.
 */
using System;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace LORVORIX.MobileCustomer.Helpers
{
    /// <summary>
    /// Static facade over Plugin.Settings. Most values are static properties that hit
    /// SolrarioPreferences on every access and raise no notifications. Only the instance properties
    /// AppTheme, UwpPlatform and IsFitbit raise PropertyChanged, so bindings that need updates have
    /// to go through Current.
    /// </summary>
    public class Settings : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for Current. It is null until Current is first read, and then holds the
        /// instance that Current created.
        /// </summary>
        private static Settings _settings;

        /// <summary>
        /// Name of the store that every property reads and writes, and the write target of
        /// MigratePreferences. Changing this string would make all values already saved under the
        /// old name unreachable, while the properties silently return their defaults.
        /// </summary>
        private const string SolrarioPreferences = "SolrarioPreferences";

        /// <summary>
        /// Each pair below is a stored key and the value returned when that key is absent. The key
        /// string is what lives on the device. A constant can be renamed freely, but changing its
        /// string loses the stored value.
        /// </summary>
        private const string TotalStepsKey = "TotalStepsKey";
        private static readonly string TotalStepsDefault = string.Empty;
        private const string TotalCalories = "TotalCalories";
        private static readonly string TotalCaloriesDefault = string.Empty;
        private const string TotalDistanceCovered = "TotalDistanceCovered";
        private static readonly string TotalDistanceCoveredDefault = string.Empty;
        private const string UserPolicy = "UserPolicy";
        private static readonly string UserPolicyDefault = string.Empty;
        private const string FirstName = "FirstName";
        private static readonly string FirstNameDefault = string.Empty;
        private const string LastName = "LastName";
        private static readonly string LastNameDefault = string.Empty;
        private const string EnglishName = "EnglishName";
        private static readonly string EnglishNameDefault = string.Empty;
        private const string SureNameEnglish = "SureNameEnglish";
        private static readonly string SureNameEnglishDefault = string.Empty;
        /// <summary>
        /// Differs from SureNameEnglish only in letter case. The migration dictionary uses the
        /// default case-sensitive comparer, so it holds both as separate entries, and each has its
        /// own property.
        /// </summary>
        private const string SurenameEnglish = "SurenameEnglish";
        private static readonly string SurenameEnglishDefault = string.Empty;
        private const string PushNotificationEnable = "PushNotificationEnable";
        private static readonly string PushNotificationEnableDefault = string.Empty;
        private const string ThaiPeople = "ThaiPeople";
        private static readonly string ThaiPeopleDefault = string.Empty;
        /// <summary>
        /// Unlike most string defaults here, this one is "false". GeneralIsLocation therefore
        /// returns "false" for an absent key, and migrating an absent IsLocation writes "false"
        /// into the named store.
        /// </summary>
        private const string IsLocation = "IsLocation";
        private static readonly string IsLocationDefault = "false";
        /// <summary>
        /// Default "true". This key is not in the migration list, so a value left in the unnamed
        /// store is removed by Clear, and reads then return "true".
        /// </summary>
        private const string AllowLocation = "AllowLocation";
        private static readonly string AllowLocationDefault = "true";
        private const string IsFirstTime = "IsFirstTime";
        private static readonly string IsFirstTimeDefault = string.Empty;
        /// <summary>
        /// The stored key is "current_theme", not the constant's name. The int default 0 makes both
        /// AppTheme and the migration treat the value as an integer.
        /// </summary>
        private const string AppThemeKey = "current_theme";
        private static int appThemeDefault = 0;
        private const string UwpPlatformKey = "UWP_Platform";
        private static int uwpPlatformDefault = 0;
        private const string FitbitAccountKey = "modules_fitbitaccount";
        private static SimpleAuth.Account fitBitXamAuthAccountDefault = null;

        /// <summary>
        /// Stored key "modules_isfitbit". The default is a bool, so the migration copies it as a
        /// bool and IsFitbit reads it as one.
        /// </summary>
        private const string IsFitbitKey = "modules_isfitbit";
        private static bool isFitbitDefualt = false;
        /// <summary>
        /// In this group, and in the consent group below, the constant without a suffix is the
        /// stored key. The field ending in Key is the empty-string default that getters pass as
        /// their fallback.
        /// </summary>
        private const string BannerImage = "BannerImage";
        private static readonly string BannerImageKey = string.Empty;
        private const string ServeyState = "ServeyState";
        private static readonly string ServeyStateKey = string.Empty;
        private const string CurrentNewsPopupId = "CurrentNewsPopupId";
        private static readonly string CurrentNewsPopupIdKey = string.Empty;
        /// <summary>
        /// The nine consent constants from here to CurrentConsentTelemedVersion have properties but
        /// no migration entries. Only values already written to the named store are read back.
        /// </summary>
        private const string CurrentConsentRegisterPart1 = "CurrentConsentRegisterPart1";
        private static readonly string CurrentConsentRegisterPart1Key = string.Empty;
        private const string CurrentConsentRegisterPart2 = "CurrentConsentRegisterPart2";
        private static readonly string CurrentConsentRegisterPart2Key = string.Empty;
        private const string CurrentConsentClaimOnlinePart2 = "CurrentConsentClaimOnlinePart2";
        private static readonly string CurrentConsentClaimOnlinePart2Key = string.Empty;
        private const string CurrentConsentClaimOnlinePart3 = "CurrentConsentClaimOnlinePart3";
        private static readonly string CurrentConsentClaimOnlinePart3Key = string.Empty;
        private const string CurrentConsentTelemedPart1 = "CurrentConsentTelemedPart1";
        private static readonly string CurrentConsentTelemedPart1Key = string.Empty;
        private const string CurrentConsentTelemedPart2 = "CurrentConsentTelemedPart2";
        private static readonly string CurrentConsentTelemedPart2Key = string.Empty;
        private const string CurrentConsentRegisterVersion = "CurrentConsentRegisterVersion";
        private static readonly string CurrentConsentRegisterVersionKey = string.Empty;
        private const string CurrentConsentClaimVersion = "CurrentConsentClaimVersion";
        private static readonly string CurrentConsentClaimVersionKey = string.Empty;
        private const string CurrentConsentTelemedVersion = "CurrentConsentTelemedVersion";
        private static readonly string CurrentConsentTelemedVersionKey = string.Empty;

        /// <summary>
        /// Dates in this group are kept as strings, not DateTime. Parsing and formatting are left
        /// to callers, and an absent key yields an empty string.
        /// </summary>
        private const string BirthDate = "BirthDate";
        private static readonly string BirthDateDefault = string.Empty;
        private const string CreatedDate = "CreatedDate";
        private static readonly string CreatedDateDefault = string.Empty;
        private const string FacebookId = "FacebookId";
        private static readonly string FacebookIdDefault = string.Empty;
        private const string LineId = "LineId";
        private static readonly string LineIdDefault = string.Empty;
        private const string ModifiedDate = "ModifiedDate";
        private static readonly string ModifiedDateDefault = string.Empty;
        private const string Nationality = "Nationality";
        private static readonly string NationalityDefault = string.Empty;
        private const string FillColor = "FillColor";
        private static readonly string FillColorDefault = string.Empty;
        private const string ThisPage = "ThisPage";
        private static readonly string ThisPageDefault = string.Empty;
        private const string PolicyStatus = "PolicyStatus";
        private static readonly string PolicyStatusDefault = string.Empty;
        private const string Version = "Version";
        private static readonly string VersionDefault = string.Empty;
        private const string MobileNo = "MobileNo";
        private static readonly string MobileNoDefault = string.Empty;
        private const string IdCardNo = "IdCardNo";
        private static readonly string IdCardNoDefault = string.Empty;
        private const string Gender = "Gender";
        private static readonly string GenderDefault = string.Empty;
        private const string MemberNo = "MemberNo";
        private static readonly string MemberNoDefault = string.Empty;
        /// <summary>
        /// Both bool defaults are false. Neither key is in the migration list, so their values
        /// exist only once written to the named store.
        /// </summary>
        private const string HasBauCategory = "HasBauCategory";
        private static readonly bool HasBauCategoryDefault = false;
        private const string IsTopUp = "IsTopUp";
        private static readonly bool IsTopUpDefault = false;

        /// <summary>
        /// Five fitness-source keys, each stored as a string and empty when absent. All five are
        /// copied by MigratePreferences.
        /// </summary>
        private const string GoogleFit = "GoogleFit";
        private static readonly string GoogleFitDefualt = string.Empty;
        private const string HelathKit = "HelathKit";
        private static readonly string HelathKitDefualt = string.Empty;
        private const string FitBit = "FitBit";
        private static readonly string FitBitDefualt = string.Empty;
        private const string GarminFit = "GarminFit";
        private static readonly string GarminFitDefualt = string.Empty;
        private const string XiaomiFit = "XiaomiFit";
        private static readonly string XiaomiFitDefualt = string.Empty;

        private const string StepCountDate = "StepCountDate";
        private static readonly string StepCountDateDefault = string.Empty;

        /// <summary>
        /// static readonly, so DateTime.UtcNow is captured once when the type is initialised. Every
        /// later read of an absent AppTimeOut returns that same instant, not the time of the read.
        /// MigratePreferences also writes this captured instant for an absent old entry.
        /// </summary>
        private const string AppTimeOut = "AppTimeOut";
        private static readonly DateTime AppTimeOutDefault = DateTime.UtcNow;

        private const string AppPoint = "AppPoint";
        /// <summary>
        /// Int default 0. It is copied as an int by migration and read as an int by
        /// GeneralAppPoint.
        /// </summary>
        private static readonly int AppPointDefault = 0;

        private const string SelectedLanguage = "SelectedLanguage";
        private static readonly string SelectedLanguageDefault = string.Empty;
        private const string UserId = "UserId";
        private static readonly string DefaultUserId = string.Empty;

        private const string UserConfirmPin = "UserConfirmPin";
        private static readonly string DefaultUserConfirmPin = string.Empty;

        private const string ActivateConditoin = "ActivateConditoin";
        private static readonly string DefaultActivateConditoin = string.Empty;

        /// <summary>
        /// new DateTime() is DateTime.MinValue, so SaveBandDataDate returns that value until a date
        /// is written. This key is not migrated.
        /// </summary>
        private const string BandDataDate = "BandDataDate";
        private static readonly DateTime DefaultBandDataDate = new DateTime();

        private const string FaceFingerScanEnabled = "FaceFingerScanEnabled";
        private static readonly string DefaultFaceFingerScanEnabled = string.Empty;

        private const string OpenNotificationEnabled = "OpenNotificationEnabled";
        private static readonly string DefaultOpenNotificationEnabled = string.Empty;

        private const string ImportentInfoEnabled = "ImportentInfoEnabled";
        private static readonly string DefaulImportentInfoEnabled = string.Empty;

        private const string ProfilePic = "ProfilePic";
        private static readonly string ProfilePicDefault = string.Empty;

        private const string EmailAddress = "EmailAddress";
        private static readonly string DefaultEmailAddress = string.Empty;

        private const string PhoneNumber = "PhoneNumber";
        private static readonly string DefaultPhoneNumber = string.Empty;

        private const string AccessToken = "AccessToken";
        private static readonly string DefaultAccessToken = string.Empty;

        private const string AccessUserId = "AccessUserId";
        private static readonly string DefaultAccessUserId = string.Empty;

        private const string OtpCode = "OtpCode";
        private static readonly string DefaultOtpCode = string.Empty;

        /// <summary>
        /// The constant is OtpSentTo, but the stored string is "OtpSendTo". Any code reading this
        /// value by raw key must use the stored spelling.
        /// </summary>
        private const string OtpSentTo = "OtpSendTo";
        private static readonly string DefaultOtpSentTo = string.Empty;

        private const string DeviceId = "DeviceId";
        private static readonly string DefaultDeviceId = string.Empty;

        private const string TelemedTermsAcceptedStat = "TelemedTermsAcceptedStat";
        private static readonly string DefaultTelemedTermsAcceptedStat = string.Empty;

        /// <summary>
        /// Not in the migration list, so it is read only from the named store.
        /// </summary>
        private const string LayoutWatcher = "LayoutWatcher";
        private static readonly string DefaultLayoutWatcher = string.Empty;

        private const string AdvertiseId = "AdvertiseId";
        private static readonly string DefaultAdvertiseId = string.Empty;

        private const string IsAppInstalled = "IsAppInstalled";
        private static readonly string IsAppInstalledDefault = string.Empty;

        /// <summary>
        /// Raised only by the AppTheme, UwpPlatform and IsFitbit setters, and only on the instance
        /// whose setter ran. An instance made with new keeps its own subscriber list, separate from
        /// the one on Current.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #region Setting Constants
        /// <summary>
        /// These six switches are plain static auto-properties and are not written to any store.
        /// Each starts at its initialiser on every process start (true, false, true, true, true,
        /// true), and an assignment lasts only for that run.
        /// </summary>
        public static bool IsUsingNativeUI { get; set; } = true;

        public static bool IsFormsImplementationRenderers { get; set; } = false;

        public static bool IsFormsImplementationPresenters { get; set; } = true;

        public static bool IsFormsNavigationPushModal { get; set; } = true;

        public static bool IsFormsNavigationPush { get; set; } = true;

        public static bool IsIOSUsingWKWebView { get; set; } = true;

        /// <summary>
        /// Returns CrossSettings.Current on every access. All reads, writes and the migration go
        /// through this one accessor.
        /// </summary>
        public static ISettings AppSettings
        {
            get
            {
                return CrossSettings.Current;
            }
        }

        /// <summary>
        /// The first read creates the instance and stores it in _settings, and later reads return
        /// that same instance. Bindings to AppTheme, UwpPlatform or IsFitbit see updates only if
        /// the setter is called on this instance.
        /// </summary>
        public static Settings Current
        {
            get { return _settings ?? (_settings = new Settings()); }
        }

        /// <summary>
        /// Copies each listed key from the unnamed store into SolrarioPreferences, then clears the
        /// unnamed store. Every listed key is written whether or not it existed, so a missing entry
        /// becomes its default as a real stored value. After a successful run the unnamed store is
        /// empty. Calling this again therefore writes the defaults over whatever the named store
        /// holds, so it belongs before any property is set. Any exception ends the method without a
        /// sign. Entries copied before the exception stay in the named store, and the unnamed store
        /// is left uncleared.
        /// </summary>
        public static void MigratePreferences()
        {
            // Covers both the copy loop and the final Clear, so any failure in either ends the
            // method here.
            try
            {
                // Each default is boxed as object but keeps its runtime type (string, int, bool or
                // DateTime), and that type drives the read below. The dynamic read result makes
                // the AddOrUpdateValue overload resolve at run time as well, so each value is
                // written back with the same type it was read as. Keys left out of this list
                // include AllowLocation, the consent keys, FillColor, ThisPage, HasBauCategory,
                // IsTopUp, BandDataDate, LayoutWatcher, TotalSteps and UseKilometeres.
                var uweSandbox = new System.Collections.Generic.Dictionary<string, object>
                {
                    { TotalStepsKey, TotalStepsDefault},
                    { TotalCalories, TotalCaloriesDefault },
                    { TotalDistanceCovered, TotalDistanceCoveredDefault },
                    { UserPolicy, UserPolicyDefault },
                    { FirstName, FirstNameDefault },
                    { LastName, LastNameDefault },
                    { EnglishName, EnglishNameDefault },
                    { SureNameEnglish, SureNameEnglishDefault },
                    { SurenameEnglish, SurenameEnglishDefault },
                    { PushNotificationEnable, PushNotificationEnableDefault },
                    { ThaiPeople, ThaiPeopleDefault },
                    { IsLocation, IsLocationDefault},
                    { IsFirstTime, IsFirstTimeDefault},
                    { AppThemeKey, appThemeDefault},
                    { UwpPlatformKey, uwpPlatformDefault },
                    { IsFitbitKey, isFitbitDefualt },
                    { BannerImage, BannerImageKey},
                    { ServeyState, ServeyStateKey},
                    { CurrentNewsPopupId, CurrentNewsPopupIdKey},
                    { BirthDate, BirthDateDefault },
                    { CreatedDate, CreatedDateDefault },
                    { FacebookId, FacebookIdDefault },
                    { LineId, LineIdDefault },
                    { ModifiedDate, ModifiedDateDefault },
                    { Nationality, NationalityDefault },
                    { PolicyStatus, PolicyStatusDefault},
                    { Version, VersionDefault },
                    { MobileNo, MobileNoDefault },
                    { IdCardNo, IdCardNoDefault },
                    { Gender, GenderDefault },
                    { MemberNo, MemberNoDefault },
                    { GoogleFit, GoogleFitDefualt },
                    { HelathKit, HelathKitDefualt },
                    { FitBit, FitBitDefualt },
                    { GarminFit, GarminFitDefualt },
                    { XiaomiFit, XiaomiFitDefualt },
                    { StepCountDate, StepCountDateDefault},
                    { AppTimeOut, AppTimeOutDefault},
                    { AppPoint, AppPointDefault},
                    { SelectedLanguage, SelectedLanguageDefault },
                    { UserId, DefaultUserId },
                    { UserConfirmPin, DefaultUserConfirmPin },
                    { ActivateConditoin, DefaultActivateConditoin },
                    { FaceFingerScanEnabled,DefaultFaceFingerScanEnabled},
                    { OpenNotificationEnabled,DefaultOpenNotificationEnabled},
                    { ImportentInfoEnabled, DefaulImportentInfoEnabled },
                    { ProfilePic, ProfilePicDefault },
                    { EmailAddress, DefaultEmailAddress },
                    { PhoneNumber, DefaultPhoneNumber },
                    { AccessToken, DefaultAccessToken},
                    { AccessUserId, DefaultAccessUserId },
                    { OtpCode, DefaultOtpCode },
                    { OtpSentTo, DefaultOtpSentTo },
                    { DeviceId, DefaultDeviceId },
                    { TelemedTermsAcceptedStat, DefaultTelemedTermsAcceptedStat },
                    { AdvertiseId, DefaultAdvertiseId },
                    { IsAppInstalled, IsAppInstalledDefault }

                };
                // The cast to dynamic makes the runtime pick the GetValueOrDefault overload from
                // the boxed default's actual type. An int default reads the old entry as int, a
                // bool as bool, and a DateTime as DateTime. Without the cast there is no overload
                // taking object, and the call would not compile. This dispatch needs
                // Microsoft.CSharp at run time. The read goes to the store used when no name is
                // given, and the write goes to SolrarioPreferences. For example, an old AppPoint of
                // 120 becomes 120 in the named store, and an absent one becomes 0.
                foreach (var data in uweSandbox)
                    AppSettings.AddOrUpdateValue(data.Key, AppSettings.GetValueOrDefault(data.Key, (dynamic)data.Value), SolrarioPreferences);
                // No store name is passed, so only the unnamed store is emptied and the
                // SolrarioPreferences entries just written remain. Keys in the unnamed store that
                // are outside the list above are deleted here without being copied.
                AppSettings.Clear();
            }
            catch
            {
            }
        }
        #endregion






        #region Property
        /// <summary>
        /// A string flag, empty when never written. A caller cannot tell an absent key apart from
        /// one explicitly set to an empty string.
        /// </summary>
        public static string GeneralIsAppInstalled
        {
            get
            {
                return AppSettings.GetValueOrDefault(IsAppInstalled, IsAppInstalledDefault, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(IsAppInstalled, value, SolrarioPreferences);
            }
        }
        /// <summary>
        /// Reads the key "BannerImage", with the empty string in BannerImageKey as the fallback. It
        /// is migrated, so an old value survives MigratePreferences.
        /// </summary>
        public static string GeneralBannerImage
        {
            get
            {
                return AppSettings.GetValueOrDefault(BannerImage, BannerImageKey, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(BannerImage, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// String state under the key "ServeyState", empty when absent. It is copied by migration.
        /// </summary>
        public static string GeneralServeyState
        {
            get
            {
                return AppSettings.GetValueOrDefault(ServeyState, ServeyStateKey, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(ServeyState, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Holds a popup id as a string. The getter returns an empty string until one is stored, so
        /// callers comparing ids should treat empty as none seen.
        /// </summary>
        public static string GeneralCurrentNewsPopupId
        {
            get
            {
                return AppSettings.GetValueOrDefault(CurrentNewsPopupId, CurrentNewsPopupIdKey, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(CurrentNewsPopupId, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Not migrated. It returns an empty string unless something was written to the named store
        /// after migration.
        /// </summary>
        public static string GeneralCurrentConsentRegisterPart1
        {
            get
            {
                return AppSettings.GetValueOrDefault(CurrentConsentRegisterPart1, CurrentConsentRegisterPart1Key, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(CurrentConsentRegisterPart1, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Same pattern as Part1, with its own key "CurrentConsentRegisterPart2". The two parts are
        /// stored and read independently.
        /// </summary>
        public static string GeneralCurrentConsentRegisterPart2
        {
            get
            {
                return AppSettings.GetValueOrDefault(CurrentConsentRegisterPart2, CurrentConsentRegisterPart2Key, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(CurrentConsentRegisterPart2, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// The claim-online consent has only parts 2 and 3 here. Each part is stored under its own
        /// key, with an empty default.
        /// </summary>
        public static string GeneralCurrentConsentClaimOnlinePart2
        {
            get
            {
                return AppSettings.GetValueOrDefault(CurrentConsentClaimOnlinePart2, CurrentConsentClaimOnlinePart2Key, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(CurrentConsentClaimOnlinePart2, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Independent key "CurrentConsentClaimOnlinePart3", empty when absent and not migrated.
        /// </summary>
        public static string GeneralCurrentConsentClaimOnlinePart3
        {
            get
            {
                return AppSettings.GetValueOrDefault(CurrentConsentClaimOnlinePart3, CurrentConsentClaimOnlinePart3Key, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(CurrentConsentClaimOnlinePart3, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Telemed consent part 1, stored as a string. It has no migration entry.
        /// </summary>
        public static string GeneralCurrentConsentTelemedPart1
        {
            get
            {
                return AppSettings.GetValueOrDefault(CurrentConsentTelemedPart1, CurrentConsentTelemedPart1Key, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(CurrentConsentTelemedPart1, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Telemed consent part 2. Setting it does not touch part 1 or the telemed version key.
        /// </summary>
        public static string GeneralCurrentConsentTelemedPart2
        {
            get
            {
                return AppSettings.GetValueOrDefault(CurrentConsentTelemedPart2, CurrentConsentTelemedPart2Key, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(CurrentConsentTelemedPart2, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// The consent version values are strings, not numbers. A comparison such as "10" against
        /// "9" done on strings orders "10" first, so callers need to parse before comparing.
        /// </summary>
        public static string GeneralCurrentConsentRegisterVersion
        {
            get
            {
                return AppSettings.GetValueOrDefault(CurrentConsentRegisterVersion, CurrentConsentRegisterVersionKey, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(CurrentConsentRegisterVersion, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Claim consent version string, empty when absent. It is kept apart from the register and
        /// telemed versions.
        /// </summary>
        public static string GeneralCurrentConsentClaimVersion
        {
            get
            {
                return AppSettings.GetValueOrDefault(CurrentConsentClaimVersion, CurrentConsentClaimVersionKey, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(CurrentConsentClaimVersion, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Telemed consent version string. Like the other consent keys, it is absent from
        /// MigratePreferences.
        /// </summary>
        public static string GeneralCurrentConsentTelemedVersion
        {
            get
            {
                return AppSettings.GetValueOrDefault(CurrentConsentTelemedVersion, CurrentConsentTelemedVersionKey, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(CurrentConsentTelemedVersion, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Key "FirstName", string, empty when absent. It is copied by migration.
        /// </summary>
        public static string GeneralFirstName
        {
            get
            {
                return AppSettings.GetValueOrDefault(FirstName, FirstNameDefault, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(FirstName, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// A string, not a bool. It stays empty until written, and migration of an absent old entry
        /// also stores an empty string, so empty means never set.
        /// </summary>
        public static string GeneralIsFirstTime
        {
            get
            {
                return AppSettings.GetValueOrDefault(IsFirstTime, IsFirstTimeDefault, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(IsFirstTime, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Key "LastName", empty when absent, migrated.
        /// </summary>
        public static string GeneralLastName
        {
            get
            {
                return AppSettings.GetValueOrDefault(LastName, LastNameDefault, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(LastName, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Key "EnglishName", empty when absent, migrated.
        /// </summary>
        public static string GeneralEnglishName
        {
            get
            {
                return AppSettings.GetValueOrDefault(EnglishName, EnglishNameDefault, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(EnglishName, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Backed by the key "SureNameEnglish", which is distinct from "SurenameEnglish" behind
        /// GeneralSurenameEnglish. Writing one never changes the other.
        /// </summary>
        public static string GeneralSureNameEnglish
        {
            get
            {
                return AppSettings.GetValueOrDefault(SureNameEnglish, SureNameEnglishDefault, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(SureNameEnglish, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Backed by "SurenameEnglish", lower-case n. See GeneralSureNameEnglish for the sibling
        /// key.
        /// </summary>
        public static string GeneralSurenameEnglish
        {
            get
            {
                return AppSettings.GetValueOrDefault(SurenameEnglish, SurenameEnglishDefault, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(SurenameEnglish, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// An instance property, but it reads the same shared store as everything else, so every
        /// instance returns the same value. For example, Current.AppTheme = 1 writes int 1 under
        /// "current_theme", and the next read returns 1. An absent key returns 0.
        /// </summary>
        public int AppTheme
        {
            get
            {
                return AppSettings.GetValueOrDefault(AppThemeKey, appThemeDefault, SolrarioPreferences);
            }

            set
            {
                // PropertyChanged fires only when AddOrUpdateValue returns true. Otherwise the
                // value is written without any notification.
                if (AppSettings.AddOrUpdateValue(AppThemeKey, value, SolrarioPreferences))
                    OnPropertyChanged(nameof(AppTheme));
            }
        }

        /// <summary>
        /// Same pattern as AppTheme, using the key "UWP_Platform" and int default 0.
        /// </summary>
        public int UwpPlatform
        {
            get
            {
                return AppSettings.GetValueOrDefault(UwpPlatformKey, uwpPlatformDefault, SolrarioPreferences);
            }

            set
            {
                if (AppSettings.AddOrUpdateValue(UwpPlatformKey, value, SolrarioPreferences))
                    OnPropertyChanged(nameof(UwpPlatform));
            }
        }

        /// <summary>
        /// A plain auto-property on the instance. It is not written to the store and raises no
        /// PropertyChanged, so its value lasts only as long as that instance. Setting it on Current
        /// is what makes it visible elsewhere.
        /// </summary>
        public SimpleAuth.Account FitBitXamAuthAccount { get; set; }

        /// <summary>
        /// Key "TotalStepsKey", stored as a string. This is separate from TotalSteps, an int under
        /// the key "TotalSteps", so the two can hold different counts.
        /// </summary>
        public static string GeneralTotalStepsCount
        {
            get
            {
                return AppSettings.GetValueOrDefault(TotalStepsKey, TotalStepsDefault, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(TotalStepsKey, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Backed by the key "StepCountDate" as a string. Date format and parsing are left to
        /// callers.
        /// </summary>
        public static string GeneralStepsCountDate
        {
            get
            {
                return AppSettings.GetValueOrDefault(StepCountDate, StepCountDateDefault, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(StepCountDate, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Calories are kept as a string, empty when absent. A caller summing values must parse
        /// them and handle the empty case.
        /// </summary>
        public static string GeneralTotalCalories
        {
            get
            {
                return AppSettings.GetValueOrDefault(TotalCalories, TotalCaloriesDefault, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(TotalCalories, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Distance is kept as a string, in whatever unit the caller wrote. UseKilometeres is
        /// stored separately and is not applied here.
        /// </summary>
        public static string GeneralTotalDistanceCovered
        {
            get
            {
                return AppSettings.GetValueOrDefault(TotalDistanceCovered, TotalDistanceCoveredDefault, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(TotalDistanceCovered, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Key "GoogleFit", string, empty default, migrated.
        /// </summary>
        public static string GeneralGoogleFit
        {
            get
            {
                return AppSettings.GetValueOrDefault(GoogleFit, GoogleFitDefualt, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(GoogleFit, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Key "HelathKit", spelled as in the constant, string, empty default, migrated.
        /// </summary>
        public static string GeneralHelathKit
        {
            get
            {
                return AppSettings.GetValueOrDefault(HelathKit, HelathKitDefualt, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(HelathKit, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// A string under the key "FitBit". It is unrelated to the bool under "modules_isfitbit"
        /// that IsFitbit uses.
        /// </summary>
        public static string GeneralFitBit
        {
            get
            {
                return AppSettings.GetValueOrDefault(FitBit, FitBitDefualt, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(FitBit, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Key "GarminFit", string, empty default, migrated.
        /// </summary>
        public static string GeneralGarminFit
        {
            get
            {
                return AppSettings.GetValueOrDefault(GarminFit, GarminFitDefualt, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(GarminFit, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Key "UserPolicy", string, empty when absent, migrated.
        /// </summary>
        public static string GeneralUserPolicy
        {
            get
            {
                return AppSettings.GetValueOrDefault(UserPolicy, UserPolicyDefault, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(UserPolicy, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// A string flag whose default is empty, not "false". A check for "false" will not match an
        /// unset value.
        /// </summary>
        public static string GeneralPushNotificationEnable
        {
            get
            {
                return AppSettings.GetValueOrDefault(PushNotificationEnable, PushNotificationEnableDefault, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(PushNotificationEnable, value, SolrarioPreferences);
            }
        }


        /// <summary>
        /// Key "XiaomiFit", string, empty default, migrated.
        /// </summary>
        public static string GeneralXiaomiFit
        {
            get
            {
                return AppSettings.GetValueOrDefault(XiaomiFit, XiaomiFitDefualt, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(XiaomiFit, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Reads with an explicit bool type argument and returns false when absent. Like AppTheme,
        /// the setter raises PropertyChanged only when AddOrUpdateValue returns true.
        /// </summary>
        public bool IsFitbit
        {
            get
            {
                return AppSettings.GetValueOrDefault<bool>(IsFitbitKey, isFitbitDefualt, SolrarioPreferences);
            }

            set
            {
                if (AppSettings.AddOrUpdateValue(IsFitbitKey, value, SolrarioPreferences))
                    OnPropertyChanged(nameof(IsFitbit));
            }
        }


        /// <summary>
        /// CallerMemberName fills in the calling member's name when no argument is given. The
        /// setters pass nameof explicitly, which yields the same string. With no subscribers, the
        /// null-conditional call does nothing.
        /// </summary>
        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName]string name = "") => PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));

        /// <summary>
        /// Returns "false" rather than an empty string when the key is absent, because of
        /// IsLocationDefault.
        /// </summary>
        public static string GeneralIsLocation
        {
            get
            {
                return AppSettings.GetValueOrDefault(IsLocation, IsLocationDefault, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(IsLocation, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Returns "true" when the key is absent. Because it is not migrated, it reads as "true"
        /// after MigratePreferences even if the unnamed store held "false".
        /// </summary>
        public static string GeneralAllowLocation
        {
            get
            {
                return AppSettings.GetValueOrDefault(AllowLocation, AllowLocationDefault, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(AllowLocation, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Key "ThaiPeople", string, empty when absent, migrated.
        /// </summary>
        public static string GeneralThaiPeople
        {
            get
            {
                return AppSettings.GetValueOrDefault(ThaiPeople, ThaiPeopleDefault, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(ThaiPeople, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Empty when no language has been stored. Callers need their own fallback for the empty
        /// case.
        /// </summary>
        public static string GeneralSelectedLanguage
        {
            get
            {
                return AppSettings.GetValueOrDefault(SelectedLanguage, SelectedLanguageDefault, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(SelectedLanguage, value, SolrarioPreferences);
            }
        }

        /*User */
        public static string GeneralUserId
        {
            // Backed by the key "UserId". This is separate from AccessUserId, so the two ids are
            // stored and cleared independently.
            get
            {
                return AppSettings.GetValueOrDefault(UserId, DefaultUserId, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(UserId, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// The property name differs from its key, "UserConfirmPin". The value is a string, empty
        /// when absent.
        /// </summary>
        public static string SaveConfirmPin
        {
            get
            {
                return AppSettings.GetValueOrDefault(UserConfirmPin, DefaultUserConfirmPin, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(UserConfirmPin, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Backed by the key "ActivateConditoin", spelled as in the constant, as a string with an
        /// empty default.
        /// </summary>
        public static string ActivateLater
        {
            get
            {
                return AppSettings.GetValueOrDefault(ActivateConditoin, DefaultActivateConditoin, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(ActivateConditoin, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// A DateTime read that returns DateTime.MinValue when absent, so MinValue signals that no
        /// date was saved. Not migrated.
        /// </summary>
        public static DateTime SaveBandDataDate
        {
            get
            {
                return AppSettings.GetValueOrDefault(BandDataDate, DefaultBandDataDate, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(BandDataDate, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// A string flag under "FaceFingerScanEnabled", empty when absent and copied by migration.
        /// </summary>
        public static string GeneralFaceFingerScanEnabled
        {
            get
            {
                return AppSettings.GetValueOrDefault(FaceFingerScanEnabled, DefaultFaceFingerScanEnabled, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(FaceFingerScanEnabled, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// A string flag under "OpenNotificationEnabled", empty when absent and copied by
        /// migration.
        /// </summary>
        public static string GeneralOpenNotificationEnabled
        {
            get
            {
                return AppSettings.GetValueOrDefault(OpenNotificationEnabled, DefaultOpenNotificationEnabled, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(OpenNotificationEnabled, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Backed by the key "ImportentInfoEnabled", spelled as in the constant, as a string flag
        /// with an empty default.
        /// </summary>
        public static string GeneralImportentInfoEnabled
        {
            get
            {
                return AppSettings.GetValueOrDefault(ImportentInfoEnabled, DefaulImportentInfoEnabled, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(ImportentInfoEnabled, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Key "ProfilePic", string, empty when absent, migrated.
        /// </summary>
        public static string GeneralProfilePic
        {
            get
            {
                return AppSettings.GetValueOrDefault(ProfilePic, ProfilePicDefault, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(ProfilePic, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Key "EmailAddress", string, empty when absent, migrated.
        /// </summary>
        public static string GeneralEmailAddress
        {
            get
            {
                return AppSettings.GetValueOrDefault(EmailAddress, DefaultEmailAddress, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(EmailAddress, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Key "AccessToken", string, empty when absent. An empty result means no token is stored.
        /// </summary>
        public static string GeneralAccessToken
        {
            get
            {
                return AppSettings.GetValueOrDefault(AccessToken, DefaultAccessToken, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(AccessToken, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Key "AccessUserId". This is separate from GeneralUserId, so setting one does not update
        /// the other.
        /// </summary>
        public static string GeneralAccessUserId
        {
            get
            {
                return AppSettings.GetValueOrDefault(AccessUserId, DefaultAccessUserId, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(AccessUserId, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Key "PhoneNumber". This is separate from GeneralMobileNo under "MobileNo"; the two
        /// values are independent.
        /// </summary>
        public static string GeneralPhoneNumber
        {
            get
            {
                return AppSettings.GetValueOrDefault(PhoneNumber, DefaultPhoneNumber, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(PhoneNumber, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Key "OtpCode", string, empty when absent, migrated.
        /// </summary>
        public static string GeneralOtpCode
        {
            get
            {
                return AppSettings.GetValueOrDefault(OtpCode, DefaultOtpCode, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(OtpCode, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Stored under "OtpSendTo", even though the property and constant say SentTo.
        /// </summary>
        public static string GeneralOtpSentTo
        {
            get
            {
                return AppSettings.GetValueOrDefault(OtpSentTo, DefaultOtpSentTo, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(OtpSentTo, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Key "DeviceId", string, empty when absent, migrated.
        /// </summary>
        public static string GeneralDeviceId
        {
            get
            {
                return AppSettings.GetValueOrDefault(DeviceId, DefaultDeviceId, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(DeviceId, value, SolrarioPreferences);
            }
        }

        public static string TelemedTermsAccepted
        {
            get
            {
                // Backed by the key "TelemedTermsAcceptedStat" as a string, so acceptance is
                // whatever text the caller wrote, and empty when absent.
                return AppSettings.GetValueOrDefault(TelemedTermsAcceptedStat, DefaultTelemedTermsAcceptedStat, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(TelemedTermsAcceptedStat, value, SolrarioPreferences);
            }
        }

        public static string LayoutWatcherStat
        {
            get
            {
                // Key "LayoutWatcher", not migrated, so its value is read only from the named
                // store.
                return AppSettings.GetValueOrDefault(LayoutWatcher, DefaultLayoutWatcher, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(LayoutWatcher, value, SolrarioPreferences);
            }
        }

        public static string GeneralAdvertiseId
        {
            get
            {
                // Key "AdvertiseId", string, empty when absent, migrated.
                return AppSettings.GetValueOrDefault(AdvertiseId, DefaultAdvertiseId, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(AdvertiseId, value, SolrarioPreferences);
            }
        }


        /////General

        public static string GeneralBirthDate
        {
            get
            {
                // Birth date stored as a string. The getter returns an empty string when absent
                // and does no parsing.
                return AppSettings.GetValueOrDefault(BirthDate, BirthDateDefault, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(BirthDate, value, SolrarioPreferences);
            }
        }

        public static string GeneralCreatedDate
        {
            get
            {
                // Key "CreatedDate", string date, empty when absent, migrated.
                return AppSettings.GetValueOrDefault(CreatedDate, CreatedDateDefault, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(CreatedDate, value, SolrarioPreferences);
            }
        }

        public static string GeneralFacebookId
        {
            get
            {
                // Key "FacebookId", string, empty when absent, migrated.
                return AppSettings.GetValueOrDefault(FacebookId, FacebookIdDefault, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(FacebookId, value, SolrarioPreferences);
            }
        }

        public static string GeneralLineId
        {
            get
            {
                // Key "LineId", string, empty when absent, migrated.
                return AppSettings.GetValueOrDefault(LineId, LineIdDefault, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(LineId, value, SolrarioPreferences);
            }
        }

        public static string GeneralModifiedDate
        {
            get
            {
                // Key "ModifiedDate", string date, empty when absent, migrated.
                return AppSettings.GetValueOrDefault(ModifiedDate, ModifiedDateDefault, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(ModifiedDate, value, SolrarioPreferences);
            }
        }

        public static string GeneralNationality
        {
            get
            {
                // Key "Nationality", string, empty when absent, migrated.
                return AppSettings.GetValueOrDefault(Nationality, NationalityDefault, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(Nationality, value, SolrarioPreferences);
            }
        }

        public static string GeneralFillColor
        {
            get
            {
                // Key "FillColor" as a string. It is not in the migration list.
                return AppSettings.GetValueOrDefault(FillColor, FillColorDefault, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(FillColor, value, SolrarioPreferences);
            }
        }

        public static string GeneralThisPage
        {
            get
            {
                // Key "ThisPage" as a string. It is not in the migration list.
                return AppSettings.GetValueOrDefault(ThisPage, ThisPageDefault, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(ThisPage, value, SolrarioPreferences);
            }
        }

        public static string GeneralPolicyStatus
        {
            get
            {
                // Key "PolicyStatus", string, empty when absent, migrated.
                return AppSettings.GetValueOrDefault(PolicyStatus, PolicyStatusDefault, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(PolicyStatus, value, SolrarioPreferences);
            }
        }

        public static string GeneralVersion
        {
            get
            {
                // Stored under the plain key "Version", separate from the three consent version
                // keys.
                return AppSettings.GetValueOrDefault(Version, VersionDefault, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(Version, value, SolrarioPreferences);
            }
        }

        public static string GeneralMobileNo
        {
            get
            {
                // Key "MobileNo", string, empty when absent, migrated.
                return AppSettings.GetValueOrDefault(MobileNo, MobileNoDefault, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(MobileNo, value, SolrarioPreferences);
            }
        }

        public static string GeneralIdCardNo
        {
            get
            {
                // Key "IdCardNo", string, empty when absent, migrated.
                return AppSettings.GetValueOrDefault(IdCardNo, IdCardNoDefault, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(IdCardNo, value, SolrarioPreferences);
            }
        }

        public static string GeneralGender
        {
            get
            {
                // Key "Gender", string, empty when absent, migrated.
                return AppSettings.GetValueOrDefault(Gender, GenderDefault, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(Gender, value, SolrarioPreferences);
            }
        }

        public static string GeneralMemberNo
        {
            get
            {
                // Key "MemberNo", string, empty when absent, migrated.
                return AppSettings.GetValueOrDefault(MemberNo, MemberNoDefault, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(MemberNo, value, SolrarioPreferences);
            }
        }

        public static DateTime GeneralAppTimeOut
        {
            get
            {
                // An absent key returns AppTimeOutDefault, the instant captured when the type was
                // initialised. For example, if the type loaded at 08:00 UTC and nothing was
                // stored, a read at 09:00 still returns 08:00.
                return AppSettings.GetValueOrDefault(AppTimeOut, AppTimeOutDefault, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(AppTimeOut, value, SolrarioPreferences);
            }
        }

        public static int GeneralAppPoint
        {
            get
            {
                // Stored as an int. For example, writing 250 stores int 250 under "AppPoint" and
                // the next read returns 250; an absent key returns 0.
                return AppSettings.GetValueOrDefault(AppPoint, AppPointDefault, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(AppPoint, value, SolrarioPreferences);
            }
        }

        public static bool GeneralHasBauCategory
        {
            get
            {
                // A bool that is false when absent. It is not migrated, so only values written to
                // the named store count.
                return AppSettings.GetValueOrDefault(HasBauCategory, HasBauCategoryDefault, SolrarioPreferences);


            }

            set
            {
                AppSettings.AddOrUpdateValue(HasBauCategory, value, SolrarioPreferences);
            }
        }

        public static bool GeneralIsTopUp
        {
            get
            {
                // A bool that is false when absent. Like HasBauCategory, it has no migration
                // entry.
                return AppSettings.GetValueOrDefault(IsTopUp, IsTopUpDefault, SolrarioPreferences);
            }

            set
            {
                AppSettings.AddOrUpdateValue(IsTopUp, value, SolrarioPreferences);
            }
        }

        /// <summary>
        /// Stored key "TotalSteps", which differs from "TotalStepsKey" used by
        /// GeneralTotalStepsCount.
        /// </summary>
        private const string TotalStepsCounted = "TotalSteps";
        private static readonly int TotalStepsCountedDefault = 0;
        /// <summary>
        /// The stored string is "UseKilometeres", matching the property name, not this constant's
        /// spelling.
        /// </summary>
        private const string UseKilometers = "UseKilometeres";
        private static readonly bool UseKilometersDefault = true;

        /// <summary>
        /// Steps the phone counted itself; distances are shown in kilometres unless set otherwise.
        /// Neither is migrated.
        /// </summary>
        public static int TotalSteps
        {
            // An int read with default 0, so an absent key and a count of zero look the same.
            get { return AppSettings.GetValueOrDefault(TotalStepsCounted, TotalStepsCountedDefault, SolrarioPreferences); }
            // Writes an int. It does not update the string GeneralTotalStepsCount.
            set { AppSettings.AddOrUpdateValue(TotalStepsCounted, value, SolrarioPreferences); }
        }

        public static bool UseKilometeres
        {
            // A bool read under "UseKilometeres" that returns true when absent.
            get { return AppSettings.GetValueOrDefault(UseKilometers, UseKilometersDefault, SolrarioPreferences); }
            // Writes the bool to the named store. Unlike IsFitbit, this setter raises no
            // PropertyChanged.
            set { AppSettings.AddOrUpdateValue(UseKilometers, value, SolrarioPreferences); }
        }


        #endregion
    }


}
