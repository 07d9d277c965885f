/*
 * Gathers the fields of a registration request in one object: identity numbers, Thai and English
 * names, contact details, birth date, gender, social IDs, document image lists and a version.
 * Beside the values the user enters sits a second set of member-prefixed strings. In that set the
 * birthday and ID card are strings, while the entered birthDate is a DateTime.
 */
using System;
using System.Collections.Generic;

namespace LORVORIX.MobileCustomer.Models
{
    public class RegisterRequestModel
    {
        public string memberNo { get; set; }
        public string nationality { get; set; }
        public string idCardNo { get; set; }
        public string passportNo { get; set; }
        public string firstNameTH { get; set; }
        public string lastNameTH { get; set; }
        public string firstNameEN { get; set; }
        public string lastNameEN { get; set; }
        public string mobileNo { get; set; }
        public string email { get; set; }

        /// <summary>
        /// DateTime is a value type, so an unset birthDate, createdDate or modifiedDate holds
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime birthDate { get; set; }
        public string gender { get; set; }
        public string middleNameTH { get; set; }
        public string middleNameEN { get; set; }
        /// <summary>
        /// policyStatus is false unless a caller sets it.
        /// </summary>
        public bool policyStatus { get; set; }

        public DateTime createdDate { get; set; }
        public DateTime modifiedDate { get; set; }

        public string lineID { get; set; }
        public string facebookID { get; set; }
        /// <summary>
        /// Both image lists start as null; nothing in this class creates them.
        /// </summary>
        public List<string> imgDocChangeName { get; set; }
        public List<string> imgDocCardPersonal { get; set; }
        public int version { get; set; }

        /// <summary>
        /// The member record the identity check found, as the insurer holds it.
        /// </summary>
        public string memberStatus { get; set; }
        public string memberFirstnameTH { get; set; }
        public string memberMiddlenameTH { get; set; }
        public string memberLastnameTH { get; set; }
        public string memberFirstnameEN { get; set; }
        public string memberMiddlenameEN { get; set; }
        public string memberLastnameEN { get; set; }
        public string memberBirthday { get; set; }
        public string memberIDCard { get; set; }
    }
}
