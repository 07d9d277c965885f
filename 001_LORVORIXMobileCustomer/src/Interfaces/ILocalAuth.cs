/*
 * Synchronous local authentication hook returning whether the user was authenticated.
 */
namespace LORVORIX.MobileCustomer.Interfaces
{
    public interface ILocalAuth
    {
        bool AuthenticateUser();
    }
}
