/*
 * Shows an animated splash screen and then switches the app to the landing page, either when the
 * animated image is tapped or, on entry, when a one-second StoppableTimer fires. The constructor
 * subscribes to a deep-link event that can stop that timer, so an incoming link keeps the splash
 * from navigating. GetBannerImage fetches banner images over the network, stores the first entry's
 * images in Constants.BannerImages, sets the landing flag to "true" and ends the animation through
 * StopSplash.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.Login;
using GalaSoft.MvvmLight.Ioc;
using Plugin.Connectivity;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.BusinessCode;
using LORVORIX.MobileCustomer.Views.Landing;

namespace LORVORIX.MobileCustomer.Views.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AnimateSplash : ContentPage
    {
        /// <summary>
        /// Resolved from SimpleIoc in the constructor; GetBannerImage skips the request when it is
        /// null.
        /// </summary>
        protected readonly IBusinessCode _businessCode;
        protected readonly IDeepLinkStopTimer _deepLinkStoptimer;
        /// <summary>
        /// Set only when the constructor schedules the one-second navigation and null otherwise,
        /// which is why the tap command and the deep-link handler check it before stopping.
        /// </summary>
        private StoppableTimer _stoppableTimer;
 
        public AnimateSplash()
        {
            try
            {
                InitializeComponent();
                _businessCode = SimpleIoc.Default.GetInstance<IBusinessCode>();
                _deepLinkStoptimer = SimpleIoc.Default.GetInstance<IDeepLinkStopTimer>();
                // The handler is removed before it is added so the event does not hold this page's
                // handler twice.
                if (_deepLinkStoptimer != null)
                    _deepLinkStoptimer.OnStoptimer -= new StoptimerEventHandler(DeepLinkStoptimer_OnStoptimer);
                _deepLinkStoptimer.OnStoptimer += new StoptimerEventHandler(DeepLinkStoptimer_OnStoptimer);
 
                    // Tapping the animated image skips the wait. It stops any pending timer first
                    // so the timer cannot replace MainPage a second time, then cancels the
                    // animation and shows the landing page.
                    imageWave.GestureRecognizers.Add(new TapGestureRecognizer()
                    {
                        Command = new Command(() =>
                        {
                            if (_stoppableTimer != null)
                                _stoppableTimer.Stop();
                            imageWave.Cancel();
                            Application.Current.MainPage = new NavigationPage(new LandingPage());
                        }),
                    });
                    // The Android and non-Android branches below hold the same code. In both, a
                    // timer is scheduled only while Constants.CurrentPageLanding is exactly
                    // "false"; any other value leaves navigation to the tap.
                    if (Device.OS == TargetPlatform.Android)
                    {

                        if (Constants.CurrentPageLanding == "false")
                        {
                            var devicerunplatform = Device.RuntimePlatform.Equals("iOS");
                            if (devicerunplatform == true)
                            {
                                // After 1000 ms the callback cancels the animation and sets
                                // MainPage to a new landing page. Both branches of the flag check
                                // do the same, so the flag does not change where the app goes.
                                _stoppableTimer = new StoppableTimer(TimeSpan.FromMilliseconds(1000), () =>
                                {

                                    if (Constants.CurrentPageLanding == "true")
                                    {
                                        imageWave.Cancel();

                                        Application.Current.MainPage = new NavigationPage(new LandingPage());
                                    }
                                    else
                                    {
                                        imageWave.Cancel();
                                        Application.Current.MainPage = new NavigationPage(new LandingPage());
                                    }
                                });
                                _stoppableTimer.Start();
                            }
                            else
                            {
                                // Same one-second navigation, but an exception thrown while
                                // replacing MainPage is caught and shown in an alert instead of
                                // escaping the timer callback.
                                _stoppableTimer = new StoppableTimer(TimeSpan.FromMilliseconds(1000), () =>
                                {
                                    try
                                    {
                                        if (Constants.CurrentPageLanding == "true")
                                        {
                                            imageWave.Cancel();

                                            Application.Current.MainPage = new NavigationPage(new LandingPage());
                                        }
                                        else
                                        {
                                            imageWave.Cancel();
                                            Application.Current.MainPage = new NavigationPage(new LandingPage());
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        UserDialogs.Instance.Alert("Second crash" + ex.Message);
                                    }


                                });
                                _stoppableTimer.Start();
                            }
                        }

                    }
                    else
                    {
                        if (Constants.CurrentPageLanding == "false")
                        {
                            var devicerunplatform = Device.RuntimePlatform.Equals("iOS");
                            if (devicerunplatform == true)
                            {
                                // Identical to the Android-branch timer: it fires once after 1000
                                // ms unless Stop cancels it first.
                                _stoppableTimer = new StoppableTimer(TimeSpan.FromMilliseconds(1000), () =>
                                {

                                    if (Constants.CurrentPageLanding == "true")
                                    {
                                        imageWave.Cancel();

                                        Application.Current.MainPage = new NavigationPage(new LandingPage());
                                    }
                                    else
                                    {
                                        imageWave.Cancel();
                                        Application.Current.MainPage = new NavigationPage(new LandingPage());
                                    }
                                });
                                _stoppableTimer.Start();
                            }
                            else
                            {

                                _stoppableTimer = new StoppableTimer(TimeSpan.FromMilliseconds(1000), () =>
                                {

                                    if (Constants.CurrentPageLanding == "true")
                                    {
                                        imageWave.Cancel();

                                        Application.Current.MainPage = new NavigationPage(new LandingPage());
                                    }
                                    else
                                    {
                                        imageWave.Cancel();
                                        Application.Current.MainPage = new NavigationPage(new LandingPage());
                                    }
                                });
                                _stoppableTimer.Start();
                            }
                        }
                    }
                         
                         
            }
            catch (Exception ex)
            {
                // A failure anywhere in setup, including InitializeComponent or the service
                // lookup, is shown in an alert, and the steps after the failing one do not run.
                UserDialogs.Instance.Alert("Crash 1" + ex.Message);
            }

        }
 
        /// <summary>
        /// Raised through IDeepLinkStopTimer. Stopping cancels the token that the scheduled
        /// callback checks, so the pending switch to the landing page never runs. Does nothing when
        /// no timer was created.
        /// </summary>
        private void DeepLinkStoptimer_OnStoptimer(object source, StoptimerEventArgs e)
        {
            if (_stoppableTimer != null)
                _stoppableTimer.Stop();
        }
 
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
 
        /// <summary>
        /// To get the banner image and animation.
        /// </summary>
        public async Task GetBannerImage()
        {
            try
            {
                // Without a connection no request is made: the loading indicator is hidden and the
                // user is asked to try again.
                var current = CrossConnectivity.Current;
                if (current.IsConnected)
                {
                    // The request runs on a worker thread, and ConfigureAwait(false) means the
                    // rest of this method need not resume on the UI thread.
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.GetBannerImageResponseApi(async (resObj) =>
                            {
                                try
                                {
                                    // The as cast yields null for any other response type, so
                                    // reading content then throws and the empty catch below
                                    // swallows it.
                                    var requestList = (resObj as BannerImageResponseModel).content;

                                    // Constants and the UI are updated on the main thread. An
                                    // empty or null list leaves the flag, the images and the
                                    // loading indicator untouched.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (requestList != null && requestList.Count > 0)
                                        {
                                            Constants.CurrentPageLanding = "true";
                                            // Only the first content entry's images are kept.
                                            Constants.BannerImages = new System.Collections.Generic.List<LORVORIX.MobileCustomer.Models.Image>(requestList[0].images);

                                            await StopSplash();

                                            UserDialogs.Instance.HideLoading();
                                        }
                                    });
                                }
                                catch (Exception)
                                {
                                }
                            }, (objj) =>
                            {
                            });
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    UserDialogs.Instance.Loading().Hide();
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            
            catch (Exception ex)
            {

                // An exception reaching this catch hides the loading indicator and shows a generic
                // alert; the exception message is not shown to the user.
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        public async Task StopSplash()
        {
            // The animation keeps running for one more second before it is cancelled.
            await Task.Delay(1000);
            imageWave.Cancel();
        }
    }
}
