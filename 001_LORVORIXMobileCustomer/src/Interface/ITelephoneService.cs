/*
 * Platform check that returns a bool for a given phone number string.
 */
namespace LORVORIX.MobileCustomer.Interface
{
    public interface ITelephoneService
    {
        bool GetISDCode(string phoneNum);
    }
}
