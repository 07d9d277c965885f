/*
 * Gift-box request that sends only a language, and its response envelope whose content holds a
 * single transactionID string.
 */
namespace LORVORIX.MobileCustomer.Models
{
    public class GiftBoxRequestModel
    {
        public string Language { get; set; }
    }

    public class GiftBoxResponseModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public string reasonPhrase { get; set; }
        public GiftBox content { get; set; }
    }

    public class GiftBox
    {
        public string transactionID { get; set; }
    }
}
