/*
 * Hosts a web view that shows a gift box web page keyed by a transaction id fetched from a
 * service. Each time the page appears, it makes a new cancellation source, clears the id and
 * awaits GiftBoxDetails. If an id came back and the page has not been left, it sets Browser.Source
 * from BzbUri and that id; a thrown exception loads the bare BzbUri instead. A URL containing
 * "command=closed" ends the flow: the page starts a loyalty points refresh, pops itself and puts
 * the Android keyboard mode back to Pan. Leaving the page cancels the token and blanks the web
 * view.
 */
using System;
using System.Threading.Tasks;
using Plugin.Connectivity;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;

namespace LORVORIX.MobileCustomer.Views.HomepageCustomer
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GiftBoxWebviewPage : ContentPage
    {
        /// <summary>
        /// The gift box webview page v.
        /// </summary>
        protected GiftBoxWebviewPageVM giftBoxWebviewPageVM;
        public string transactionId;
        /// <summary>
        /// Set to true by Browser_Navigated after each completed navigation.
        /// </summary>
        private bool flagNav;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:LORVORIX.MobileCustomer.Views.HomepageCustomer.GiftBoxWebviewPage"/> class.
        /// </summary>
        public GiftBoxWebviewPage(string _target)
        {
            InitializeComponent();

            //Initializing of GiftBoxWebviewPageVM
            giftBoxWebviewPageVM = new GiftBoxWebviewPageVM(this.Navigation);
            BindingContext = giftBoxWebviewPageVM;
            // Target is set after BindingContext, so its change notification reaches bindings that
            // are already attached.
            giftBoxWebviewPageVM.Target = _target;

            //xamarin forms IOS Safe Area
            this.On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
            // This sets the keyboard mode on Application.Current, so it affects the whole app, not
            // only this page. Browser_Navigating sets it back to Pan when the web page signals
            // close.
            Xamarin.Forms.Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);
            Browser.Navigating += Browser_Navigating;
            Browser.Navigated += Browser_Navigated;
        }

        private void Browser_Navigated(object sender, WebNavigatedEventArgs e)
        {
            // Hides the SecondGrd overlay that OnAppearing shows while the page loads.
            SecondGrd.IsVisible = false;
            flagNav = true;
        }

        /// <summary>
        /// Browser Navigating
        /// </summary>
        private async void Browser_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // This is a case-sensitive substring test on the whole URL, so "error" anywhere in the
            // path or query counts. In that case the overlay is hidden and navigation is not
            // cancelled.
            if (e.Url.Contains("error"))
            {
                SecondGrd.IsVisible = false;    
            }
            else
            {
                // For example, a URL ending in "?command=closed" matches; "Command=Closed" would
                // not.
                if (e.Url.Contains("command=closed"))
                {
                    // Cancelling stops the web view from loading the closing URL before the page
                    // is popped.
                    e.Cancel = true;
                    UserDialogs.Instance.HideLoading();

                    // The returned task is discarded and not awaited. The balance update can
                    // therefore finish after the page has been popped.
                    _ = giftBoxWebviewPageVM.GetPointLoyalty();

                    //Navigate back
                    await this.Navigation.PopAsync();

                    // Runs only after PopAsync completes, and puts back the Pan mode that replaced
                    // the Resize mode set in the constructor.
                    Xamarin.Forms.Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Pan);
                }

            }
        }

        /// <summary>
        /// On Appearing
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // Get gift box details
                giftBoxWebviewPageVM.CancelTokenSource = new System.Threading.CancellationTokenSource();
                SecondGrd.IsVisible = true;
                // Clearing the id stops a value from an earlier visit from being used if the
                // service call returns nothing.
                giftBoxWebviewPageVM.TansactionId = null;
                await giftBoxWebviewPageVM.GiftBoxDetails();
                //Loading the gift box page with the transaction id
                if (!String.IsNullOrWhiteSpace(giftBoxWebviewPageVM.TansactionId))
                {

                    // True when OnDisappearing ran while GiftBoxDetails was awaited. In that case
                    // the source is left as it is.
                    if (!giftBoxWebviewPageVM.CancelTokenSource.IsCancellationRequested)
                    {
                        // This is an exact, case-sensitive match. Any other Target, including
                        // null, adds target_page=healthmarket.
                        if(giftBoxWebviewPageVM.Target == "giftbox")
                        {
                            // With TansactionId "T1", the URL becomes BzbUri +
                            // "?transactionid=T1".
                            Browser.Source = $"{ServiceClasses.WebServiceDetails.BzbUri}?transactionid=" + giftBoxWebviewPageVM.TansactionId + "";
                        }
                        else
                        {
                            Browser.Source = $"{ServiceClasses.WebServiceDetails.BzbUri}?transactionid=" + giftBoxWebviewPageVM.TansactionId + "&target_page=healthmarket";
                        }

                    }

                }
                else
                {
                    // With no id, the overlay is hidden and Browser.Source is left unchanged.
                    SecondGrd.IsVisible = false;
                }

            }

            //To load the giftbox url If the response is not proper
            catch
            {
                // Any exception in the block above loads the base URI without a transaction id.
                Browser.Source = $"{ServiceClasses.WebServiceDetails.BzbUri}";
                SecondGrd.IsVisible = false;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            try
            {
                // Cancelling the token passed to GetGiftBoxApi also makes the
                // IsCancellationRequested check in OnAppearing true if that call is still pending.
                giftBoxWebviewPageVM.CancelTokenSource.Cancel();
                SecondGrd.IsVisible = false;
                // Blanking the web view means a returning user does not see the previous page
                // while the new id loads.
                Browser.Source = "about://blank";
            }
            catch
            {
                Browser.Source = $"{ServiceClasses.WebServiceDetails.BzbUri}";
                SecondGrd.IsVisible = false;
            }
        }
    }

    /// <summary>
    /// Gift box webview page VM.
    /// </summary>

    //GiftBoxWebview ViewModel
    public class GiftBoxWebviewPageVM : BaseViewModel
    {
        private string _Target;
        /// <summary>
        /// passing target for gift box on redirect page
        /// </summary>
        /// <value>The target.</value>
        public string Target
        {
            get { return _Target; }
            set
            {
                // The equality check raises OnPropertyChanged only on a real change. The same
                // check is used by the other two properties.
                if (_Target != value)
                {
                    _Target = value;
                    OnPropertyChanged("Target");
                }
            }
        }

        //setting balance Point
        private int _BalancePoint;
        /// <summary>
        /// Written on the main thread from the loyalty API result, and copied into
        /// Settings.GeneralAppPoint.
        /// </summary>
        public int BalancePoint
        {
            get
            {
                return _BalancePoint;
            }

            set
            {
                if (_BalancePoint != value)
                {
                    _BalancePoint = value;
                    OnPropertyChanged("BalancePoint");
                }
            }
        }

        /// <summary>
        /// Written on the main thread by the GiftBoxDetails callback and read by OnAppearing after
        /// the await.
        /// </summary>
        private string _TansactionId;

        /// <summary>
        /// Gets or sets the transaction identifier.
        /// </summary>
        /// <value>The transaction identifier.</value>
        public string TansactionId
        {
            get { return _TansactionId; }
            set
            {
                if (_TansactionId != value)
                {
                    _TansactionId = value;
                    OnPropertyChanged("TansactionId");
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:LORVORIX.MobileCustomer.Views.HomepageCustomer.GiftBoxWebviewPageVM"/> class.
        /// </summary>
        /// <param name="_Nav">Nav.</param>
        public GiftBoxWebviewPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
        }

        /// <summary>
        /// Gift Box Api
        /// </summary>

        public async Task GiftBoxDetails()
        {
            try
            {
                // When offline, no request is made and the id stays null, so OnAppearing hides the
                // overlay.
                if (CrossConnectivity.Current.IsConnected)
                {
                    // The API call runs on a thread-pool thread. ConfigureAwait(false) means the
                    // code after this await does not return to the UI context.
                    await Task.Run(async () =>
                    {
                        // If _businessCode is null, nothing is requested and GiftBoxDetails
                        // completes with the id still null.
                        if (_businessCode != null)
                        {
                            // The first callback handles a success. The second, empty callback
                            // ignores failures. The token is the one OnDisappearing cancels.
                            await _businessCode.GetGiftBoxApi(new Models.GiftBoxResponseModel(), async (resObj) =>
                            {
                                try
                                {
                                    //Response Object
                                    var result = (resObj as GiftBoxResponseModel).content;
                                    // The property is bound to the UI, so it is set on the main
                                    // thread. If content is null, result?.transactionID stores
                                    // null. If resObj is not a GiftBoxResponseModel, the cast
                                    // yields null, reading content throws, and the catch shows the
                                    // alert.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        //Assigning the transaction id
                                        TansactionId = result?.transactionID;

                                    });
                                }
                                catch (Exception ex)
                                {
                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }
                            }, (objj) =>
                            {

                            }, CancelTokenSource.Token);
                        }

                    }).ConfigureAwait(false);
                }
                else
                {
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// To get points loyality in webview
        /// </summary>
        /// <returns></returns>
        public async Task GetPointLoyalty()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    //Run the Queries in background thread
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            // Unlike GetGiftBoxApi, no cancellation token is passed here, so
                            // leaving the page does not stop this request.
                            await _businessCode.GetLoyaltyPointApi((resObj) =>
                            {
                                try
                                {
                                    var result = resObj as PointLoyaltyModel;

                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        // A null result, for example when resObj is not a
                                        // PointLoyaltyModel, leaves both the balance and the
                                        // stored setting unchanged.
                                        if(result != null)
                                        {
                                            this.BalancePoint = result.Balance;
                                            // Saves the new balance to the app-wide Settings so it
                                            // is available outside this view model.
                                            Settings.GeneralAppPoint = this.BalancePoint;
                                        }
                                       
                                    });
                                }
                                catch (Exception ex)
                                {

                                }

                            }, (objj) =>
                            {
                              
                            });
                        }
                    }).ConfigureAwait(false);

                }
            }
            catch (Exception ex)
            {

            }
        }
    }
}
