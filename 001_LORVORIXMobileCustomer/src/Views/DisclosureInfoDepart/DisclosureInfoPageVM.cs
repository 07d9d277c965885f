/*
 * Drives a tax disclosure screen: it loads the user's profile and any saved tax answers from the
 * backend, exposes them as bindable properties, and posts the answers back when the user
 * continues. Each network method follows the same path: set Showloading, check connectivity, call
 * _businessCode inside Task.Run, then apply the response on the main thread with
 * Device.BeginInvokeOnMainThread. GetTaxDetails fills Purpose, Nationality and VersionData, and
 * ExecuteContinueCommand posts Purpose, TaxNo and VersionData back, so the posted version is the
 * one last read. Showloading is the shared flag that most exits clear on success, failure or
 * exception.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.Other;
using Acr.UserDialogs;
using Plugin.Connectivity;
using Xamarin.Auth;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.DisclosureInfoDepart
{

    public class DisclosureInfoPageVM : BaseViewModel
    {
        private bool _IsTexIdVisible;
        /// <summary>
        /// Holds the last content accepted by GetTaxDetails; it starts as an empty TaxContent
        /// instance, so it is non-null before any load.
        /// </summary>
        public TaxContent Tax_Content = new TaxContent();

        /// <summary>
        /// ExecuteContinueCommand acts only when this holds "#150F96"; with this grey default the
        /// continue command does nothing until some binding or caller changes the value.
        /// </summary>
        private string _ContinueBtnColor = "#D7D7D7";
        private string _TaxID;
        /// <summary>
        /// Starts empty rather than null, so a post made before the user types anything sends an
        /// empty taxNo.
        /// </summary>
        private string _TaxNo = string.Empty;
        private string _Nationality;

        /// <summary>
        /// Like every property setter below, the equality check raises PropertyChanged only on a
        /// real change, so assigning the same value again does not notify the view.
        /// </summary>
        public bool IsTexIdVisible
        {
            get { return _IsTexIdVisible; }
            set
            {
                if (_IsTexIdVisible != value)
                {
                    _IsTexIdVisible = value;
                    OnPropertyChanged(nameof(IsTexIdVisible));
                }
            }
        }
        public string ContinueBtnColor
        {
            get { return _ContinueBtnColor; }
            set
            {
                if (_ContinueBtnColor != value)
                {
                    _ContinueBtnColor = value;
                    OnPropertyChanged(nameof(ContinueBtnColor));
                }
            }
        }
        public string TaxID {
            get { return _TaxID; }
            set
            {
                if (_TaxID != value)
                {
                    _TaxID = value;
                    OnPropertyChanged(nameof(TaxID));
                }
            }
        }
        public string Nationality
        {
            get { return _Nationality; }
            set
            {
                if (_Nationality != value)
                {
                    _Nationality = value;
                    OnPropertyChanged(nameof(Nationality));
                }
            }
        }
        public string TaxNo
        {
            get { return _TaxNo; }
            set
            {
                if (_TaxNo != value)
                {
                    _TaxNo = value;
                    OnPropertyChanged(nameof(TaxNo));
                }
            }
        }
        /// <summary>
        /// Keeps the whole profile response from GetUserInfo, replaced as a unit on each successful
        /// load.
        /// </summary>
        private UserInfoResponseModel _UserInfoList;
        public UserInfoResponseModel UserInfoList
        {
            get => _UserInfoList;
            set
            {
                if (_UserInfoList != value)
                {
                    _UserInfoList = value;
                    OnPropertyChanged(nameof(UserInfoList));
                }
            }
        }
        private bool _Showloading;
        public bool Showloading
        {
            get => _Showloading;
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
        /// Picks the loading animation by language: exactly "Thai" gives the Thai file, and any
        /// other value, including null, falls back to English. It has no backing field and raises
        /// no change notice of its own.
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

        private bool _Purpose;
        public bool Purpose
        {
            get { return _Purpose; }
            set
            {
                if (_Purpose != value)
                {
                    _Purpose = value;
                    OnPropertyChanged(nameof(Purpose));

                }
            }
        }
        /// <summary>
        /// Carries the version from the loaded tax content into the post; for example, a load
        /// returning version 3 makes the next post send version 3, while with no successful load it
        /// posts 0.
        /// </summary>
        private int _VersionData;
        public int VersionData
        {
            get
            {
                return _VersionData;
            }
            set
            {
                if (_VersionData != value)
                {
                    _VersionData = value;
                    OnPropertyChanged(nameof(VersionData));
                }
            }
        }
     
        /// <summary>
        /// Loads saved tax answers and copies purpose, nationality and version into the bound
        /// properties. Offline, it hides the loader and shows an alert instead of calling the API.
        /// </summary>
        public async Task GetTaxDetails()
        {
            try
            {
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    // The request runs on a thread-pool thread; when _businessCode is null nothing
                    // is requested and only the reset after this task hides the loader.
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.GetTaxApi((async resObj =>
                            {
                                try
                                {
                                    // A response of another type becomes null through "as" rather
                                    // than throwing, and the check below then skips it.
                                    TaxModel result = resObj as TaxModel;
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        Showloading = false;

                                        // A null result is skipped here, since the surrounding
                                        // catch does not see exceptions from this main-thread
                                        // delegate. Only a response with message "OK" and a
                                        // non-null content updates the fields; any other response
                                        // just hides the loader.
                                        if (result != null && result.message == "OK" && result.content != null)
                                        {
                                            // The field is replaced before the properties are
                                            // copied from it, so Tax_Content and the bound values
                                            // describe the same response.
                                            Tax_Content = result.content;
                                            Purpose = Tax_Content.purpose;
                                            Nationality = Tax_Content.nationality;
                                            VersionData = Tax_Content.version;
                                        }

                                    });
                                }
                                catch (Exception ex)
                                {
                                    Showloading = false;
                                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            }), (objj => {
                                // The failure callback only hides the loader; no alert is shown
                                // for a failed call.
                                Showloading = false;
                            }));
                        }
                    }).ConfigureAwait(false);
                    // Runs once the background task completes, which also covers the null
                    // _businessCode case; because of ConfigureAwait(false) it may run off the main
                    // thread.
                    Showloading = false;
                }
                else
                {
                    Showloading = false;
                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the connectivity check or the background task are swallowed
                // apart from hiding the loader.
                Showloading = false;
            }
        }

        public async Task PostTaxDetails()
        {
        }

        /// <summary>
        /// Stores the navigation used for page pushes, wires the two commands, and passes null to
        /// the base constructor.
        /// </summary>
        public DisclosureInfoPageVM(INavigation _Nav):base(null)
        {
            Navigation = _Nav;

            BackCommand = new DelegateCommand(BackCommandAsync);
            ContinueCommand = new DelegateCommand(ExecuteContinueCommand);
        }


        public DelegateCommand BackCommand { get; }
        public DelegateCommand ContinueCommand { get; }


        /// <summary>
        /// Back pushes OtherPage onto the stack rather than popping this page, so the stack grows
        /// with each press.
        /// </summary>
        private async void BackCommandAsync(dynamic obj)
        {
            await Navigation.PushAsync(new OtherPage());
        }

        private async void ExecuteContinueCommand(dynamic obj)
        {
            // The button color doubles as the enabled state: any value other than "#150F96" makes
            // the command return without a request or a message.
            if (ContinueBtnColor == "#150F96")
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
                                // Sends the current Purpose, TaxNo and VersionData; Nationality
                                // and TaxID are not part of the post.
                                await _businessCode.PostTaxApi(new TaxContent() { purpose = Purpose, taxNo=TaxNo,version=VersionData }, (async resObj =>
                              {
                                  try
                                  {
                                      TaxModel result = resObj as TaxModel;
                                      // The callback runs off the main thread after Task.Run, so
                                      // the loader change and navigation are marshalled to the UI
                                      // thread. Only an "OK" answer shows the success page.
                                      Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        Showloading = false;
                                        if (result != null && result.message == "OK")
                                        {
                                            await Navigation.PushAsync(new DisclosureInfoSuccessPage());
                                        }
                                        else
                                        {
                                            await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                        }
                                    });
                                  }
                                  catch (Exception ex)
                                  {
                                      // Clears the loader and alerts if the callback body itself
                                      // throws before scheduling the main-thread work.
                                      Showloading = false;
                                      await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                  }
                              }), (objj => {
                                  // As in the load path, a failed post only hides the loader and
                                  // leaves the user on this page.
                                  Showloading = false;
                              }));
                            }
                        }).ConfigureAwait(false);
                    }
                    else
                    {
                        Showloading = false;
                        await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                    }
                }
                catch (Exception ex)
                {
                    // Any other exception is swallowed after hiding the loader, so the user stays
                    // on the form without a message.
                    Showloading = false;
                }
            }
        }

        /// <summary>
        /// Loads the user profile: stores the response in UserInfoList, copies nationality, and
        /// writes isTopUp into Settings.GeneralIsTopUp, which outlives this view model.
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
                        if (_businessCode != null)
                        {
                            await _businessCode.GetUserInfoApi((async resObj =>
                            {
                                    try
                                    {
                                        // A response of another type becomes null here, and the
                                        // main-thread step then only hides the loader.
                                        var result = resObj as UserInfoResponseModel;
                                        Device.BeginInvokeOnMainThread(async () =>
                                        {
                                            // The loader is cleared whether or not the response
                                            // has the expected type.
                                            Showloading = false;
                                            if (result != null)
                                            {
                                                UserInfoList = result;                                          
                                                // GetTaxDetails also writes Nationality, so when
                                                // both loads run, whichever response is applied
                                                // later sets the value.
                                                Nationality = result.nationality;
                                                Settings.GeneralIsTopUp = result.isTopUp;
                                                Showloading = false;
                                            }
                                        });
                                    }
                                    catch (Exception ex)
                                    {
                                        // This error path and the failure callback call
                                        // HideLoading and also clear Showloading, so the
                                        // bound loading image is hidden here.
                                        Showloading = false;
                                        UserDialog.HideLoading();
                                    }
                            }), (objj =>
                            {
                                Showloading = false;
                                // Besides clearing Showloading, this hides any dialog loader shown
                                // through UserDialog.
                                UserDialog.HideLoading();
                            }));
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    Showloading = false;
                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
                Showloading = false;
                // Unlike the other load and post methods, an unexpected exception here shows an
                // alert, using the synchronous Alert call.
                Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }
    }
}
