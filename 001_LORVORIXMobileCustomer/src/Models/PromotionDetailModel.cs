/*
 * Pairs a promotion detail id with one image, and groups one main promotion with an observable
 * list of sub-promotions.
 */
using System.Collections.ObjectModel;
namespace LORVORIX.MobileCustomer.Models
{
    public class PromotionDetailModel
    {
        public string Id { get; set; }
        public string Image { get; set; }
    }

    public class PromotionCollectionModel
    {
        public PromotionModel Main { get; set; }
        public ObservableCollection<PromotionModel> Sub { get; set; }
    }
}
