/*
 * Payload for reporting wearable activity: one boolean per data source, integer steps, cal and km
 * values, timestamps and a version. The response is a status envelope whose content is untyped.
 */
using System;

namespace LORVORIX.MobileCustomer.Models
{
    public class HealthWearableRequestModel
    {
        public bool isAppleHealth { get; set; }
        public bool isGoogleFit { get; set; }
        public bool isGermin { get; set; }
        public bool isXiomi { get; set; }
        public bool isFitbit { get; set; }
        public int steps { get; set; }
        public int cal { get; set; }
        public int km { get; set; }
        public DateTime createdDate { get; set; }
        public DateTime modifiedDate { get; set; }
        public int version { get; set; }
    }

    public class HealthWearableResponseModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public object content { get; set; }
    }
}
