/*
 * Holds a single Token string, the only value this response type carries.
 */
namespace LORVORIX.MobileCustomer.Models
{
    public class RegisterResponseModel
    {
        public string Token { get; set; }
    }
}
