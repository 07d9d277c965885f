/*
 * Platform hook that shows a short toast message to the user.
 */
namespace LORVORIX.MobileCustomer.Interface
{
    public interface IToastMessage
    {
        void ShowToast(string message);
    }
}
