/*
 * Backs a claim-status attachment page with a bindable message list and current index, raising
 * change notifications only when a value differs. Both commands pop the current page off the
 * navigation stack given to the constructor.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Models;
using Plugin.Media;
using Plugin.Media.Abstractions;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    public class ClaimStatusAttachmentVM : BaseViewModel
    {

        public string pagetype;

        ObservableCollection<Message> _MessageList;

        int _IndexOfList;

        /// <summary>
        /// The navigation passed in must be non-null before either command runs, since both call
        /// PopAsync on it.
        /// </summary>
        public ClaimStatusAttachmentVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            ContinueCommand = new DelegateCommand(ContinueCommandAsync);
            MessageList = new ObservableCollection<Message>();
        }

        #region Public Properties
        public ObservableCollection<Message> MessageList
        {
            get { return _MessageList; }
            set
            {
                // Reference comparison skips notifying when the same collection is reassigned;
                // changes to items are reported by the collection itself.
                if (_MessageList != value)
                {
                    _MessageList = value;
                    OnPropertyChanged("MessageList");
                }
            }
        }

        public int IndexOfList
        {
            get { return _IndexOfList; }
            set
            {
                if (_IndexOfList != value)
                {
                    _IndexOfList = value;
                    OnPropertyChanged("IndexOfList");
                }
            }
        }
        #endregion
        #region Command Functionality Code
        public DelegateCommand BackCommand { get; }

        public DelegateCommand ContinueCommand { get; }

        private async void BackCommandAsync(object obj)
        {
            // Passing false pops without animation, whereas Continue uses the default animated
            // pop.
            await Navigation.PopAsync(false);
        }
        private async void ContinueCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }
        #endregion
    }
}
