/*
 * Reply to a user-info update; version and reasonPhrase are untyped, and content is a plain
 * string.
 */
namespace LORVORIX.MobileCustomer.Models
{
    public class UpdateUserInfoResponseModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public string content { get; set; }
    }
}
