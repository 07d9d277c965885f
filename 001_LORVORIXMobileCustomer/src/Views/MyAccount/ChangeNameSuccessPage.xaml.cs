/*
 * Shows the outcome screen after a name change, using the static values in Constants to pick what
 * is shown. Each constructor binds the page to a new view model that is given this page's
 * Navigation and sets its ChangeNameSureName. Constants.UserPolicyStatus, read once at
 * construction, decides which of two layout stacks is visible. The bool constructor can also swap
 * a success stack for an unsuccess one. OnAppearing updates the batch text on the view model.
 */
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeNameSuccessPage : ContentPage
    {
        //Page Declaration
        protected ChangeNameSuccessPageVM changeNameSuccessPageVM;
        /// <summary>
        /// Stays false in the parameterless constructor, so only the bool constructor can switch
        /// the page to its unsuccess stacks.
        /// </summary>
        protected bool flagCheck = false;

        public ChangeNameSuccessPage()
        {
            InitializeComponent();

            changeNameSuccessPageVM = new ChangeNameSuccessPageVM(this.Navigation);
            BindingContext = changeNameSuccessPageVM;
            changeNameSuccessPageVM.ChangeNameSureName = Constants.ChangeNameSureName;
            this.On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);

            // Exactly one policy stack is visible, and it is not re-evaluated if UserPolicyStatus
            // changes later.
            if (!Constants.UserPolicyStatus)
            {
                StkWithPolicy.IsVisible = false;
                StkWithoutPolicy.IsVisible = true;
            }
            else
            {
                StkWithPolicy.IsVisible = true;
                StkWithoutPolicy.IsVisible = false;
            }
        }


        public ChangeNameSuccessPage(bool _flag)
        {
            InitializeComponent();

            changeNameSuccessPageVM = new ChangeNameSuccessPageVM(this.Navigation);
            BindingContext = changeNameSuccessPageVM;
            flagCheck = _flag;
            changeNameSuccessPageVM.ChangeNameSureName = Constants.ChangeNameSureName;
            this.On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);

            if (!Constants.UserPolicyStatus)
            {
                StkWithPolicy.IsVisible = false;
                StkWithoutPolicy.IsVisible = true;
                // Example: policy false and _flag false shows StkWithoutPolicy with stkUnsuccess1
                // instead of stkSuccess1; a true flag leaves the success stacks as they are.
                if (!flagCheck)
                {
                    stkSuccess1.IsVisible = false;
                    stkUnsuccess1.IsVisible = true;
                }
            }
            else
            {
                StkWithPolicy.IsVisible = true;
                StkWithoutPolicy.IsVisible = false;
                if (!flagCheck)
                {
                    stkSuccess0.IsVisible = false;
                    stkUnsuccess0.IsVisible = true;
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Runs on every appearance; when policy status is false, BatchNo keeps whatever value
            // it already had.
            if (Constants.UserPolicyStatus)
            {
                changeNameSuccessPageVM.BatchNo = "Batch No. " + Constants.BatchNumber;
            }
        }
    }
}
