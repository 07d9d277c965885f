/*
 * Shows one care card. The constructor wraps the given Card in a view model that becomes the
 * page's BindingContext. Each time the page appears, it broadcasts a message allowing landscape
 * and portrait, has the view model load the card data, and then picks a control template from the
 * view model's flags. On disappearing, it broadcasts a message to block landscape again.
 * Exceptions in both lifecycle handlers are caught and ignored.
 */
using System;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CareCardViewTemplates;
using LORVORIX.MobileCustomer.Models;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CareCardViewPage : ContentPage
    {
        /// <summary>
        /// View model bound to the page; CardSelection writes its ContentTemplate to change which
        /// card layout is shown.
        /// </summary>
        protected CareCardViewPageVM careCardViewPage;

        public Card _careCardModel;

        public bool IsBack;

        public CareCardViewPage(Card careCardModel)
        {
            InitializeComponent();
            // Gives the view model this page's Navigation.
            careCardViewPage = new CareCardViewPageVM(Navigation);
            BindingContext = careCardViewPage;
            // On iOS, keeps the page content inside the safe area, away from the notch and home
            // indicator.
            On<iOS>().SetUseSafeArea(true);

            _careCardModel = careCardModel;
            // The page title is the card's policy number.
            careCardViewPage.TitleTxt = careCardModel.PolicyNo;
            careCardViewPage.CareCardModelDetail = careCardModel;
            IsBack = false;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                MessagingCenter.Send(this, "allowLandScapePortrait");
                // CardSelection reads the view model's flags, so it runs only after BindCardData
                // has completed.
                await careCardViewPage.BindCardData();
                await CardSelection();
            }
            catch (Exception)
            {
            }
        }

        private async Task CardSelection()
        {
            // The template is set on the main thread. The returned Task completes without waiting
            // for this posted work.
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (careCardViewPage.CategoryFlag == PolicyCategory.BAU)
                {
                    switch (careCardViewPage.BauSpecificType)
                    {
                        case BauSpecificType.None:
                            // With no specific BAU type, a template is set only when HasTemplate
                            // is true; otherwise ContentTemplate keeps whatever value it already
                            // had.
                            if (careCardViewPage.HasTemplate)
                                careCardViewPage.ContentTemplate = new ControlTemplate(typeof(BauDefaultTemplate));
                            break;
                        case BauSpecificType.TPANetwork:
                            careCardViewPage.ContentTemplate = new ControlTemplate(typeof(BauTpaTemplate));
                            break;
                        case BauSpecificType.SolrarioNetwork:
                            careCardViewPage.ContentTemplate = new ControlTemplate(typeof(BauSolrarioTemplate));
                            break;
                        case BauSpecificType.SolrarioNetworkLIPMI:
                            careCardViewPage.ContentTemplate = new ControlTemplate(typeof(BauSolrarioDetailTemplate));
                            break;
                        case BauSpecificType.DentalNetwork:
                            careCardViewPage.ContentTemplate = new ControlTemplate(typeof(CyraNixTemplate));
                            break;
                        // Any other BAU type falls back to the default BAU template.
                        default:
                            careCardViewPage.ContentTemplate = new ControlTemplate(typeof(BauDefaultTemplate));
                            break;
                    }
                }
                else
                {
                    // Non-BAU cards: four card types share the standard template, AllInOne gets
                    // its own, and any other value also gets the standard one.
                    switch (careCardViewPage.CardTypeFlag)
                    {
                        case CardType.Standard:
                        case CardType.AllExpense:
                        case CardType.EligibleOnly:
                        case CardType.OverrideBlank:
                            careCardViewPage.ContentTemplate = new ControlTemplate(typeof(StandardTemplate));
                            break;
                        case CardType.AllInOne:
                            careCardViewPage.ContentTemplate = new ControlTemplate(typeof(AllInOneTemplate));
                            break;
                        default:
                            careCardViewPage.ContentTemplate = new ControlTemplate(typeof(StandardTemplate));
                            break;
                    }
                }
            });
        }

        protected override async void OnDisappearing()
        {
            base.OnDisappearing();
            try
            {
                // Sent on leaving so the orientation unlocked in OnAppearing is restricted again.
                MessagingCenter.Send(this, "preventLandScape");
            }
            catch (Exception)
            {
            }
        }

        private async void CareCard_Tapped(object sender, EventArgs e)
        {
        }
    }
}
