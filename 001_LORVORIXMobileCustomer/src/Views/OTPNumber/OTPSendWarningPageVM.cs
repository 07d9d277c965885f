/*
 * A view model for a warning page shown before a one-time code is entered. Title and Message bind
 * to the page, and PageType carries which change is being confirmed. Back pops the page and
 * Continue pushes KeyOTPNumberPage with the same PageType. GetOtpCode asks _businessCode for a
 * code, records in Settings where it was sent, stores the returned reference number and hides the
 * loading indicator on every path it handles.
 */
using System;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.OTPNumber
{
    public class OTPSendWarningPageVM : BaseViewModel
    {
        #region Properties
        string _Title;
        string _Message;
        string _PageType;
        #endregion

        #region Binding Propeties
        /// <summary>
        /// Each setter raises OnPropertyChanged only when the new value differs from the stored
        /// one, so assigning the same string again does not refresh the bindings.
        /// </summary>
        public string Title
        {
            get
            {
                return _Title;
            }

            set
            {
                if (_Title != value)
                {
                    _Title = value;
                    OnPropertyChanged(nameof(Title));
                }

            }
        }
        public string Message
        {
            get
            {
                return _Message;
            }

            set
            {
                if (_Message != value)
                {
                    _Message = value;
                    OnPropertyChanged(nameof(Message));
                }

            }
        }
        /// <summary>
        /// The value is compared against the exact strings "ChangePhoneNumber" and "ChangeEmail" in
        /// GetOtpCode and is passed unchanged to the next page, so it should be set before either
        /// one runs.
        /// </summary>
        public string PageType
        {
            get
            {
                return _PageType;
            }

            set
            {
                if (_PageType != value)
                {
                    _PageType = value;
                    OnPropertyChanged(nameof(PageType));
                }

            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// The base constructor receives null here; Navigation must be the page's navigation stack,
        /// because both commands call it directly.
        /// </summary>
        public OTPSendWarningPageVM(INavigation _Nav) : base(null)
        {
            // Initialize Nevigation
            Navigation = _Nav;

            // Assign Command
            BackCommand = new DelegateCommand(BackCommandAsync);
            ContinueCommand = new DelegateCommand(ContinueCommandAsync);
        }
        public DelegateCommand BackCommand { get; }
        public DelegateCommand ContinueCommand { get; }
        #endregion

        #region Navigation Methods
        private async void BackCommandAsync(object obj)
        {
            // GO TO BACK
            await Navigation.PopAsync();
        }
        /// <summary>
        /// The next page gets PageType so it knows which change the code confirms.
        /// </summary>
        private async void ContinueCommandAsync(object obj)
        {
            // GO TO OTP entry
            await Navigation.PushAsync(new KeyOTPNumberPage(PageType));
        }
        #endregion

        #region GetOTP Code
        /// <summary>
        /// Callers are expected to show a loading indicator before calling; every handled path
        /// hides it, and some also show an alert.
        /// </summary>
        public async System.Threading.Tasks.Task GetOtpCode()
        {
            try
            {
                // The connectivity check comes first, so no request is built while offline.
                if (CrossConnectivity.Current.IsConnected)
                {
                    await System.Threading.Tasks.Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            // The type defaults to 1, so a null or unrecognised PageType behaves
                            // like "ChangeEmail"; only "ChangePhoneNumber" gives 2.
                            int otpType = 1;
                            if (this.PageType == "ChangePhoneNumber")
                            {
                                otpType = 2;
                            }
                            else if (this.PageType == "ChangeEmail")
                            {
                                otpType = 1;
                            }

                            // Null settings become empty strings only for the recorded
                            // destination; the request below still sends the raw Settings values,
                            // which may be null.
                            var username = Settings.GeneralEmailAddress == null ? string.Empty : Settings.GeneralEmailAddress;
                            var password = Settings.GeneralPhoneNumber == null ? string.Empty : Settings.GeneralPhoneNumber;

                            // For type 1 the recorded destination is the phone number, held in the
                            // variable named password; for type 2 it is the email address, held in
                            // username.
                            if (otpType == 1)
                            {
                                Settings.GeneralOtpSentTo = password;
                            }
                            else if (otpType == 2)
                            {
                                Settings.GeneralOtpSentTo = username;
                            }



                            // The request carries both the phone number and the email; otpType is
                            // the only field that differs between the two page types.
                            var requestOtp = new RequestOtpModel() { appName = "CNMobile", phoneNo = Settings.GeneralPhoneNumber, email = Settings.GeneralEmailAddress, otpType = otpType };
                            await _businessCode.RequestOtpApi(requestOtp, async (resObj) =>
                            {
                                try
                                {
                                    var requestList = resObj as ResponseOtpModel;

                                    // The callback may run off the UI thread, because the request
                                    // runs inside Task.Run, so the settings update and dialog call
                                    // are marshalled back to it.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (requestList != null)
                                        {
                                            // Only an "OK" message stores content.refNumber in
                                            // Settings.GeneralOtpCode; any other message just
                                            // hides the loading indicator and leaves the stored
                                            // code unchanged.
                                            if (requestList.message == "OK")
                                            {
                                                Settings.GeneralOtpCode = requestList.content.refNumber;
                                                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                            }
                                            else
                                            {
                                                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                                            }
                                        }
                                    });
                                }
                                catch (Exception)
                                {
                                    UserDialog.HideLoading();
                                }
                            }, (resErr) =>
                            {
                                // The error callback only hides the loading indicator and shows no
                                // message.
                                UserDialog.HideLoading();
                            });
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    // Offline, the indicator is hidden before the alert is awaited, so the alert
                    // does not appear underneath it.
                    UserDialogs.Instance.Loading().Hide();
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }
        #endregion
    }
}
