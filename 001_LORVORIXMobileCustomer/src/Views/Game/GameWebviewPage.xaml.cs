/*
 * Shows a game in a web view under a header and polls the loaded page every 400 ms to choose which
 * header and loading overlay to show. The constructor loads the URL, sets the shared
 * Settings.LayoutWatcherStat flag to "RUN" and starts the timer. GetLayout runs on each tick while
 * that flag is "RUN", and a failed script evaluation clears the flag to end polling.
 */
using LORVORIX.MobileCustomer.Helpers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Game
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GameWebviewPage : ContentPage
    {
        private GamePageVM gamePageVM;
        private string GameName = "";
        private string URL = "";
        private int TimeToReload = 15;
        private int prepareCount;

        public GameWebviewPage(string gameName, string Url)
        {
            InitializeComponent();
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);
            gamePageVM = new GamePageVM(Navigation);
            BindingContext = gamePageVM;

            GameName = gameName;
            URL = Url;

            lblHeader.Text = GameName;
            MainWebview.Source = URL;

            // The flag must already be "RUN" when the timer starts, or the first tick returns
            // false and the timer ends; since it lives in Settings, other code changing it also
            // stops this watcher.
            Settings.LayoutWatcherStat = "RUN";
            prepareCount = 0;
            startLayoutWatcher();
        }


        public void startLayoutWatcher()
        {
            try
            {
                Device.StartTimer(TimeSpan.FromMilliseconds(400), () =>
                {
                    if (Settings.LayoutWatcherStat == "RUN")
                    {
                        GetLayout();
                    }
                    // Returning false ends the timer for good, so polling only resumes if
                    // startLayoutWatcher is called again.
                    return Settings.LayoutWatcherStat == "RUN"; //recurring timer 
                });
            }
            catch (Exception)
            {

            }
        }



        private async void RestartGame()
        {
            prepareCount = 0;
            try
            {
                var Status = await MainWebview.EvaluateJavaScriptAsync("GetConstructLayout()");
                if (Status == "0" || Status == "-1")
                {
                    HeaderV1.IsVisible = false; HeaderV2.IsVisible = true;
                }
                else if(Status == "-2" || Status == null)
                {
                    MainWebview.Reload();
                    TimeToReload += 4;
                }
            }
            catch
            {
                MainWebview.Reload();
            }
            Settings.LayoutWatcherStat = "RUN";
        }

        private async void GetLayout()
        {
            try
            {
                // "0" shows the second header and hides the loading overlay, "-1" hides only the
                // overlay, and any other value, null included, counts a tick and leaves the
                // overlay showing.
                var Status = await MainWebview.EvaluateJavaScriptAsync("GetConstructLayout()");
                if (Status == "0")
                {
                    HeaderV1.IsVisible = false; HeaderV2.IsVisible = true; LoadingGrid.IsVisible = false;
                }
                else if (Status == "-1")
                {
                    HeaderV2.IsVisible = false; LoadingGrid.IsVisible = false;
                }
                else
                {
                    prepareCount += 1;
                    HeaderV2.IsVisible = false;
                }
            }
            catch (Exception)
            {
                // One failed evaluation makes the next tick return false, stopping polling.
                Settings.LayoutWatcherStat = "";
            }
        }

        /// <summary>
        /// Returning true consumes the hardware back button so it does not pop this page.
        /// </summary>
        protected override bool OnBackButtonPressed() => true;
    }
}
