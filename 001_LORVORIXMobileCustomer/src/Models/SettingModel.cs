using System.Collections.Generic;

namespace LORVORIX.MobileCustomer.Models
{
    //Model get, set Setting status of customer
    public class SettingModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        /// <summary>
        /// A list is returned, although the customer settings are held in a single record.
        /// </summary>
        public List<Setting> content { get; set; }
    }
    public class Setting
    {
        //Notification setting
        public bool noti { get; set; }

        //Showing icon information OR Hide
        public bool showInformation { get; set; }

        public bool activeFlag { get; set; }

        public int version { get; set; }

        //Created Date
        public object createdDate { get; set; }

        //Modified Date
        public object modifiedDate { get; set; }

        public string id { get; set; }
    }
}
