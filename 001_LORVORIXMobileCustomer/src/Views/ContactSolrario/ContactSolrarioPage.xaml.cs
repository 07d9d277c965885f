using System;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Views.Chat;
using LORVORIX.MobileCustomer.Views.ClaimOrSuggestion;
using LORVORIX.MobileCustomer.Views.SendMessage;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.ContactSolrario
{
    /// <summary>
    /// Contact us: calls the call center, as the landing page's contact button does; the head office's location;
    /// the chat, a complaint or suggestion, and an e-mail to the insurer.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactSolrarioPage : ContentPage
    {
        public ContactSolrarioPage()
        {
            InitializeComponent();
        }

        private async void Back_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        private async void Call_Clicked(object sender, EventArgs e)
        {
            await LauncherExtension.Launcher(new Uri("tel:5550199"));
        }

        private async void Location_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new CompanyLocation.CompanyLocationPage());
        }

        private async void Chat_Clicked(object sender, EventArgs e) => await Navigation.PushAsync(new ChatPage());

        private async void Complaint_Clicked(object sender, EventArgs e) => await Navigation.PushAsync(new ClaimOrSuggestionPage());

        private async void EmailUs_Clicked(object sender, EventArgs e) => await Navigation.PushAsync(new SendMessagePage());
    }
}
