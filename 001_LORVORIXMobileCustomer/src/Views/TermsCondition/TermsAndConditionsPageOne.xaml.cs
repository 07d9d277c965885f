using System;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace LORVORIX.MobileCustomer.Views.TermsCondition
{
    public partial class TermsAndConditionsPageOne : ContentPage
    {
        /// <summary>
        /// The terms and conditions page one vm.
        /// </summary>
        protected TermsAndConditionsPageOneVM termsAndConditionsPageOneVM;
       
        /// <summary>
        /// Initializes a new instance of the <see cref="TermsAndConditionsPageOne"/> class.
        /// </summary>
        /// <param name="IsPage">Is page.</param>
        public TermsAndConditionsPageOne(string IsPage)
        {
            InitializeComponent();
            // The view model gets this page's Navigation, so it must be built after
            // InitializeComponent and before it becomes the BindingContext.
            termsAndConditionsPageOneVM = new TermsAndConditionsPageOneVM(Navigation);
            BindingContext = termsAndConditionsPageOneVM;
            // Keeps content inside the iOS safe area, clear of the notch and home indicator; other
            // platforms ignore it.
            this.On<iOS>().SetUseSafeArea(true);
            termsAndConditionsPageOneVM.IsPage = IsPage;

        }

        /// <summary>
        /// Part1s the Accept_ tapped.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        void Part1Accept_Tapped(object sender, System.EventArgs e)
        {
            // The choice goes to the view model for this screen and to Constants so it outlives
            // the page; ValidatedFunc runs last so it sees both values set.
            termsAndConditionsPageOneVM.Part1Flag = ConsentState.Accept;
            Constants.ConsentRegisterPart1 = ConsentState.Accept;
            termsAndConditionsPageOneVM.ValidatedFunc();
        }

        /// <summary>
        /// Part1s the Reject_ tapped.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        void Part1Reject_Tapped(object sender, System.EventArgs e)
        {
            // Same order as accept: store the rejection on the page and app-wide first, then
            // re-check whether the user may continue.
            termsAndConditionsPageOneVM.Part1Flag = ConsentState.Reject;
            Constants.ConsentRegisterPart1 = ConsentState.Reject;
            termsAndConditionsPageOneVM.ValidatedFunc();
        }

        /// <summary>
        /// Raises the back button pressed event.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            termsAndConditionsPageOneVM.BackCommand.Execute(null);
            // Returning true marks the back press as handled, so Xamarin.Forms does not pop the
            // page itself; leaving the page is left to BackCommand.
            return true;
        }
    }
}
