/*
 * Carries a request to change a member's personal details, together with the response that reports
 * a batch number and a success flag. The request holds identity and contact fields plus two lists
 * of document images. PassCodeResponseModel is a separate envelope whose content is a single
 * string.
 */
using System;
using System.Collections.Generic;

namespace LORVORIX.MobileCustomer.Models
{
    public class PassCodeResponseModel
    {
        public int? version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public string reasonPhrase { get; set; }
        public string content { get; set; }
    }
    public class PersonalUpdateRequestModel
    {
        public string memberNo { get; set; }
        public string nationality { get; set; }
        public string idCardNo { get; set; }
        public string passportNo { get; set; }
        public string firstNameTH { get; set; }
        public string lastNameTH { get; set; }
        public string firstNameEN { get; set; }
        public string lastNameEN { get; set; }
        public string email { get; set; }
        /// <summary>
        /// birthDate, createdDate and modifiedDate are non-nullable, so a request built without
        /// them holds DateTime.MinValue.
        /// </summary>
        public DateTime birthDate { get; set; }
        public string gender { get; set; }
        public string middleNameTH { get; set; }
        public string middleNameEN { get; set; }
        public bool policyStatus { get; set; }
        public string mobileNo { get; set; }
        public string lineID { get; set; }
        public string facebookID { get; set; }
        public DateTime createdDate { get; set; }
        public DateTime modifiedDate { get; set; }
        public int version { get; set; }
        public List<string> imgDocChangeName { get; set; }
        public List<string> imgDocCardPersonal { get; set; }
        /// <summary>
        /// changeType is a free string, and no values are checked here.
        /// </summary>
        public string changeType { get; set; }
    }
    public class PersonalUpdateResponseModel
    {
        public string BatchNo { get; set; }
        public bool IsSuccess { get; set; }
    }
}
