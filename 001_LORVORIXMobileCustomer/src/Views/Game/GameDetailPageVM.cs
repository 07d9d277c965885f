/*
 * View model for a game detail page that holds a page name, a loading flag and the game shown,
 * each raising a change notification only when its value actually changes. The loading image is
 * chosen from the language setting each time it is read. The back command pops the page through
 * the navigation passed to the constructor.
 */
using System;
using System.Runtime.CompilerServices;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Models;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Game
{
    public class GameDetailPageVM : BaseViewModel
    {
        /// <summary>
        /// Navigation is taken from _Nav, and BackCommand pops through it later.
        /// </summary>
        public GameDetailPageVM(INavigation _Nav) : base(null)
        {
            this.Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
        }
        #region == Property ==
        string _PageName;
        public string PageName
        {
            get
            {
                return this._PageName;
            }
            set
            {
                // Assigning the value already held raises no notification.
                if (this._PageName != value)
                {
                    this._PageName = value;
                    this.OnPropertyChanged("PageName");
                }
            }
        }

        bool _Showloading;
        public bool Showloading
        {
            get
            {
                return this._Showloading;
            }
            set
            {
                if (this._Showloading != value)
                {
                    this._Showloading = value;
                    this.OnPropertyChanged("Showloading");
                }
            }
        }

        public string ImgeShowloading
        {
            get
            {
                // Any language other than "Thai" gets the English image, and no notification fires
                // when the setting changes.
                return Helpers.Settings.GeneralSelectedLanguage == "Thai" ? "showloading_th.gif" : "showloading_en.gif";
            }
        }

        GameModel _GameData;
        public GameModel GameData
        {
            get
            {
                return this._GameData;
            }
            set
            {
                // Re-assigning the same game raises nothing.
                if (this._GameData != value)
                {
                    this._GameData = value;
                    this.OnPropertyChanged("GameData");
                }
            }
        }


        #endregion
        #region == ICommand ==

        public DelegateCommand BackCommand { get; }

        #endregion

        #region == Method Async ==

        private async void BackCommandAsync(object obj)
        {
            // Passing false pops the page without animation.
            await Navigation.PopAsync(false);
        }

        #endregion

    }
}
