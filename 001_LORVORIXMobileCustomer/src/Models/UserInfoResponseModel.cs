/*
 * Profile record for one member as returned by a user-info query. It holds identity document
 * numbers, Thai and English names, contact and social IDs, birth date and gender, document image
 * lists, and bank and category flags. It is a plain data holder with no logic.
 */
using System;
using System.Collections.Generic;
using LORVORIX.MobileCustomer.Helpers;

namespace LORVORIX.MobileCustomer.Models
{
    public class UserInfoResponseModel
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
        /// birthDate is not nullable, so it always holds some date; createdDate below can be null,
        /// and modifiedDate is untyped.
        /// </summary>
        public DateTime birthDate { get; set; }

        public string gender { get; set; }

        public string middleNameTH { get; set; }

        public string middleNameEN { get; set; }

        public bool policyStatus { get; set; }

        public string mobileNo { get; set; }

        public string facebookID { get; set; }

        public string lineID { get; set; }

        /// <summary>
        /// Both document image lists hold plain objects, so code that reads them decides what each
        /// element is.
        /// </summary>
        public List<object> imgDocChangeName { get; set; }

        public List<object> imgDocCardPersonal { get; set; }

        public DateTime? createdDate { get; set; }

        public object modifiedDate { get; set; }

        public int version { get; set; }

        public string id { get; set; }
        public string claimPaidToFlag { get; set; }
        
        /// <summary>
        /// HasBankData is stored apart from memberAccountNo and memberBankName; nothing here keeps
        /// the flag consistent with those two values.
        /// </summary>
        public bool HasBankData { get; set; }
        public string memberAccountNo { get; set; }
        public string memberBankName { get; set; }
        
        public bool HasBauCategory { get; set; }
        public bool isTopUp { get; set; }

    }
}
