/*
 * Holds one advertisement record: its ids, its Thai and English names, and a platform string.
 */
namespace LORVORIX.MobileCustomer.Models
{
    public class AdvertiseModel
    {
        public string AdvertiseId { get; set; }
        public string UserId { get; set; }
        public string NameTh { get; set; }
        public string NameEn { get; set; }
        public string Platform { get; set; }
    }
}
