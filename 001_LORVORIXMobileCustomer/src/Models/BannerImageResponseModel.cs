/*
 * Response for banner listings: a status envelope wraps a list of BannerImage entries. Each entry
 * has Thai and English topics and descriptions and a list of Image items. Image turns its base64
 * text into a Xamarin.Forms ImageSource when it is read.
 */
using System;
using System.Collections.Generic;
using LORVORIX.MobileCustomer.Utility;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Models
{
    public class BannerImageResponseModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public List<BannerImage> content { get; set; }
    }

    public class BannerImage
    {
        public List<Image> images { get; set; }
        public DateTime createdDate { get; set; }
        public object modifiedDate { get; set; }
        public int version { get; set; }
        public string id { get; set; }
        public string topicTH { get; set; }
        public string topicEN { get; set; }
        public string descriptionTH { get; set; }
        public string descriptionEN { get; set; }
    }
    public class Image
    {
        public string base64 { get; set; }
        public object name { get; set; }
        public object createdDate { get; set; }
        public object modifiedDate { get; set; }
        public int version { get; set; }
        public string id { get; set; }
        /// <summary>
        /// Built anew on each read through Utility.Utility.GetImageFromBase64. When base64 is null,
        /// it returns an ImageSource made from an empty string by the implicit string conversion,
        /// not null.
        /// </summary>
        public ImageSource bannerImage
        {
            get
            {
                ImageSource tmpImage = string.Empty;

                if (base64 != null)
                {
                    tmpImage = Utility.Utility.GetImageFromBase64(base64);
                }

                return tmpImage;
            }
        }
    }
}
