/*
 * Response shapes for a promotion. GetPromotionModel wraps one Promotions record with a status
 * code and message. Each record holds a view count, Thai and English topic and description, and a
 * list of images. PromotionImage holds image data as base64 text next to a Xamarin.Forms
 * ImageSource. These are separate properties, so setting one does not fill the other.
 */
using System;
using System.Collections.Generic;

namespace LORVORIX.MobileCustomer.Models
{
    public class GetPromotionModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public Promotions content { get; set; }
    }

    public class Promotions
    {
        public int views { get; set; }
        public List<PromotionImage> images { get; set; }
        public DateTime createdDate { get; set; }
        public object modifiedDate { get; set; }
        public int version { get; set; }
        public string id { get; set; }
        public string topicTH { get; set; }
        public string topicEN { get; set; }
        public string descriptionTH { get; set; }
        public string descriptionEN { get; set; }
    }

    public class PromotionImage
    {
        public string base64 { get; set; }
        public object name { get; set; }
        public object createdDate { get; set; }
        public object modifiedDate { get; set; }
        public int version { get; set; }
        public string id { get; set; }

        public Xamarin.Forms.ImageSource promotionImage { get; set; }
    }
}
