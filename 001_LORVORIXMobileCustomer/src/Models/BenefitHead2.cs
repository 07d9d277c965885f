/*
 * One benefit heading with Thai and English text, a ClaimParam2 parameter list and an untyped
 * includedIN value.
 */
using System.Collections.Generic;

namespace LORVORIX.MobileCustomer.Models
{
    public class BenefitHead2
    {
        public string benefitId { get; set; }
        public string benefitHeadEn { get; set; }
        public string benefitHeadTh { get; set; }
        public System.Collections.Generic.List<ClaimParam2> claimParams { get; set; }
        public object includedIN { get; set; }
    }
}
