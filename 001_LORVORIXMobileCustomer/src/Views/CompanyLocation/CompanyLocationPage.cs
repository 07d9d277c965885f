namespace LORVORIX.MobileCustomer.Views.CompanyLocation
{
    /// <summary>
    /// The office address of contact us: the head office page, with its address and service call.
    /// </summary>
    public class CompanyLocationPage : HeadOffice.HeadOfficePage
    {
    }
}
