/*
 * Request shapes for a claim enquiry by member and policy list, and for sending a suggestion with
 * a topic, a message and a numeric type. The reply envelope for a suggestion carries untyped
 * content.
 */
using System.Collections.Generic;
namespace LORVORIX.MobileCustomer.Models
{
    public class ClaimEnquiryRequestModel
    {
        public string MemberNo { get; set; }
        public List<string> PolicyNoList { get; set; }
        public string SearchLimit { get; set; }
    }
    public class ClaimSuggestionRequestModel
    {
        public string topic { get; set; }
        public string message { get; set; }
        public int messageType { get; set; }
    }
    public class ClaimSuggestionResponsetModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public object content { get; set; }
    }
}
