/*
 * Shows one FAQ answer page whose view model, built from the caller's navigation stack, is set as
 * the binding context; the view model offers question text that notifies bindings on change and a
 * back command that pops the page.
 */
using LORVORIX.MobileCustomer.Common;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.FAQ
{
    public partial class FAQDetailPage : ContentPage
    {
        private FAQDetailPageVM ViewModel;
        public FAQDetailPage(INavigation _Nav)
        {

            InitializeComponent();
            ViewModel = new FAQDetailPageVM(_Nav);
            this.BindingContext = ViewModel;
        }
    }

    public class FAQDetailPageVM : BaseViewModel
    {
        public FAQDetailPageVM(INavigation _Nav) : base(null)
        {
            // Stored here so the back command pops from the same navigation stack the page was
            // pushed on.
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
        }

        private string _FaqQuestion;
        public string FaqQuestion
        {
            get
            {
                return _FaqQuestion;
            }
            set
            {
                // Equal values are skipped, so bindings get no change notice when the same text is
                // set again.
                if (_FaqQuestion != value)
                {
                    _FaqQuestion = value;
                    OnPropertyChanged("FaqQuestion");
                }

            }
        }
       public DelegateCommand BackCommand { get; }
        /// <summary>
        /// The command argument is ignored; the handler awaits PopAsync on the stored navigation.
        /// </summary>
        async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

    }
}
