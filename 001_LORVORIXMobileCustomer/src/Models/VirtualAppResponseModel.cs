/*
 * Response shape for a sectioned app directory. VirtualAppReponse wraps a list of
 * VirtualSectionList. Each section holds Thai and English names and messages, a picture, a count
 * and its own list of VirtualAppList entries. Both sections and apps expose a display name chosen
 * on each read: the Thai name when Settings.GeneralSelectedLanguage equals "Thai", and the English
 * name for any other value.
 */
using LORVORIX.MobileCustomer.Helpers;
using System;
using System.Collections.Generic;

namespace LORVORIX.MobileCustomer.Models
{
    public class VirtualAppList
    {
        public Guid id { get; set; }
        public DateTime createdDate { get; set; }
        /// <summary>
        /// This modifiedDate is not nullable, unlike VirtualSectionList.modifiedDate, so an app
        /// always carries some date here.
        /// </summary>
        public DateTime modifiedDate { get; set; }
        public int version { get; set; }
        public int orderNumber { get; set; }
        public string nameInThai { get; set; }
        public string nameInEnglish { get; set; }
        public string appNameShow
        {
            get
            {
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    return nameInThai;
                }
                else
                {
                    return nameInEnglish;
                }
            }

        }
        public string link { get; set; }
        public string picture { get; set; }
        /// <summary>
        /// appPicture has no setter and returns picture as it is, so it always follows the current
        /// picture value.
        /// </summary>
        public string appPicture
        {
            get
            {
                return picture;
            }

        }
        public string namePicture { get; set; }
        public Guid sectionID { get; set; }
        public bool activeFlag { get; set; }

    }

    public class VirtualSectionList
    {
        public Guid id { get; set; }
        public DateTime createdDate { get; set; }
        public DateTime? modifiedDate { get; set; }
        public int version { get; set; }
        public int orderNumber { get; set; }
        public string nameInThai { get; set; }
        public string nameInEnglish { get; set; }
        public string nameShow
        {
            get
            {
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    return nameInThai;
                }
                else
                {
                    return nameInEnglish;
                }
            }
        }
        public string infoMessageTH { get; set; }
        public string remarkMessageTH { get; set; }
        public string infoMessageEN { get; set; }
        public string remarkMessageEN { get; set; }
        public string picture { get; set; }
        public string namePicture { get; set; }
        public bool activeFlag { get; set; }
        /// <summary>
        /// refAppCount is stored separately from appList; nothing checks it against the list's
        /// Count.
        /// </summary>
        public int refAppCount { get; set; }
        public List<VirtualAppList> appList { get; set; }
    }
    public class VirtualAppReponse
    {
        /// <summary>
        /// version and reasonPhrase are untyped object values, and content holds the sections in
        /// the order received.
        /// </summary>
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public List<VirtualSectionList> content { get; set; }
    }
}
