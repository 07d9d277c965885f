/*
 * Defines the OTP request and its response envelope. RequestOtpModel names the app, phone, email
 * and an integer otpType. ResponseOtpModel wraps a status code and message around an OtpCode,
 * which echoes those fields and adds a refNumber.
 */
namespace LORVORIX.MobileCustomer.Models
{
    public class RequestOtpModel
    {
        public string appName { get; set; }
        public string phoneNo { get; set; }
        public string email { get; set; }
        public int otpType { get; set; }
    }

    public class ResponseOtpModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public OtpCode content { get; set; }
    }

    public class OtpCode
    {
        public string appName { get; set; }
        public string refNumber { get; set; }
        public string phoneNo { get; set; }
        public string email { get; set; }
        /// <summary>
        /// otpDigit is typed object here but string in VerifyOtpRequestModel, so a value taken from
        /// here needs converting before it can be put into a verify request.
        /// </summary>
        public object otpDigit { get; set; }
        public int otpType { get; set; }
    }
}
