/*
 * Response envelope for an app version check. The status fields wrap an AppVersionDataModel, which
 * holds the API, iOS and Android version strings, the device OS, and the update and maintenance
 * flags.
 */
namespace LORVORIX.MobileCustomer.Models
{
    public class AppVersionResponseModel
    {
        /// <summary>
        /// Typed as object, so any JSON value for version can be stored here without a type
        /// mismatch.
        /// </summary>
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public AppVersionDataModel content { get; set; }
    }

    public class AppVersionDataModel
    {
        public string versionAPI { get; set; }
        public string iosVersion { get; set; }
        public string androidVersion { get; set; }
        public string deviceOS { get; set; }
        public bool isUpdate { get; set; }
        public bool maintenance { get; set; }
    }
}
