/*
 * Member lookup request by member, policy and ContNo values. InsuredType starts as All.
 */
namespace LORVORIX.MobileCustomer.Models
{
    public class MemberInquiryModelRequest
    {
        public string MemberNo { get; set; }
        public string PolicyNo { get; set; }
        public string ContNo { get; set; }
        public InsuredTypes InsuredType { get; set; } = InsuredTypes.All;
    }
}
