using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.SendMessage
{
    /// <summary>
    /// E-mail us: a topic and a message sent to the insurer's mailbox.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SendMessagePage : ContentPage
    {
        public SendMessagePage()
        {
            InitializeComponent();
            BindingContext = new SendMessagePageVM(Navigation);
        }
    }

    public class SendMessagePageVM : BaseViewModel
    {
        public SendMessagePageVM(INavigation _Nav) : base(null)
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
            await Task.Run(() => Send((resObj) => sent = true));
            await UserDialogs.Instance.AlertAsync(sent ? AppResource.LabelSucceeded : "Something went wrong please try again.", AppResource.txtAlert, AppResource.txtOK);
            if (sent)
                await Navigation.PopAsync();
        }

        /// <summary>Hands the topic and message to the mailbox; <paramref name="sent"/> runs when it took them.</summary>
        protected virtual Task Send(Action<object> sent) =>
            _businessCode.SendMessageApi(new SendMessageRequestModel { topic = Topic, message = Message }, sent, (resObj) => { });
    }
}
