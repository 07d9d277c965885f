/*
 * Carries one protection row as plain strings: benefit, charges, remaining amount, remaining
 * charges and a background colour value.
 */
namespace LORVORIX.MobileCustomer.Models
{
    public class ProtectionModel
    {
        public string Benifits { get; set; }

        public string Charges { get; set; }

        public string Remaining { get; set; }

        public string RemainingCharges { get; set; }

        public string BgColor { get; set; }
    }
}
