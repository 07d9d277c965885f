/*
 * Holds one hospital row with Thai and English names, phone numbers, non-nullable coordinates and
 * addresses. Nothing in this file computes any member; even HospitalName is an ordinary settable
 * property with no language logic.
 */
using System;

namespace LORVORIX.MobileCustomer.Models
{
    public class AllProvinceHospital
    {
        public int no { get; set; }
        public string hospitalTH { get; set; }
        public string hospitalENG { get; set; }
        public string phoneNo { get; set; }
        public string forAutomaticCall { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
        public DateTime createdDate { get; set; }
        public object modifiedDate { get; set; }
        public int version { get; set; }
        public string id { get; set; }
        public string addressTH { get; set; }
        public string addressEN { get; set; }
        public string HospitalName { get; set; }
    }
}
