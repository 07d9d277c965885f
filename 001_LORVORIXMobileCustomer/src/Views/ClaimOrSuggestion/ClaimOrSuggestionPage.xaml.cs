using System;
using System.Threading.Tasks;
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

    /// <summary>As e-mail us, sent to the mailbox as a claim suggestion.</summary>
    public class ClaimOrSuggestionPageVM : SendMessage.SendMessagePageVM
    {
        public ClaimOrSuggestionPageVM(INavigation _Nav) : base(_Nav) { }

        protected override Task Send(Action<object> sent) =>
            _businessCode.ClaimSuggestionApi(new ClaimSuggestionRequestModel { topic = Topic, message = Message }, sent, (resObj) => { });
    }
}
