/*
 * Pairs a policy number with the text and background colour strings used to show it.
 */
namespace LORVORIX.MobileCustomer.Models
{
    public class SelectPolicyModel
    {
        public string TextColor { get; set; }
        public string BackgroundColor { get; set; }
        public string PolicyNo { get; set; }
    }
}
