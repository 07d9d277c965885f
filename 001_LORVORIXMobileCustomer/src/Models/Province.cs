/*
 * Response envelope with a status code, a message and a list of provinces, each holding
 * provinceEn, provinceTn and ProvinceName strings.
 */
using System.Collections.Generic;

namespace LORVORIX.MobileCustomer.Models
{
    public class GetProvinceModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public List<Province> content { get; set; }
    }

    public class Province
    {
        public string provinceEn { get; set; }
        public string provinceTn { get; set; }
        public string ProvinceName { get; set; }
    }
}
