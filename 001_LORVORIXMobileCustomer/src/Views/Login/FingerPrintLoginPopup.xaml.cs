/*
 * Backs a fingerprint login popup: it sizes the popup once after construction, offers a back
 * command that pops the navigation stack, and a fingerprint command that drives the login. The
 * fingerprint command checks sensor availability, shows the platform authentication dialog, and on
 * success sends a "HideFingerDialog" message and, when online, calls the pass-code API through
 * _businessCode. That API's success callback replaces the app's main page with the customer
 * homepage on the UI thread. Failed scans show one shared alert, while a cancelled scan shows
 * nothing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.HomepageCustomer;
using Plugin.Connectivity;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Login
{
    public class FingerPrintLoginPopupVM : BaseViewModel
    {
        private int _PopupHeight;

        public FingerPrintLoginPopupVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            FingerLoginCommand = new DelegateCommand(FingerLoginCommandAsync);

            // The callback returns false, so the timer fires once; it sets PopupHeight from the
            // main page width minus 20, e.g. a width of 360 gives 340.
            Device.StartTimer(TimeSpan.FromMilliseconds(1),
                () =>
                {
                    PopupHeight = Convert.ToInt32(Xamarin.Forms.Application.Current.MainPage.Width - 20);
                    return false;
                });
        }

        public int PopupHeight
        {
            get
            {
                return _PopupHeight;
            }
            set
            {
                // Notifies bindings only on a real change, so assigning the same height again
                // raises no PropertyChanged.
                if (_PopupHeight != value)
                {
                    _PopupHeight = value;
                    OnPropertyChanged(nameof(PopupHeight));
                }
            }
        }

        public DelegateCommand BackCommand { get; }
        public DelegateCommand FingerLoginCommand { get; }

        private async void BackCommandAsync(object obj)
        {
            // Navigation is the INavigation passed to the constructor, so this pops whichever page
            // that stack has on top.
            await Navigation.PopAsync();
        }

        public async void FingerLoginCommandAsync(object obj)
        {
            var availability = await CrossFingerprint.Current.GetAvailabilityAsync(true);
            if (availability == FingerprintAvailability.NoSensor)
            {
                UserDialogs.Instance.Alert("Your device does not support Finger print feature.", "Alert", "OK");
                return;
            }

            // A sensor exists here but no fingerprint is enrolled, so authentication is not
            // attempted.
            if (availability == FingerprintAvailability.NoFingerprint)
            {
                UserDialogs.Instance.Alert("Finger print settings of your phone has been changed. You can not use finger print feature now.", "Alert", "OK");
                return;
            }

            // Any other availability value, such as Denied, falls past all three checks and the
            // method ends with no message.
            if (availability == FingerprintAvailability.Available)
            {
                AuthenticationRequestConfiguration FingerPrintScanPopUp = new AuthenticationRequestConfiguration("Alert", "Use your finger print to verify your identity.")
                {
                    CancelTitle = "Cancel",
                    FallbackTitle = "",
                };

                var Scanresult = await CrossFingerprint.Current.AuthenticateAsync(FingerPrintScanPopUp);

                if (Scanresult.Authenticated)
                {
                    // Sent before the network check, so the popup is asked to hide even when the
                    // device turns out to be offline.
                    MessagingCenter.Send<string>("", "HideFingerDialog");
                    try
                    {
                        if (CrossConnectivity.Current.IsConnected)
                        {                            
                            // The API call runs on a thread-pool task; UI work in its callbacks is
                            // therefore posted with BeginInvokeOnMainThread. When _businessCode is
                            // null the task does nothing and no message is shown.
                            await Task.Run(async () =>
                            {
                                if (_businessCode != null)
                                {
                                    await _businessCode.PassCodeApi(new PassCodeResponseModel(),
                                    async (resObj) =>
                                    {
                                        try
                                        {
                                            Device.BeginInvokeOnMainThread(async () =>
                                            {
                                                // Assigning a new NavigationPage as MainPage drops
                                                // the whole login navigation stack, so back
                                                // navigation cannot return to login.
                                                Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage());
                                            });
                                        }
                                        catch (Exception)
                                        {
                                            UserDialog.HideLoading();
                                        }
                                    },
                                    async (objError) =>
                                    {
                                        // The error callback may also run off the UI thread, so
                                        // the loading indicator and alert are posted to the main
                                        // thread.
                                        Device.BeginInvokeOnMainThread(async () =>
                                        {
                                            UserDialogs.Instance.HideLoading();
                                            UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                                        });
                                        
                                    });
                                }
                            }).ConfigureAwait(false);


                        }
                        else
                        {
                            // Offline path: any loading indicator is hidden and the user is told
                            // to retry; no API call is made.
                            UserDialogs.Instance.Loading().Hide();
                            await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");

                        }
                    }
                    catch (Exception)
                    {
                        // Catches exceptions from the connectivity check or from awaiting the
                        // Task.Run, not ones raised later inside posted main-thread actions.
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                    }
                }


                // Also runs after a successful scan; Succeeded matches none of the branches below,
                // so no alert appears. Cancel is skipped on purpose, and the five failure statuses
                // all show the same message.
                if (Scanresult.Status != FingerprintAuthenticationResultStatus.Canceled)
                {
                    if (Scanresult.Status == FingerprintAuthenticationResultStatus.Failed)
                    {
                        UserDialogs.Instance.Alert("Finger print not found.", "Alert", "OK");
                    }
                    else if (Scanresult.Status == FingerprintAuthenticationResultStatus.NotAvailable)
                    {
                        UserDialogs.Instance.Alert("Finger print not found.", "Alert", "OK");
                    }
                    else if (Scanresult.Status == FingerprintAuthenticationResultStatus.Unknown)
                    {
                        UserDialogs.Instance.Alert("Finger print not found.", "Alert", "OK");
                    }
                    else if (Scanresult.Status == FingerprintAuthenticationResultStatus.UnknownError)
                    {
                        UserDialogs.Instance.Alert("Finger print not found.", "Alert", "OK");
                    }
                    else if (Scanresult.Status == FingerprintAuthenticationResultStatus.TooManyAttempts)
                    {
                        UserDialogs.Instance.Alert("Finger print not found.", "Alert", "OK");
                    }
                }
            }

        }
    }
}
