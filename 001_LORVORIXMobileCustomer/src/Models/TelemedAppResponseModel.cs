/*
 * Shapes for listing apps. TelemedApp holds one entry as received, plus three display members for
 * binding: text, a list of FFImageLoading transformations and a Xamarin.Forms ImageSource.
 * TelemedAppsResponse wraps a list of these entries. TelemedAppsCheckAnyResponse carries a single
 * integer in content instead of a list.
 */
using System;
using System.Collections.Generic;

namespace LORVORIX.MobileCustomer.Models
{
    public class TelemedApp
    {
        public int orderNumber { get; set; }
        public string nameInThai { get; set; }
        public string nameInEnglish { get; set; }
        public string link { get; set; }
        public string picture { get; set; }

        /// <summary>
        /// Nothing in this class fills these three members from link, picture or the names, so they
        /// stay null until something outside the class assigns them.
        /// </summary>
        public string textForShow { get; set; }        
        public List<FFImageLoading.Work.ITransformation> transformation { get; set; }
        public Xamarin.Forms.ImageSource pictureForShow { get; set; }

        public int type { get; set; }
        public bool activeFlag { get; set; }
        public DateTime createdDate { get; set; }
        public DateTime? modifiedDate { get; set; }
        public int version { get; set; }
        public string id { get; set; }
    }
    public class TelemedAppsResponse
    {
        public int statusCode { get; set; }
        public string message { get; set; }
        public List<TelemedApp> content { get; set; }
    }

    //**********Check Any TelemedApp
    public class TelemedAppsCheckAnyResponse
    {
        public int statusCode { get; set; }
        public string message { get; set; }
        public int content { get; set; }
    }
}
