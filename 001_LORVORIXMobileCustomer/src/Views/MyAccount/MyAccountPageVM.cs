/*
 * Backs a customer account screen. The view model loads the user's profile from a server call into
 * bindable properties and into app-wide Settings, and opens pages for editing the email, phone
 * number, names and Line and Facebook IDs. It also lets the user take, pick or delete a profile
 * picture. A chosen picture is kept in Settings.GeneralProfilePic as a base64 string, so the
 * constructor restores it the next time the view model is built. The constructor only sets up
 * commands and the picture; the owner must call GetUserInfo to fill the account fields.
 */
using System;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interface;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Utility;
using Plugin.Connectivity;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    public partial class MyAccountPage : ContentPage
    {
        public MyAccountPage()
        {
            InitializeComponent();
        }
    }

    public class MyAccountPageVM : BaseViewModel
    {
        /// <summary>
        /// Stores the navigation stack that every command uses, wires each command to its handler,
        /// then chooses the initial profile picture.
        /// </summary>
        public MyAccountPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            // Each handler is async void, so the command returns before the handler's awaits
            // finish, and handler exceptions are not passed back to the command.
            BackCommand = new DelegateCommand(async (obj) => BackCommandAsync(obj));
            ChangeEmailCommand = new DelegateCommand(async (obj) => ChangeEmailCommandAsync(obj));
            ChangePhoneNumberCommand = new DelegateCommand(async (obj) => ChangeNumberCommandAsync(obj));
            EditSurnameCommand = new DelegateCommand(async (obj) => EditSurnameCommandAsync(obj));
            ChangeLineCommand = new DelegateCommand(async (obj) => ChangeLineCommandAsync(obj));
            ChangeFacebookCommand = new DelegateCommand(async (obj) => ChangeFacebookCommandAsync(obj));
            AddProfilePicCommand = new DelegateCommand(async (obj) => AddProfileCommandAsync(obj));

            try
            {
                // A non-empty stored value is treated as base64 image data; if decoding throws,
                // the catch below falls back to the same gender default.
                if (Settings.GeneralProfilePic != string.Empty)
                {
                    ProfileImg = Utility.Utility.GetImageFromBase64(Settings.GeneralProfilePic);
                }
                else
                {
                    // Null, empty or "F" gives homeprofile.png; any other code, such as "M", gives
                    // BoyProfile.png.
                    if (string.IsNullOrEmpty(Settings.GeneralGender) || Settings.GeneralGender == "F")
                    {
                        ProfileImg = ImageSource.FromFile("homeprofile.png");
                    }
                    else
                    {
                        ProfileImg = ImageSource.FromFile("BoyProfile.png");
                    }
                }
            }
            catch
            {
                if (string.IsNullOrEmpty(Settings.GeneralGender) || Settings.GeneralGender == "F")
                {
                    ProfileImg = ImageSource.FromFile("homeprofile.png");
                }
                else
                {
                    ProfileImg = ImageSource.FromFile("BoyProfile.png");
                }
            }
        }

        UserInfoResponseModel userInfo;

        /// <summary>
        /// Each property below raises PropertyChanged only when the new value differs, so assigning
        /// the same value again does not refresh bindings.
        /// </summary>
        private string _FullName;
        public string FullName
        {
            get { return _FullName; }
            set
            {
                if (_FullName != value)
                {
                    _FullName = value;
                    OnPropertyChanged(nameof(FullName));
                }
            }
        }

        private string _Surname;
        public string Surname
        {
            get { return _Surname; }
            set
            {
                if (_Surname != value)
                {
                    _Surname = value;
                    OnPropertyChanged(nameof(Surname));
                }
            }
        }

        private string _TelephoneNumber;
        public string TelephoneNumber
        {
            get { return _TelephoneNumber; }
            set
            {
                if (_TelephoneNumber != value)
                {
                    _TelephoneNumber = value;
                    OnPropertyChanged(nameof(TelephoneNumber));
                }
            }
        }

        private string _Email;
        public string Email
        {
            get { return _Email; }
            set
            {
                if (_Email != value)
                {
                    _Email = value;
                    OnPropertyChanged(nameof(Email));
                }
            }
        }

        private string _LineId;
        public string LineId
        {
            get { return _LineId; }
            set
            {
                if (_LineId != value)
                {
                    _LineId = value;
                    OnPropertyChanged(nameof(LineId));
                }
            }
        }

        private string _FacebookId;
        public string FacebookId
        {
            get { return _FacebookId; }
            set
            {
                if (_FacebookId != value)
                {
                    _FacebookId = value;
                    OnPropertyChanged(nameof(FacebookId));
                }
            }
        }

        /// <summary>
        /// Starts with a fixed address text; nothing in this class assigns it afterwards.
        /// </summary>
        private string _DeliveryAddress = "12 Sample Street, Sample District, Sample City 10000";
        public string DeliveryAddress
        {
            get { return _DeliveryAddress; }
            set
            {
                if (_DeliveryAddress != value)
                {
                    _DeliveryAddress = value;
                    OnPropertyChanged(nameof(DeliveryAddress));
                }
            }
        }

        private ImageSource _ProfileImg;
        public ImageSource ProfileImg
        {
            get { return _ProfileImg; }
            set
            {
                if (_ProfileImg != value)
                {
                    _ProfileImg = value;
                    OnPropertyChanged("ProfileImg");
                }
            }
        }

        private string _PageType;
        public string PageType
        {
            get { return _PageType; }
            set
            {
                if (_PageType != value)
                {
                    _PageType = value;
                    OnPropertyChanged("PageType");
                }
            }
        }

        private bool _Showloading;
        public bool Showloading
        {
            get { return _Showloading; }
            set
            {
                if (_Showloading != value)
                {
                    _Showloading = value;
                    OnPropertyChanged(nameof(Showloading));
                }
            }
        }

        /// <summary>
        /// Computed on each read and never announced through PropertyChanged. Only the exact value
        /// "Thai" selects the Thai animation; any other value, null included, gives the English
        /// one.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    return "showloading_th.gif";
                }
                return "showloading_en.gif";
            }
        }

        public DelegateCommand BackCommand { get; }
        public DelegateCommand ChangeEmailCommand { get; }
        public DelegateCommand ChangePhoneNumberCommand { get; }
        public DelegateCommand AddProfilePicCommand { get; }
        public DelegateCommand ChangeLineCommand { get; }
        public DelegateCommand ChangeFacebookCommand { get; }
        public DelegateCommand EditSurnameCommand { get; }

        /// <summary>
        /// Shows the loading state and, only when a network connection is reported, calls the
        /// user-info API on a pool thread. On success the response is copied both into Settings,
        /// which the constructor and EditSurnameCommandAsync read later, and into the bindable
        /// fields. The error callback only clears the loading state. Without a connection the
        /// loading state is cleared and an alert is shown instead.
        /// </summary>
        public async Task GetUserInfo()
        {
            try
            {
                Showloading = true;

                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        // With no business-code service from the base class, no request is made.
                        if (_businessCode != null)
                        {
                            await _businessCode.GetUserInfoApi(async (resObj) =>
                            {
                                try
                                {
                                    // The try only covers queuing this delegate. Exceptions thrown
                                    // inside it happen later on the main thread and are not caught
                                    // by the catch below. Marshalling is needed because bound
                                    // properties are set inside it.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        UserInfoResponseModel res = resObj as UserInfoResponseModel;

                                        // A response that is null or of another type leaves every
                                        // field and setting unchanged.
                                        if (res != null)
                                        {
                                            userInfo = res;

                                            // Thai names go to GeneralFirstName and
                                            // GeneralLastName, and English names to the English
                                            // settings; EditSurnameCommandAsync copies all four
                                            // back out.
                                            Settings.GeneralFirstName = res.firstNameTH;
                                            Settings.GeneralLastName = res.lastNameTH;
                                            Settings.GeneralEnglishName = res.firstNameEN;
                                            Settings.GeneralSureNameEnglish = res.lastNameEN;

                                            Settings.GeneralEmailAddress = res.email;
                                            Settings.GeneralPhoneNumber = res.mobileNo;
                                            Settings.GeneralFacebookId = res.facebookID;
                                            Settings.GeneralLineId = res.lineID;
                                            // Storing the gender here decides which default
                                            // picture the constructor and the delete action choose
                                            // later.
                                            Settings.GeneralGender = res.gender;
                                            Settings.GeneralMemberNo = res.memberNo;

                                            TelephoneNumber = res.mobileNo;
                                            Email = res.email;
                                            FacebookId = res.facebookID;
                                            LineId = res.lineID;

                                            Constants.UserPolicyStatus = res.policyStatus;
                                            Settings.GeneralVersion = res.version.ToString();
                                            Settings.GeneralHasBauCategory = res.HasBauCategory;

                                            Settings.GeneralIsTopUp = res.isTopUp;

                                            Showloading = false;
                                        }

                                    });
                                }
                                catch (Exception)
                                {
                                    Showloading = false;
                                }
                            }, (objj) =>
                            {
                                // Failure callback: only the loading state is cleared, and fields
                                // keep their previous values.
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    Showloading = false;
                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception)
            {
                Showloading = false;
                Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        private async void ChangeEmailCommandAsync(object obj)
        {
            // The flag is set before the push, so it is already in place when the new page is
            // constructed.
            Constants.IsAddedPhoneNum = true;
            await Navigation.PushAsync(new ChangeEmailPage());
        }

        private async void ChangeNumberCommandAsync(object obj)
        {
            // Both flags are set before the page is created and pushed.
            Constants.IsChaingPhnNum = true;
            Constants.IsAddedEmail = true;
            await Navigation.PushAsync(new ChangePhoneNumberPage());

        }

        /// <summary>
        /// Copies the cached English and Thai names into the shared registration model, so it holds
        /// the values last stored by GetUserInfo when the page opens.
        /// </summary>
        private async void EditSurnameCommandAsync(object obj)
        {
            Constants.NewUserRegitration.firstNameEN = Settings.GeneralEnglishName;
            Constants.NewUserRegitration.lastNameEN = Settings.GeneralSureNameEnglish;
            Constants.NewUserRegitration.firstNameTH = Settings.GeneralFirstName;
            Constants.NewUserRegitration.lastNameTH = Settings.GeneralLastName;

            await Navigation.PushAsync(new ChangeNameSurnamePage());

        }

        private async void ChangeLineCommandAsync(object obj)
        {
            await Navigation.PushAsync(new ChangeLineAccountPage());
        }

        private async void ChangeFacebookCommandAsync(object obj)
        {
            await Navigation.PushAsync(new ChangeFacebookIDPage());
        }

        /// <summary>
        /// Shows an action sheet on the main thread with three choices plus cancel, and runs one
        /// branch for the chosen action. Taking or picking a photo first ensures the needed
        /// permission. It then stores the image as base64 in Settings and shows it. Deleting resets
        /// the picture to the gender default.
        /// </summary>
        private async void AddProfileCommandAsync(object obj)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var action = await Acr.UserDialogs.UserDialogs.Instance.ActionSheetAsync(AppResource.txtAddPhoto, AppResource.LabelCanceled, null, null, AppResource.txtChoosePhoto, AppResource.txtTakePhoto, AppResource.txtDeletePhoto);

                // The choice is matched against fixed English and Thai strings, not the
                // AppResource texts passed in. A branch runs only when the resource text equals
                // one of these literals; cancel or any other text does nothing.
                if (action == "Take Photo" || action == "ถ่ายภาพ")
                {
                    try
                    {
                        // Permission is requested only when it is not already granted. If the
                        // request is refused, capture is skipped silently.
                        var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Camera);
                        if (status != PermissionStatus.Granted)
                        {
                            var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Camera);
                            // The request returns a dictionary keyed by permission, and the camera
                            // entry replaces the earlier status.
                            status = results[Permission.Camera];
                        }

                        if (status == PermissionStatus.Granted)
                        {
                            if (!CrossMedia.Current.IsCameraAvailable)
                            {
                                Acr.UserDialogs.UserDialogs.Instance.Alert("No camera avaialble.", null, "OK");
                                return;
                            }

                            // CompressionQuality uses a 0 to 100 scale, so 50 sits midway;
                            // metadata is not kept.
                            StoreCameraMediaOptions options = new StoreCameraMediaOptions()
                            {
                                Directory = "ProfileImage",
                                Name = "profile.png",
                                SaveMetaData = false,
                                CompressionQuality = 50

                            };

                            var file = await CrossMedia.Current.TakePhotoAsync(options);

                            // Null means the user cancelled the camera, and the stored picture
                            // stays as it was.
                            if (file == null)
                            {
                                return;
                            }
                            // Reads the saved file through the platform IMediaService and stores
                            // the bytes as base64 so they persist in Settings. It then decodes
                            // that same string for display, as the constructor does on the next
                            // visit.
                            Settings.GeneralProfilePic = Convert.ToBase64String(await DependencyService.Get<IMediaService>().GetMediaInBytes(file.Path));
                            ProfileImg = Utility.Utility.GetImageFromBase64(Settings.GeneralProfilePic);
                        }
                        Showloading = false;
                    }
                    catch (Exception)
                    {
                        Showloading = false;
                    }
                }
                else if (action == "Choose Existing" || action == "เลือกภาพจากคลังภาพ")
                {
                    try
                    {
                        // Same permission pattern as the camera branch, but for the photo library.
                        var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Photos);
                        if (status != PermissionStatus.Granted)
                        {
                            var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Photos);
                            status = results[Permission.Photos];
                        }

                        if (status == PermissionStatus.Granted)
                        {
                            // Unlike the camera branch, an unsupported picker returns without an
                            // alert.
                            if (!CrossMedia.Current.IsPickPhotoSupported)
                            {
                                return;
                            }
                            var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                            {
                                SaveMetaData = false,
                                CompressionQuality = 50
                            });

                            // Null means the user left the picker without choosing, so nothing
                            // changes.
                            if (file == null)
                            {
                                return;
                            }
                            Settings.GeneralProfilePic = Convert.ToBase64String(await DependencyService.Get<IMediaService>().GetMediaInBytes(file.Path));
                            ProfileImg = Utility.Utility.GetImageFromBase64(Settings.GeneralProfilePic);
                        }
                        Showloading = false;
                    }
                    catch (Exception)
                    {
                        Showloading = false;
                    }
                }
                else if (action == "Delete Profile Picture" || action == "ลบภาพโปรไฟล์")
                {
                    try
                    {

                        if (string.IsNullOrEmpty(Settings.GeneralGender) ||
                                        Settings.GeneralGender == "F")
                        {
                            // Stores a file name rather than base64 data. The constructor passes
                            // any non-empty value to the base64 decoder, and its catch yields this
                            // same gender default if decoding throws.
                            Settings.GeneralProfilePic = "homeprofile.png";
                        }
                        else
                        {
                            Settings.GeneralProfilePic = "BoyProfile.png";
                        }
                        ProfileImg = ImageSource.FromFile(Settings.GeneralProfilePic);

                        Showloading = false;
                    }
                    catch (Exception)
                    {
                        Showloading = false;
                    }
                }
            });
        }
    }
}
