using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScorePopup : PopupPage
    {
        public ScorePopup(int? _balance)
        {
            InitializeComponent();
            // A null balance counts as zero, so the label shows "0" rather than failing on Value.
            balance = _balance == null ? 0 : _balance.Value;
            // The label shows the magnitude only, so a balance of -40 displays as "40".
            pointLb.Text = Math.Abs(balance).ToString();
        }

        /// <summary>
        /// A call with a single argument binds to the first constructor, so this one runs only when
        /// hasReward is passed.
        /// </summary>
        public ScorePopup(int? _balance,bool hasReward = false)
        {
            InitializeComponent();
            balance = _balance == null ? 0 : _balance.Value;
            pointLb.Text = Math.Abs(balance).ToString();

            if (hasReward) {
                StackPoint.IsVisible = false;
            }

        }

        int balance = 0;

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Returning false runs the callback once, and after 2.5 seconds it closes every open
            // popup, not just this one.
            Device.StartTimer(TimeSpan.FromSeconds(2.5), () => {
                Task.Factory.StartNew(async () => {
                    await PopupNavigation.Instance.PopAllAsync();
                });
                return false;
            });
        }
    }
}
