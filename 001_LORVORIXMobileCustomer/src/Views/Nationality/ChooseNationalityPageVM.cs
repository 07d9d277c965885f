/*
 * View model for the nationality selection page: it keeps the navigation handle passed in, exposes
 * a back command that pops the current page off that stack, and holds the image name for the
 * continue button's arrow, which bindings watch through property change notifications.
 */
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using MelbeVex.Connection.MelbeVex_iGop_Service;
using GalaSoft.MvvmLight.Views;
using Plugin.Permissions.Abstractions;
using System;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Nationality
{
    public class ChooseNationalityPageVM : BaseViewModel
    {

        #region Private
        string _ContinueBtnArrow = "lightGrayArrow.png";
        #endregion

        #region Constructor
        public ChooseNationalityPageVM(INavigation _Nav):base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
        }

        #endregion
        #region Properties

        public string ContinueBtnArrow { get => _ContinueBtnArrow;
            set {
                // Notifies only on a real change, so setting the same image name again raises no
                // event.
                if (_ContinueBtnArrow != value)
                {
                    _ContinueBtnArrow = value;
                    OnPropertyChanged("ContinueBtnArrow");
                }
            }
        }

        public DelegateCommand BackCommand { get; }
        #endregion

        #region Privated Methods
        private async void BackCommandAsync(object obj)
        {
            // Relies on Navigation having been set in the constructor; it returns to whichever
            // page pushed this one.
            await Navigation.PopAsync();
        }
        #endregion
    }
}
