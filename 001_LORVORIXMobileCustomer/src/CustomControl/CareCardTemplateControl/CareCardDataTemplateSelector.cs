/*
 * Chooses which Xamarin.Forms template renders each Card item. The nine template properties are
 * assigned from outside before selection, and OnSelectTemplate picks one per item. BAU cards are
 * routed by their BauSpecificType first. LIPMI or Individual payer cards get the payer template,
 * and every other card is routed by its CardTypeFlag.
 */
using LORVORIX.MobileCustomer.Models;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl
{
    public class CareCardDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate StandardCardTemplate { get; set; }
        public DataTemplate AllInOneCardTemplate { get; set; }
        public DataTemplate PayerCardTemplate { get; set; }
        public DataTemplate BauDefaultCardTemplate { get; set; }
        public DataTemplate BauNoneCardTemplate { get; set; }
        public DataTemplate BauTpaCardTemplate { get; set; }
        public DataTemplate BauSolrarioCardTemplate { get; set; }
        public DataTemplate BauSolrarioDetailCardTemplate { get; set; }
        public DataTemplate CyraNixCardTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // A direct cast, so an item that is not a Card throws InvalidCastException, and a null
            // item fails when CategoryFlag is read.
            var card = (Card)item;
            // This empty template is only a placeholder: every branch below assigns a property,
            // since both switches have a default.
            var returnTemplate = new DataTemplate();

            if (card.CategoryFlag == PolicyCategory.BAU)
            {
                switch (card.BauSpecificType)
                {
                    case BauSpecificType.None:
                        // An untyped BAU card with HasTemplate true uses the same default template
                        // as unknown BAU types; without it, it gets the None template.
                        if (card.HasTemplate)
                        {
                            returnTemplate = BauDefaultCardTemplate;
                        }
                        else
                        {
                            returnTemplate = BauNoneCardTemplate;
                        }
                        break;
                    case BauSpecificType.TPANetwork:
                        returnTemplate = BauTpaCardTemplate;
                        break;
                    case BauSpecificType.SolrarioNetwork:
                        returnTemplate = BauSolrarioCardTemplate;
                        break;
                    case BauSpecificType.SolrarioNetworkLIPMI:
                        returnTemplate = BauSolrarioDetailCardTemplate;
                        break;
                    case BauSpecificType.DentalNetwork:
                        returnTemplate = CyraNixCardTemplate;
                        break;
                    default:
                        returnTemplate = BauDefaultCardTemplate;
                        break;
                }
            }
            else if((card.CategoryFlag == PolicyCategory.LIPMI || card.CategoryFlag == PolicyCategory.Individual) && card.InsureCardTypeFlag == InsureCardType.Payer)
            {
                // BAU is tested first, so a BAU card flagged as Payer never reaches this template.
                returnTemplate = PayerCardTemplate;
            }
            else 
            {
                // Standard, AllExpense, EligibleOnly, OverrideBlank and any unlisted type all
                // share the standard template; only AllInOne differs.
                switch (card.CardTypeFlag)
                {
                    case CardType.Standard:
                    case CardType.AllExpense:
                    case CardType.EligibleOnly:
                    case CardType.OverrideBlank:
                        returnTemplate = StandardCardTemplate;
                        break;
                    case CardType.AllInOne:
                        returnTemplate = AllInOneCardTemplate;
                        break;
                    default:
                        returnTemplate = StandardCardTemplate;
                        break;
                }
            }

            // This is null if the matching property was never assigned.
            return returnTemplate;
        }
    }
}
