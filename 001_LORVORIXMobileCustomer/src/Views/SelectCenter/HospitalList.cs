/*
 * Holds a hospital's display name and number as two settable strings.
 */
namespace LORVORIX.MobileCustomer.Views.SelectCenter
{
    public class HospitalList
    {
        public string HospitalName { get; set; }
        public string HospitalNo { get; set; }
    }
}
