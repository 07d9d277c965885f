/*
 * Response envelope for tax information: a status code, a message and a reason phrase wrap one
 * TaxContent, which holds nationality, tax number, a boolean purpose flag and a version.
 */
namespace LORVORIX.MobileCustomer.Models
{
    public class TaxModel
    {
        public string version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public string reasonPhrase { get; set; }
        public TaxContent content { get; set; }
    }
    public class TaxContent
    {
        public string nationality { get; set; }
        public string taxNo { get; set; }
        public bool purpose { get; set; }
        public int version { get; set; }
    }
}
