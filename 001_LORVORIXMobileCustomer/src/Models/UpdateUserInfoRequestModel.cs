/*
 * Request body for updating a user's Thai and English names, mobile number and email address.
 */
namespace LORVORIX.MobileCustomer.Models
{
    public class UpdateUserInfoRequestModel 
    {
        public string firstNameTH { get; set; }
        public string lastNameTH { get; set; }
        public string firstNameEN { get; set; }
        public string lastNameEN { get; set; }
        public string mobileNo { get; set; }
        public string email { get; set; }
    }
}
