/*
 * Binds the page to its own TelemedVM, tagged as page two, and hands each accept or reject tap to
 * that view model as the part-two consent before asking it to validate.
 */
using System;
using LORVORIX.MobileCustomer.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Telemed
{
    /// <summary>
    /// The second part of the telemedicine terms: accepting it, with part one accepted, lets the
    /// user continue.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsConditionPageTwo : ContentPage
    {
        protected TelemedVM telemedVM;

        public TermsConditionPageTwo()
        {
            InitializeComponent();
            telemedVM = new TelemedVM(Navigation);
            BindingContext = telemedVM;
            telemedVM.PageType = "PageTwo";
        }

        private void Part2Accept_Tapped(object sender, EventArgs e)
        {
            telemedVM.Part2Flag = ConsentState.Accept;
            // The flag is set first, so ValidatedFunc sees the choice just tapped.
            telemedVM.ValidatedFunc();
        }

        private void Part2Reject_Tapped(object sender, EventArgs e)
        {
            telemedVM.Part2Flag = ConsentState.Reject;
            telemedVM.ValidatedFunc();
        }
    }
}
