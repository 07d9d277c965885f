/*
 * Response shapes for hospital lookups. GetAllOrganizationModel wraps a list of AllOrganizations;
 * each has Thai and English names and addresses, a phone number, a separate forAutomaticCall
 * string, and coordinates as doubles. GetAllProvinceHospitalModel wraps a list of
 * AllProvinceHospital.
 */
using System;
using System.Collections.Generic;

namespace LORVORIX.MobileCustomer.Models
{
    public class GetAllOrganizationModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public System.Collections.Generic.List<AllOrganizations> content { get; set; }
    }

    public class AllOrganizations
    {
        public int no { get; set; }
        public string hospitalTH { get; set; }
        public string hospitalENG { get; set; }
        public string phoneNo { get; set; }
        public string forAutomaticCall { get; set; }
        /// <summary>
        /// latitude and longitude are doubles, so a value left unset reads as 0.
        /// </summary>
        public double latitude { get; set; }
        public double longitude { get; set; }
        public string addressTH { get; set; }
        public string addressEN { get; set; }
        /// <summary>
        /// A plain settable field, not derived from hospitalTH or hospitalENG.
        /// </summary>
        public string HospitalName { get; set; }
        public DateTime createdDate { get; set; }
        public object modifiedDate { get; set; }
        public int version { get; set; }
        public string id { get; set; }
    }

    public class GetAllProvinceHospitalModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public List<AllProvinceHospital> content { get; set; }
    }

}
