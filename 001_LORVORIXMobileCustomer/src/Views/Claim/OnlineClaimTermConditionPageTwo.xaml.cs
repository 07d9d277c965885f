using System;
using LORVORIX.MobileCustomer.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    /// <summary>
    /// Parts two and three of the online claim terms, after part one was accepted on the page
    /// below this one.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnlineClaimTermConditionPageTwo : ContentPage
    {
        protected OnlineClaimTermConditionTwoVM onlineClaimTermConditionTwoVM;

        public OnlineClaimTermConditionPageTwo()
        {
            InitializeComponent();
            onlineClaimTermConditionTwoVM = new OnlineClaimTermConditionTwoVM(Navigation);
            BindingContext = onlineClaimTermConditionTwoVM;
            onlineClaimTermConditionTwoVM.ValidatedFunc();
        }

        void Part23Accept_Tapped(object sender, EventArgs e)
        {
            onlineClaimTermConditionTwoVM.Part23Flag = onlineClaimTermConditionTwoVM.Part23Flag != ConsentState.Accept ? ConsentState.Accept : ConsentState.Reject;
            onlineClaimTermConditionTwoVM.ValidatedFunc();
        }
    }
}
