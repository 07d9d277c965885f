/*
 * Holds one URL together with the type code and type name that identify it.
 */
namespace LORVORIX.MobileCustomer.Models
{
    public class UrlConfigModel
    {
        public UrlConfigModel()
        {
        }

        public string Url { get; set; }

        public string UrlTypeCode { get; set; }
        public string UrlTypeName { get; set; }
    }
}
