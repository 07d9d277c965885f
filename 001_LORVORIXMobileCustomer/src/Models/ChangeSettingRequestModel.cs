/*
 * Holds the request that carries the notification and show-information flags, and the status
 * envelope returned for it, whose content is a plain string.
 */
namespace LORVORIX.MobileCustomer.Models
{
    public class ChangeSettingRequestModel
    {
        public bool noti { get; set; }
        public bool showInformation { get; set; }
    }
    public class ChangeSettingResponseModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public string content { get; set; }
    }
}
