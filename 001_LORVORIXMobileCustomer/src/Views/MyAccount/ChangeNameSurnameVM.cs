/*
 * View model for a screen that updates a customer's name. It exposes bindable properties, each of
 * which raises PropertyChanged only when its value actually changes. The back command pops the
 * page from Navigation. PersonalUpdateApi builds an update request from values stored in Settings
 * and from the base64 images collected in the shared Constants attachment lists. On success it
 * stores the returned batch number and empties those lists. GetOtpCode chooses an OTP channel,
 * records the destination in Settings and saves the returned reference number; both calls set
 * Showloading while they run.
 */
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    public class ChangeNameSurnameVM : BaseViewModel
    {
        public ChangeNameSurnameVM(INavigation _Nav) : base(null)
        {
            // The stored INavigation is what BackCommandAsync pops, so a null _Nav would make the
            // back command fail when invoked.
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);

        }

        #region Variables
        /// <summary>
        /// Each backing field below feeds the property of the same name. The setters compare before
        /// assigning, so assigning an unchanged value raises no notification.
        /// </summary>
        bool _IsCustomerforVisible;
        private ObservableCollection<AttachmentImageList> _AttachmentPictureList;
        private ObservableCollection<NewAttachmentImageList> _NewIdAttachmentList;
        /// <summary>
        /// Both camera icons start as the same image file name; only their setters change them
        /// afterwards.
        /// </summary>
        string _camerablueCertificate = "camerablue.png";
        string _camerablueIdcard = "camerablue.png";
        string _FirstName;
        string _LastName;
        string _NameEnglish;
        string _SureNameEnglish;
        string _Camerablue = "camerablue.png";
        string _SurenameEng;
        bool _Showloading;
        /// <summary>
        /// The continue button starts with grey text (#AFAFAF) and a grey arrow image.
        /// </summary>
        Color _ContinueBtnColorText = Color.FromHex("#AFAFAF");
        string _ContinueBtnArrow = "lightGrayArrow.png";
        #endregion

        #region Properties 

        public string camerablueCertificate
        {
            get
            {
                return _camerablueCertificate;
            }
            set
            {
                if (_camerablueCertificate != value)
                {
                    _camerablueCertificate = value;
                    OnPropertyChanged(nameof(camerablueCertificate));
                }
            }
        }

        public string camerablueIdcard
        {
            get
            {
                return _camerablueIdcard;
            }
            set
            {
                if (_camerablueIdcard != value)
                {
                    _camerablueIdcard = value;
                    OnPropertyChanged(nameof(camerablueIdcard));
                }
            }
        }

        public bool IsCustomerforVisible
        {
            get
            {
                return _IsCustomerforVisible;
            }
            set
            {
                if (_IsCustomerforVisible != value)
                {
                    _IsCustomerforVisible = value;
                    OnPropertyChanged(nameof(IsCustomerforVisible));
                }
            }
        }
       
        /// <summary>
        /// Replacing the whole collection notifies the binding; adding or removing items is
        /// signalled by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<AttachmentImageList> AttachmentPictureList
        {
            get
            {
                return _AttachmentPictureList;
            }
            set
            {
                if (_AttachmentPictureList != value)
                {
                    _AttachmentPictureList = value;
                    OnPropertyChanged(nameof(AttachmentPictureList));
                }
            }
        }

        public ObservableCollection<NewAttachmentImageList> NewIdAttachmentList
        {
            get
            {
                return _NewIdAttachmentList;
            }
            set
            {
                if (_NewIdAttachmentList != value)
                {
                    _NewIdAttachmentList = value;
                    OnPropertyChanged(nameof(NewIdAttachmentList));
                }
            }
        }

        public string FirstName
        {
            get
            {
                return _FirstName;
            }
            set
            {
                if (_FirstName != value)
                {
                    // Every space is removed before storing, so "Ann Marie" is kept as "AnnMarie".
                    // The guard compares the raw value with the stripped stored one, so assigning
                    // "Ann Marie" again still notifies. A null value that differs from the stored
                    // one throws inside Replace.
                    _FirstName = value.Replace(" ", string.Empty); ;
                    OnPropertyChanged(nameof(FirstName));
                }
            }
        }

        public string LastName
        {
            get
            {
                return _LastName;
            }
            set
            {
                if (_LastName != value)
                {
                    _LastName = value;
                    OnPropertyChanged(nameof(LastName));
                }
            }
        }
        public string NameEnglish
        {
            get
            {
                return _NameEnglish;
            }
            set
            {
                if (_NameEnglish != value)
                {
                    _NameEnglish = value;
                    OnPropertyChanged(nameof(NameEnglish));
                }
            }
        }
        public string SureNameEnglish
        {
            get
            {
                return _SureNameEnglish;
            }
            set
            {
                if (_SureNameEnglish != value)
                {
                    _SureNameEnglish = value;
                    OnPropertyChanged(nameof(SureNameEnglish));
                }
            }
        }
        public string Camerablue
        {
            get
            {
                return _Camerablue;
            }
            set
            {
                if (_Camerablue != value)
                {
                    _Camerablue = value;
                    OnPropertyChanged(nameof(Camerablue));
                }
            }
        }
        public string SurenameEng
        {
            get
            {
                return _SurenameEng;
            }
            set
            {
                if (_SurenameEng != value)
                {
                    _SurenameEng = value;
                    OnPropertyChanged(nameof(SurenameEng));
                }
            }
        }
        public bool Showloading
        {
            get
            {
                return _Showloading;
            }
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
        /// Computed on every read from the selected language: "Thai" gives the Thai loading gif and
        /// any other value gives the English one. The property raises no change notification of its
        /// own.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    return "showloading_th.gif";
                }
                else
                {
                    return "showloading_en.gif";
                }
            }
        }
        public Color ContinueBtnColorText
        {
            get
            {
                return _ContinueBtnColorText;
            }
            set
            {
                if (_ContinueBtnColorText != value)
                {
                    _ContinueBtnColorText = value;
                    OnPropertyChanged(nameof(ContinueBtnColorText));
                }
            }
        }
        public string ContinueBtnArrow
        {
            get
            {
                return _ContinueBtnArrow;
            }
            set
            {
                if (_ContinueBtnArrow != value)
                {
                    _ContinueBtnArrow = value;
                    OnPropertyChanged(nameof(ContinueBtnArrow));
                }
            }
        }
        #endregion

        #region DelegateCommand
        public DelegateCommand BackCommand { get; }
        /// <summary>
        /// async void is used because DelegateCommand takes a void handler; exceptions from
        /// PopAsync are not returned to the caller.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }
        #endregion

        #region Functions
        /// <summary>
        /// The request is only sent when _businessCode is set; results arrive through the success
        /// and failure callbacks passed to PersonalUpdateRequestApi, not through the returned task.
        /// </summary>
        public async Task PersonalUpdateApi()
        {
            try
            {
                // Set before the connectivity check, so the offline branch and both catch paths
                // each clear it again.
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    var birthDates = Convert.ToDateTime(Settings.GeneralBirthDate);
                    // Task.Run moves list building and parsing off the caller's thread. Because
                    // the task is awaited, parse exceptions inside it still reach the outer catch.
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            // documentName receives the images from Constants.attachmentImageLists
                            // and is sent as imgDocChangeName. documentNames receives those from
                            // Constants.newAttachmentImageLists and is sent as imgDocCardPersonal.
                            // For example, two images in the first list and one in the second give
                            // lists of two and one base64 strings. Both Constants lists must be
                            // filled before this method is called.
                            List<string> documentName = new List<string>();
                            List<string> documentNames = new List<string>();
                            foreach (AttachmentImageList documentList in Constants.attachmentImageLists)
                            {
                                documentName.Add(documentList.AttachImageBase64);
                            }

                            foreach (NewAttachmentImageList documentNamess in Constants.newAttachmentImageLists)
                            {
                                documentNames.Add(documentNamess.AttachImageBase64);
                            }

                            // Convert.ToDateTime, Convert.ToBoolean and int.Parse read stored
                            // setting strings. Text that cannot be parsed throws here, and the
                            // user then sees the generic "Something went wrong" alert.
                            var reqList = new PersonalUpdateRequestModel
                            {
                                birthDate = Convert.ToDateTime(Settings.GeneralBirthDate),
                                createdDate = Convert.ToDateTime(Settings.GeneralCreatedDate),
                                firstNameEN = Settings.GeneralEnglishName,
                                firstNameTH = Settings.GeneralFirstName,
                                gender = "",
                                lastNameEN = Settings.GeneralSureNameEnglish,
                                lastNameTH = Settings.GeneralLastName,
                                memberNo = "",
                                middleNameEN = "",
                                middleNameTH = "",
                                modifiedDate = Convert.ToDateTime(Settings.GeneralCreatedDate),
                                nationality = Settings.GeneralNationality,
                                passportNo = "",
                                policyStatus = Convert.ToBoolean(Settings.GeneralPolicyStatus),
                                version = int.Parse(Settings.GeneralVersion),
                                imgDocChangeName = documentName,
                                imgDocCardPersonal = documentNames,
                                lineID = Settings.GeneralLineId,
                                facebookID = Settings.GeneralFacebookId,
                                mobileNo = Settings.GeneralPhoneNumber,
                                email = Settings.GeneralEmailAddress,
                                changeType = "1",

                            };
                            // The success callback only schedules work on the main thread. The
                            // property changes and the shared list resets then happen there, where
                            // bound UI can observe them.
                            await _businessCode.PersonalUpdateRequestApi(reqList, async (object resObj) =>
                            {
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    try
                                    {
                                        var requestList = resObj as PersonalUpdateResponseModel;
                                        // Only a response that casts to
                                        // PersonalUpdateResponseModel is treated as success. Its
                                        // BatchNo is kept in Constants.BatchNumber, and fresh
                                        // empty collections replace the two shared lists so the
                                        // next submission starts with no images.
                                        if (requestList != null)
                                        {
                                            Showloading = false;
                                            Constants.BatchNumber = requestList.BatchNo;
                                            Constants.attachmentImageLists = new ObservableCollection<AttachmentImageList>();
                                            Constants.newAttachmentImageLists = new ObservableCollection<NewAttachmentImageList>();
                                        }
                                        // Cleared whether or not the cast succeeded, so the
                                        // loading indicator never stays on after a success
                                        // callback.
                                        Showloading = false;
                                        Showloading = false;
                                    }
                                    catch (Exception EX)
                                    {
                                        // An exception while handling the response only hides the
                                        // UserDialogs loading indicator.
                                        UserDialog.HideLoading();
                                    }
                                   
                                });
                              
                            }, (object objj) =>
                            {
                                // The failure callback shows the failure object's text in an alert
                                // and turns the loading flag off.
                                PersonalUpdateResponseModel response = objj as PersonalUpdateResponseModel;
                                Acr.UserDialogs.UserDialogs.Instance.Alert(response.ToString(), "Alert", "Ok");
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    // When there is no connection the indicator is cleared before the alert is
                    // awaited, so it is gone while the message is shown.
                    Showloading = false;
                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception e)
            {
                // Reached by exceptions from parsing or from the API call itself; the user gets
                // one generic alert.
                Showloading = false;
                Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        /// <summary>
        /// Follows the same pattern as PersonalUpdateApi: loading flag, connectivity check, work in
        /// Task.Run and callbacks to RequestOtpApi.
        /// </summary>
        public async Task GetOtpCode()
        {
            try
            {
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {

                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            // Null settings become empty strings so the request fields are never
                            // null.
                            var mobileNum = Settings.GeneralEmailAddress == null ? string.Empty : Settings.GeneralEmailAddress;
                            var emailAddress = Settings.GeneralPhoneNumber == null ? string.Empty : Settings.GeneralPhoneNumber;

                            // The type is 1 whenever the phone number is not blank, whatever the
                            // email holds, and 2 otherwise. Phone set and email blank gives 1.
                            // Phone blank and email set gives 2. Both blank also gives 2.
                            var otpType = !string.IsNullOrWhiteSpace(Settings.GeneralPhoneNumber) && !string.IsNullOrWhiteSpace(Settings.GeneralEmailAddress) ? 1 :
                                !string.IsNullOrWhiteSpace(Settings.GeneralPhoneNumber) ? 1 : 2;
                            // GeneralOtpSentTo is written before the request is sent, so it is set
                            // even if the OTP call later fails.
                            if (otpType == 1)
                            {
                                Settings.GeneralOtpSentTo = emailAddress;

                            }
                            else if (otpType == 2)
                            {
                                Settings.GeneralOtpSentTo = mobileNum;
                            }
                            // The request carries the fixed appName "CNMobile", both contact
                            // values and the chosen otpType.
                            var reqList = new RequestOtpModel
                            {
                                appName = "CNMobile",
                                phoneNo = emailAddress,
                                email = mobileNum,
                                otpType = otpType,
                            };
                            await _businessCode.RequestOtpApi(reqList, async (object resObj) =>
                            {
                                try
                                {
                                    // This try only covers scheduling the delegate; an exception
                                    // thrown inside the delegate on the main thread is not caught
                                    // here.
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        var requestList = resObj as ResponseOtpModel;
                                        if (requestList != null)
                                        {
                                            // Only a message of exactly "OK" stores
                                            // content.refNumber in GeneralOtpCode. Any other
                                            // message just hides the loading dialog and leaves the
                                            // previous code in place.
                                            if (requestList.message == "OK")
                                            {
                                                Settings.GeneralOtpCode = requestList.content.refNumber;
                                                UserDialogs.Instance.HideLoading();

                                            }
                                            else
                                            {
                                                UserDialogs.Instance.HideLoading();

                                            }

                                        }

                                        // Runs after any response, including one that fails the
                                        // cast, so the loading flag is always reset on the main
                                        // thread.
                                        Showloading = false;
                                    });

                                }
                                catch (Exception e)
                                {
                                    UserDialog.HideLoading();
                                    Showloading = false;
                                }
                            }, (object objj) =>
                            {
                                // The failure callback takes no action on its argument and only
                                // clears both loading indicators.
                                Showloading = false;
                                UserDialog.HideLoading();
                            });
                        }
                    }).ConfigureAwait(false);
                    // Cleared once the Task.Run work returns. Because of ConfigureAwait(false),
                    // this line may run off the main thread and may run before the callbacks have
                    // fired.
                    Showloading = false;
                }
                else
                {
                    Showloading = false;
                    // Offline, this method only hides the loading indicators and shows no alert,
                    // unlike PersonalUpdateApi.
                    Acr.UserDialogs.UserDialogs.Instance.Loading().Hide();
                }
            }
            catch (Exception e)
            {
                // Any exception ends with both indicators hidden and no message shown to the user.
                Showloading = false;
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
            }
        }
        #endregion
    }
}
