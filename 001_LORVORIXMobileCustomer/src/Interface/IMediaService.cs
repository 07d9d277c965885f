/*
 * Media helpers over byte arrays: load a file, resize an image, or show bytes as a named PDF.
 */
using System.Threading.Tasks;

namespace LORVORIX.MobileCustomer.Interface
{
    public interface IMediaService
    {
        string ViewMediaInPdf(byte[] fileStream, string fileName);
        Task<byte[]> GetMediaInBytes(string filePath);
        Task<byte[]> ResizeImage(byte[] imageStream, float width, float height);
        Task<byte[]> CustomResizeImage(byte[] imageStream);
    }
}
