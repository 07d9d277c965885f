/*
 * Request body for accepting terms; memberStatus has no setter and always serializes as false.
 */
namespace LORVORIX.MobileCustomer.Models
{
    public class TelemedAcceptTermsReq
    {
        public string userID { get; set; }
        public bool memberStatus { get { return false; } }
        public string deviceID { get; set; }

    }
}
