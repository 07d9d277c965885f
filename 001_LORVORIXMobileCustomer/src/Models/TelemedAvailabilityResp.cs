namespace LORVORIX.MobileCustomer.Models
{
    /// <summary>
    /// Reply of the telemedicine availability call. No page reads it yet, so no field is mapped.
    /// </summary>
    public class TelemedAvailabilityResp
    {
    }
}
