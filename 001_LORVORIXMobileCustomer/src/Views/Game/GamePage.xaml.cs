/*
 * Shows a list of games, or a coming-soon panel when none load, and sends taps either to a detail
 * page or to the view model's game-app preparation. Each time the page appears it reloads game and
 * game-app data and switches which panel is visible. Both tap handlers share the tapOnce flag, so
 * a tap arriving while another handler's awaited work runs is ignored.
 */
using System;
using System.Collections.Generic;
using LORVORIX.MobileCustomer.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Multilingual;
using GalaSoft.MvvmLight.Ioc;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using Xamarin.Auth;
using Xamarin.Forms.PlatformConfiguration;



namespace LORVORIX.MobileCustomer.Views.Game
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GamePage : ContentPage
    {
        /// <summary>
        /// Created with this page's Navigation and also set as the binding context, so XAML
        /// bindings and code-behind read the same data.
        /// </summary>
        GamePageVM gamePageVM;

        /// <summary>
        /// True means a tap may start; it is set back to true only after the awaited work
        /// completes.
        /// </summary>
        bool tapOnce = true;
        
        public GamePage()
        {

            InitializeComponent();
            gamePageVM = new GamePageVM(Navigation);
            this.BindingContext = gamePageVM;
            // Keeps page content inside the iOS safe area.
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(this.On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);
        }

        protected override async void OnAppearing()
        {

            base.OnAppearing();
            await gamePageVM.GetGame();
            await gamePageVM.GetGameApp();
            // Both a null list and an empty list count as no games.
            if (gamePageVM.GameData == null || gamePageVM.GameData.Count == 0)
            {
                GameList.IsVisible = false;
                ShowComingSoon.IsVisible = true;
            }
            else
            {
                ShowComingSoon.IsVisible = false;
                GameList.IsVisible = true;
                // Clearing the source first makes the list rebind even when GameData is the same
                // instance as before.
                GameList.ItemsSource = null;
                GameList.ItemsSource = gamePageVM.GameData;
            }
        }

        async void GameItem_Tapped(object sender, EventArgs e)
        {
            if (tapOnce)
            {
                tapOnce = false;

                // The tapped row's binding context supplies the model; any other type yields null
                // and the tap does nothing.
                var temp = (sender as StackLayout).BindingContext as GameModel;

                if (temp != null)
                {
                    // Games without newGameAppID open GameDetailPage; games with one go through
                    // PrepareGameAppUser instead.
                    if (temp.newGameAppID == null)
                    {
                        Dictionary<string, string> dicGameName = new Dictionary<string, string>
                        {
                            { "game_id", temp.Id },
                            { "game_name_th", temp.TitleTH },
                            { "game_name_en", temp.TitleEN }
                        };

                        gamePageVM.eventTracker.SendEvent("games_list", dicGameName);
                        await this.Navigation.PushAsync(new GameDetailPage(temp));
                    }
                    else
                    {
                        // In this branch the tracked game_id is newGameAppID, not Id.
                        Dictionary<string, string> dicGameName = new Dictionary<string, string>
                        {
                            { "game_id", temp.newGameAppID },
                            { "game_name_th", temp.TitleTH },
                            { "game_name_en", temp.TitleEN }
                        };

                        gamePageVM.eventTracker.SendEvent("games_list", dicGameName);

                        // Steps and calories start at zero with an empty personal ID; newGameAppID
                        // must parse as a GUID or Guid.Parse throws.
                        var gameAppUserRequest = new GameAppUserPrepareRequest()
                        {
                            steps = 0,
                            calories = 0,
                            gameID = Guid.Parse(temp.newGameAppID),
                            personalID = Guid.Empty
                        };

                        await gamePageVM.PrepareGameAppUser(temp.TitleShow, gameAppUserRequest);
                    }
                }

                tapOnce = true;
            }
        }

        public async void GameAppItem_Tapped(object sender, EventArgs e)
        {
            if (tapOnce)
            {
                tapOnce = false;

                // Same preparation flow as the game-app branch above, but for GameAppDataModel
                // rows, using id and ShowTitle.
                var temp = (sender as StackLayout).BindingContext as GameAppDataModel;

                if (temp != null)
                {

                    var gameAppUserRequest = new GameAppUserPrepareRequest()
                    {
                        steps = 0,
                        calories = 0,
                        gameID = Guid.Parse(temp.id),
                        personalID = Guid.Empty
                    };

                    await gamePageVM.PrepareGameAppUser(temp.ShowTitle, gameAppUserRequest);
                }

                tapOnce = true;
            }
        }

        /// <summary>
        /// Clearing the selection removes the highlight and lets the same row be selected again.
        /// </summary>
        void GameList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }
    }
}
