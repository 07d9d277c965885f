/*
 * Screen capture hook; CaptureAsync yields bytes, while CaptureScreenshotAsync returns no value or
 * task.
 */
using System.Threading.Tasks;

namespace LORVORIX.MobileCustomer.Interface
{
    public interface IScreenCaptureService
    {
        Task<byte[]> CaptureAsync();
        void CaptureScreenshotAsync();
    }
}
