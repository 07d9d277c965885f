/*
 * View model for a disclosure policy page: it exposes a name, a tax ID and a continue-button
 * colour as bindable properties that raise change notifications. Its back command pops the page,
 * and its confirm command pushes the success page only when the button colour marks it as enabled.
 */
using LORVORIX.MobileCustomer.Common;
using System;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.DisclosureInfoDepart
{
    public class DisclosureInfoPolicyVM : BaseViewModel
    {
        // private property

        private string _TrueName = "Jane Sample";
        private string _TaxId = "1234567890123";
        private string _ContinueBtnColor = "#D7D7D7";

        /// <summary>
        /// Both command handlers use Navigation, so it must be set here before either command can
        /// run; a null INavigation would throw once a command executes.
        /// </summary>
        public DisclosureInfoPolicyVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            ConfirmCommand = new DelegateCommand(ConfirmCommandAsync);
        }

        public string TrueName
        {
            get { return _TrueName; }
            set
            {
                // Notification fires only on an actual change, so assigning the same value does
                // not refresh bindings.
                if (_TrueName != value)
                {
                    _TrueName = value;
                    OnPropertyChanged("TrueName");
                }
            }
        }
        public string TaxId
        {
            get { return _TaxId; }
            set
            {
                if (_TaxId != value)
                {
                    _TaxId = value;
                    OnPropertyChanged("TaxId");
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
                    OnPropertyChanged("ContinueBtnColor");
                }
            }
        }

        public DelegateCommand BackCommand { get;}
        public DelegateCommand ConfirmCommand { get; }

        private async void ConfirmCommandAsync(object obj)
        {
            // The colour string doubles as the enabled flag and is compared exactly. With the
            // default "#D7D7D7", confirm does nothing until ContinueBtnColor is set to "#150F96".
            if (ContinueBtnColor == "#150F96")
            {
                await Navigation.PushAsync(new DisclosureInfoSuccessPage());
            }
        }

        private async void BackCommandAsync(object obj)
        {
            // Returns to the previous page on the navigation stack.
            await Navigation.PopAsync();
        }
    }
}
