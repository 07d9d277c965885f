/*
 * Shows a game inside a web view and toggles the view model's loading flag while pages load. The
 * parameterless constructor opens a fixed host page. The game constructor builds a per-user
 * address from the game's link, the stored user id and the chosen language. Both constructors
 * attach the two navigation handlers before setting the source, so the first load also drives the
 * flag.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Helpers;
using System.Collections.Generic;
using Newtonsoft.Json;
using SettingKeys = LORVORIX.MobileCustomer.Helpers.Settings;

namespace LORVORIX.MobileCustomer.Views.Game
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GameDetailPage : ContentPage
    {
        protected GameDetailPageVM gameDetailPageVM;
        public GameDetailPage()
        {
            InitializeComponent();

            On<iOS>().SetUseSafeArea(true);
            gameDetailPageVM = new GameDetailPageVM(Navigation);
            BindingContext = gameDetailPageVM;

            Browser.Navigating += Browser_Navigating;
            Browser.Navigated += Browser_Navigated;
            Browser.Source = "https://game-host.example/";
        }
        public GameDetailPage(GameModel _game)
        {
            InitializeComponent();

            On<iOS>().SetUseSafeArea(true);

            Browser.Navigating += Browser_Navigating;
            Browser.Navigated += Browser_Navigated;
            gameDetailPageVM = new GameDetailPageVM(Navigation);
            BindingContext = gameDetailPageVM;
            gameDetailPageVM.GameData = _game;
            // With no stored user id but a stored token, the id is recovered by decoding the token
            // into a JSON string dictionary and reading its "UserID" entry, then cached in
            // settings for later pages.
            if (string.IsNullOrWhiteSpace(SettingKeys.GeneralAccessUserId) && !string.IsNullOrWhiteSpace(SettingKeys.GeneralAccessToken))
            {
                var text = Utils.Decode(SettingKeys.GeneralAccessToken, null, true);
                var Token = JsonConvert.DeserializeObject<Dictionary<string, string>>(text);
                SettingKeys.GeneralAccessUserId = Token.FirstOrDefault(x => x.Key.Equals("UserID")).Value;
            }
            lblHeader.Text = _game.TitleShow;
            // Only the "Thai" setting maps to "th"; any other value, including unset, yields "en".
            var lang = SettingKeys.GeneralSelectedLanguage == "Thai" ? "th" : "en";
            var userId = SettingKeys.GeneralAccessUserId;
            var name = _game.TitleShow;
            var link = _game.Link.Last() == '/' ? _game.Link.Remove(_game.Link.LastIndexOf('/')) : _game.Link;
            var url = $"{link}?personnelid={userId}&language={lang}&name={name}";
            // AbsoluteUri escapes characters such as spaces in the title before loading.
            Browser.Source = new Uri(url).AbsoluteUri;

        }

        private void Browser_Navigated(object sender, WebNavigatedEventArgs e)
        {
            gameDetailPageVM.Showloading = false;

        }

        private void Browser_Navigating(object sender, WebNavigatingEventArgs e)
        {
            gameDetailPageVM.Showloading = true;
        }
    }
}
