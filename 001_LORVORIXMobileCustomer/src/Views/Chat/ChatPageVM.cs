/*
 * Loads the web address for a chat screen and handles leaving it. GetWebSource checks
 * connectivity, asks _businessCode for the URL config with the "CHAT" key, and sets WebSource to a
 * non-blank Url; property change notifications let a bound view pick up the new address and the
 * loading indicator. No network, a null result, a blank Url, the error callback or an exception
 * all end the same way: hide the loader, show an alert, and pop the page without animation.
 * BackCommand pops the page, then sets Android soft input to Pan.
 */
using Xamarin.Forms;
using System;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Resources;
using Plugin.Connectivity;
using Acr.UserDialogs;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;


namespace LORVORIX.MobileCustomer.Views.Chat {
    public class ChatPageVM : BaseViewModel {


        private bool _Showloading;
        /// <summary>
        /// Placeholder address the view holds until GetWebSource supplies the real URL.
        /// </summary>
        private string _WebSource = "about://blank";

        /// <summary>
        /// The navigation is stored so that the back command and every failure path can pop this
        /// page.
        /// </summary>
        public ChatPageVM(INavigation _Nav) : base(null) {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
        }

        public string WebSource {
            get { return _WebSource; }
            set {
                _WebSource = value;
                OnPropertyChanged(nameof(WebSource));
            }
        }


        public bool Showloading {
            get { return _Showloading; }
            set {
                // Raises no change notification when the value is unchanged.
                if (_Showloading != value) {
                    _Showloading = value;
                    OnPropertyChanged(nameof(Showloading));
                }
            }
        }


        /// <summary>
        /// Only the exact string "Thai" selects the Thai animation; any other language, null
        /// included, gets the English one. No change notification is raised, so the value is read
        /// only when the binding evaluates it.
        /// </summary>
        public string ImgeShowloading {
            get {

                if (Settings.GeneralSelectedLanguage == "Thai") {
                    return "showloading_th.gif";
                } else {
                    return "showloading_en.gif";
                }

            }
        }

        public DelegateCommand BackCommand { get; }
        private async void BackCommandAsync(object obj) {
            await Navigation.PopAsync();
            // Runs after the pop has finished, so the soft input mode changes only once the page
            // is gone.
            Xamarin.Forms.Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(Xamarin.Forms.PlatformConfiguration.AndroidSpecific.WindowSoftInputModeAdjust.Pan);
        }

        public async Task GetWebSource() {
            try {

                Showloading = true;
                if (CrossConnectivity.Current.IsConnected) {
                    // The config request runs on a background thread, so the callbacks below post
                    // UI changes through BeginInvokeOnMainThread.
                    await Task.Run(async () => {
                        // When _businessCode is null nothing below runs, and Showloading stays
                        // true.
                        if (_businessCode != null) {
                            // The first callback receives the result object; the second is called
                            // on failure.
                            await _businessCode.GetUrlConfig(async (resObj) => {
                                try {
                                    // A result of another type becomes null and goes down the
                                    // failure path.
                                    var result = resObj as UrlConfigModel;
                                    Device.BeginInvokeOnMainThread(async () => {
                                        if (result != null) {
                                            if (!string.IsNullOrWhiteSpace(result?.Url)) {

                                                Showloading = false;
                                                WebSource = result.Url;
                                                // Returning here skips the alert-and-pop code below.
                                                return;
                                            }
                                        }

                                        Showloading = false;
                                        await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                        await Navigation.PopAsync(false);
                                    });

                                } catch (Exception ex) {
                                    System.Diagnostics.Debug.WriteLine("GetWebSource------------------::" + ex.Message);
                                    Showloading = false;
                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                    await Navigation.PopAsync(false);
                                }
                            }, (objj) => {
                                Device.BeginInvokeOnMainThread(async () => {
                                    Showloading = false;

                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                    await Navigation.PopAsync(false);
                                });
                            }, "CHAT");

                        }

                    }).ConfigureAwait(false);


                } else {
                    // This branch runs on the caller's thread, so it updates state directly
                    // without posting to the main thread.
                    Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                    await Navigation.PopAsync(false);
                }


            } catch (Exception ex) {
                System.Diagnostics.Debug.WriteLine("GetWebSource::" + ex.Message);
                Showloading = false;
                await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                await Navigation.PopAsync(false);
            }

        }



    }
}
