/*
 * Shapes the response for one news item: an envelope whose content holds a view count, the feature
 * text in Thai and English, and a list of images. Each image carries its data as a base64 string.
 * It also has a newsImage slot of type Xamarin.Forms.ImageSource, which this class does not derive
 * from base64.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Models

{
    public class NewsDetailModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public NewsDetails content { get; set; }
    }

    public class NewsDetails
    {
        public int views { get; set; }
        public List<NewsDetailImage> images { get; set; }
        public Feature feature { get; set; }
        public string featureID { get; set; }
        public DateTime createdDate { get; set; }
        /// <summary>
        /// modifiedDate is typed object rather than DateTime?, so its runtime type depends on what
        /// the deserializer puts there.
        /// </summary>
        public object modifiedDate { get; set; }
        public int version { get; set; }
        public string id { get; set; }
    }

    public class Feature
    {
        public string topicTH { get; set; }
        public string topicEN { get; set; }
        public string descriptionTH { get; set; }
        public string descriptionEN { get; set; }
        public DateTime createdDate { get; set; }
        public object modifiedDate { get; set; }
        public int version { get; set; }
        public string id { get; set; }
    }

    public class NewsDetailImage
    {
        public string refID { get; set; }
        public string base64 { get; set; }
        public string name { get; set; }
        public DateTime createdDate { get; set; }
        public object modifiedDate { get; set; }
        public int version { get; set; }
        public string id { get; set; }

        public Xamarin.Forms.ImageSource newsImage { get; set; }
    }
}
