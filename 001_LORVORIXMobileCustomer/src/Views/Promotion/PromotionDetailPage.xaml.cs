/*
 * Xamarin.Forms page that shows one promotion's details: each constructor builds a view model
 * around this page's Navigation, makes it the binding context and, given a promotion, stores it on
 * that view model.
 */
using LORVORIX.MobileCustomer.Models;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;


namespace LORVORIX.MobileCustomer.Views.Promotion
{
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PromotionDetailPage : ContentPage
    {
        protected PromotionDetailPageVM promotionDetailPageVM;
        private int _currentIndex;
        private int BannerImageCount;
        public int AnimationStyle { get; set; }

        public PromotionDetailPage()
        {
            InitializeComponent();
            // The view model gets this page's own Navigation, so it must be created after
            // InitializeComponent and per page instance.
            promotionDetailPageVM = new PromotionDetailPageVM(Navigation);
            this.BindingContext = promotionDetailPageVM;
            // On iOS this keeps the page's content inside the safe area, clear of the status bar
            // and notch.
            this.On<iOS>().SetUseSafeArea(true);
        }

        public PromotionDetailPage(PromotionModel _promotion)
        {
            InitializeComponent();
            promotionDetailPageVM = new PromotionDetailPageVM(Navigation);
            this.BindingContext = promotionDetailPageVM;
            // Assigned after binding, so the promotion reaches the view through the view model.
            promotionDetailPageVM.PromotionDetail = _promotion;
            this.On<iOS>().SetUseSafeArea(true);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
