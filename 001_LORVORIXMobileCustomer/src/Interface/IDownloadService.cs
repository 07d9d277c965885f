/*
 * Platform hook that saves an image supplied as a raw byte array.
 */
namespace LORVORIX.MobileCustomer.Interface
{
    public interface IDownloadService
    {
        void DownloadImage(byte[] img);
    }
}
