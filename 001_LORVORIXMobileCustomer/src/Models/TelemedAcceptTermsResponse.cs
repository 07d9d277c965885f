/*
 * Generic reply with a code, a message and an untyped data payload.
 */
namespace LORVORIX.MobileCustomer.Models
{
    public class TelemedAcceptTermsResponse
    {
        public string code { get; set; }
        public string message { get; set; }
        public object data { get; set; }
    }
}
