using System.Threading.Tasks;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.ClaimOrSuggestion
{
    /// <summary>
    /// A complaint or suggestion: a topic and a message sent to the insurer's mailbox.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimOrSuggestionPage : ContentPage
    {
        public ClaimOrSuggestionPage()
        {
            InitializeComponent();
            BindingContext = new ClaimOrSuggestionPageVM(Navigation);
        }
    }

    public class ClaimOrSuggestionPageVM : BaseViewModel
    {
        public ClaimOrSuggestionPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(async (obj) => await Navigation.PopAsync());
            SendCommand = new DelegateCommand(SendCommandAsync);
        }

        public DelegateCommand BackCommand { get; }
        public DelegateCommand SendCommand { get; }
        public string Topic { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// Sends the message once one is written; the page closes when the mailbox took it.
        /// </summary>
        async void SendCommandAsync(object obj)
        {
            if (string.IsNullOrWhiteSpace(Message) || _businessCode == null)
                return;
            bool sent = false;
            await Task.Run(() => _businessCode.ClaimSuggestionApi(new ClaimSuggestionRequestModel { topic = Topic, message = Message }, (resObj) => sent = true, (resObj) => { }));
            await UserDialogs.Instance.AlertAsync(sent ? AppResource.LabelSucceeded : "Something went wrong please try again.", AppResource.txtAlert, AppResource.txtOK);
            if (sent)
                await Navigation.PopAsync();
        }
    }
}
