/*
 * Models a hospital-network response: an envelope with a nullable flaxNetworkid flag and a list of
 * AllHospital rows. Unlike AllProvinceHospital, the coordinates here are nullable. lat and lng
 * turn a missing coordinate into 0.0. address and HospitalName choose the Thai field when
 * Settings.GeneralSelectedLanguage is exactly "Thai" and the English field otherwise, checked on
 * each read.
 */
using System;
using System.Collections.Generic;

namespace LORVORIX.MobileCustomer.Models
{
    public class GetOrganizationModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        /// <summary>
        /// Nullable, so it is null when the response omits it.
        /// </summary>
        public bool? flaxNetworkid { get; set; }
        public List<AllHospital> content { get; set; }
    }
    public class AllHospital
    {
        public int no { get; set; }
        public string hospitalTH { get; set; }
        public string hospitalENG { get; set; }
        public string phoneNo { get; set; }
        public string forAutomaticCall { get; set; }
        public double? latitude { get; set; }
        public double? longitude { get; set; }
        public DateTime createdDate { get; set; }
        public object modifiedDate { get; set; }
        public int version { get; set; }
        public string id { get; set; }
        public string addressTH { get; set; }
        public string addressEN { get; set; }
        /// <summary>
        /// Whether the hospital also takes car insurance.
        /// </summary>
        public bool car { get; set; }

        /// <summary>
        /// The map pin's place: the coordinates (list rows without them are dropped before the
        /// map is drawn) and the address in the app's language.
        /// </summary>
        public double lat => latitude.GetValueOrDefault();
        /// <summary>
        /// Like lat, it gives 0.0 when the source value is null.
        /// </summary>
        public double lng => longitude.GetValueOrDefault();
        public string address => Helpers.Settings.GeneralSelectedLanguage == "Thai" ? addressTH : addressEN;

        /// <summary>
        /// Reads the language setting every time, the same way address does.
        /// </summary>
        public string HospitalName {
            get
            {
                var str = "";
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    str = hospitalTH;
                }
                else
                {
                    str = hospitalENG;
                }
                return str;
            }
        }
    }
}
