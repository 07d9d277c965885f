// Stand-in: Plugin.Share. Sharing tells the user on the phone what was shared.
using System.Threading.Tasks;
using Phone;
using Plugin.Share.Abstractions;

namespace Plugin.Share
{
    /// <summary>
    /// Every share is only reported to the phone, and it always succeeds.
    /// </summary>
    public static class CrossShare
    {
        public static IShare Current { get; } = new ShareImplementation();
    }

    sealed class ShareImplementation : IShare
    {
        public Task<bool> Share(ShareMessage message, ShareOptions options = null)
        {
            Handset.Report($"Shared: {message.Title} {message.Url}".TrimEnd());
            return Task.FromResult(true);
        }
    }
}

namespace Plugin.Share.Abstractions
{
    public interface IShare
    {
        Task<bool> Share(ShareMessage message, ShareOptions options = null);
    }

    public class ShareMessage
    {
        public string Title { get; set; }
        public string Url { get; set; }
    }

    public class ShareOptions { }
}
