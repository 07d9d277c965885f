/*
 * Response shapes for one e-service document. EServiceModel wraps EServiceContent, which has Thai
 * and English names and a file URL. PolicyStatus is a separate envelope whose content is a plain
 * string and whose version is a nullable int rather than the object the other envelopes use.
 */
using System;
namespace LORVORIX.MobileCustomer.Models
{
    public class EServiceContent
    {
        public string nameTH { get; set; }
        public string nameEN { get; set; }
        public string urlFile { get; set; }
        public DateTime createdDate { get; set; }
        public object modifiedDate { get; set; }
        public int version { get; set; }
        public string id { get; set; }
    }

    public class EServiceModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public EServiceContent content { get; set; }
    }

    public class PolicyStatus
    {
        public int? version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public string content { get; set; }
    }
}
