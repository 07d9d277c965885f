/*
 * Request and response shapes for recording consent. ConsentRequestModel identifies the user by
 * id, member number, ID card, passport, phone or email, and lists one ConsentDataModel per consent
 * part. ConsentResponseModel reports the user id and success, and ConsentDataResponseModel is one
 * stored consent row.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
namespace LORVORIX.MobileCustomer.Models
{
    public class ConsentRequestModel
    {
        public ConsentRequestModel()
        {
        }

        /// <summary>
        /// A Guid, so an unset UserID is Guid.Empty rather than null.
        /// </summary>
        public Guid UserID { get; set; }
        public string MemberNo { get; set; }
        public string IdCardNo { get; set; }
        public string PassportNo { get; set; }
        public string MobileNo { get; set; }
        public string Email { get; set; }
        public List<ConsentDataModel> ConsentList { get; set; }

        /// <summary>
        /// Kept out of the JSON; the value sent is the UserStatus string computed from this enum.
        /// </summary>
        [JsonIgnore]
        public UserStatus UserStatusType { get; set; }

        /// <summary>
        /// Maps the enum to its text: Member gives "member", Prospect gives "prospect", and any
        /// other value gives "anonymous". The property is read-only, so it only affects output and
        /// is never set from input.
        /// </summary>
        public string UserStatus
        {
            get
            {
                var result = "anonymous";
                if (this.UserStatusType == Models.UserStatus.Member)
                {
                    result = "member";
                }
                else if (this.UserStatusType == Models.UserStatus.Prospect)
                {
                    result = "prospect";
                }

                return result;
            }
        }
    }

    public class ConsentDataModel
    {
        public ConsentDataModel()
        {
        }

        public string ConsentVersion { get; set; }
        public int Part { get; set; }
        public string AcceptFlag { get; set; }
    }

    public class ConsentResponseModel
    {
        public ConsentResponseModel()
        {
        }

        public Guid UserID { get; set; }
        public bool Success { get; set; }
    }

    public class ConsentDataResponseModel
    {
        public ConsentDataResponseModel()
        {
        }

        public Guid ID { get; set; }
        public Guid UserID { get; set; }
        public string UserStatus { get; set; }
        public string MemberNo { get; set; }
        public string IdCardNo { get; set; }
        public string PassportNo { get; set; }
        public string MobileNo { get; set; }
        public string Email { get; set; }
        public string ConsentVersion { get; set; }
        public int Part { get; set; }
        public string AcceptFlag { get; set; }
        public DateTime UpdateDate { get; set; }
    }
}
