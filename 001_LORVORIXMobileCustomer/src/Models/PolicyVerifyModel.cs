using System;

namespace LORVORIX.MobileCustomer.Models
{
    /// <summary>
    /// Identity check request. It holds an ID card number or a passport number depending on
    /// nationality, and typeVerify selects the kind of check.
    /// </summary>
    public class PolicyVerifyRequestModel
    {
        public string nationality { get; set; }
        public string idCardNo { get; set; }
        public string passportNo { get; set; }
        public string firstNameEN { get; set; }
        public string lastNameEN { get; set; }
        public string mobileNo { get; set; }
        public string email { get; set; }
        /// <summary>
        /// birthDate is non-nullable, so it must be set before sending.
        /// </summary>
        public DateTime birthDate { get; set; }
        public string gender { get; set; }
        public string middleNameEN { get; set; }
        public string typeVerify { get; set; }
    }

    /// <summary>
    /// These are three independent flags, so a caller must read each one rather than only
    /// VerifyStatus.
    /// </summary>
    public class PolicyVerifyResponseModel
    {
        public bool VerifyStatus { get; set; }
        public bool MismatchStatus { get; set; }
        public bool HasMemberNo { get; set; }
    }
}
