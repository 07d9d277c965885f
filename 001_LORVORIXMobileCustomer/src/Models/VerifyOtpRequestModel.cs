/*
 * Defines the OTP check request, which sends back the app name, refNumber, phone, email, the
 * entered digits as a string and otpType. Its response carries a single Boolean as content.
 */
using System;

namespace LORVORIX.MobileCustomer.Models
{
    public class VerifyOtpRequestModel
    {
        public string appName { get; set; }
        public string refNumber { get; set; }
        public string phoneNo { get; set; }
        public string email { get; set; }
        public string otpDigit { get; set; }
        public int otpType { get; set; }
    }

    public class VerifyOtpResponseModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public Boolean content { get; set; }

    }
}
