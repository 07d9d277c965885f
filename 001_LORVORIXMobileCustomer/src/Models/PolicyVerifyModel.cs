/*
 * Request and response for verifying a person against policy records. The request sends identity
 * and contact details plus typeVerify. The response returns three flags, a member number, a
 * response code and three groups of names. The groups are separate classes whose property names
 * differ in spelling and casing, such as MiddelNameEN, FirstnameTH and MiddlenameEN, so code
 * copying between them has to use each class's own names.
 */
using System;

namespace LORVORIX.MobileCustomer.Models
{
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
        /// birthDate is non-nullable, so an unset value holds DateTime.MinValue.
        /// </summary>
        public DateTime birthDate { get; set; }
        public string gender { get; set; }
        public string middleNameEN { get; set; }
        public string typeVerify { get; set; }
    }

    public class PolicyVerifyResponseModel
    {
        /// <summary>
        /// VerifyStatus, MismatchStatus and HasMemberNo are independent bools, so any combination
        /// of them can arrive.
        /// </summary>
        public bool VerifyStatus { get; set; }
        public bool MismatchStatus { get; set; }
        public bool HasMemberNo { get; set; }
        public string MemberNo { get; set; }
        public string ResponseCode { get; set; }
        /// <summary>
        /// The member and account records found for the person, and the details they gave.
        /// </summary>
        public PolicyVerifyMemberDetail MemberDetail { get; set; }
        public PolicyVerifyAccountDetail AccountDetail { get; set; }
        public PolicyVerifyYourInformation YourInformation { get; set; }
    }

    public class PolicyVerifyMemberDetail
    {
        public string MemberNo { get; set; }
        public string FirstNameTH { get; set; }
        public string MiddleNameTH { get; set; }
        public string LastNameTH { get; set; }
        public string FirstNameEN { get; set; }
        public string MiddelNameEN { get; set; }
        public string LastNameEN { get; set; }
        public string Birthday { get; set; }
        public string IDCard { get; set; }
    }

    public class PolicyVerifyAccountDetail
    {
        public string MemberNo { get; set; }
        public string FirstnameTH { get; set; }
        public string MiddleNameTH { get; set; }
        public string LastNameTH { get; set; }
        public string FirstnameEN { get; set; }
        public string MiddleNameEN { get; set; }
        public string LastnameEN { get; set; }
    }

    /// <summary>
    /// This is the only group with a title field, and it has no member number.
    /// </summary>
    public class PolicyVerifyYourInformation
    {
        public string TitleEN { get; set; }
        public string FirstnameTH { get; set; }
        public string MiddlenameTH { get; set; }
        public string LastnameTH { get; set; }
        public string FirstnameEN { get; set; }
        public string MiddlenameEN { get; set; }
        public string LastnameEN { get; set; }
    }
}
