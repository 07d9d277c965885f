/*
 * Same envelope and content fields as EServiceModel under other names: EServiceResponseModel wraps
 * EServices, which holds Thai and English names, a file URL, a creation date and an id.
 */
using System;
namespace LORVORIX.MobileCustomer.Models
{
    public class EServiceResponseModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public EServices content { get; set; }
    }

    public class EServices
    {
        public string nameTH { get; set; }
        public string nameEN { get; set; }
        public string urlFile { get; set; }
        public DateTime createdDate { get; set; }
        public object modifiedDate { get; set; }
        public int version { get; set; }
        public string id { get; set; }
    }
}
