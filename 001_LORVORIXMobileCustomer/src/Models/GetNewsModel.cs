/*
 * Shapes a news response: an envelope whose content is a list of AllNews items. Each item has Thai
 * and English topics and descriptions, a view count and a list of NewsImage entries. NewsImages
 * turns only the first image's Base64 into an ImageSource through Utility.GetImageFromBase64.
 * ImageWidth sizes images from the current main page's width.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;



namespace LORVORIX.MobileCustomer.Models
{
    public class GetNewsModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public List<AllNews> content { get; set; }
    }
    public class AllNews
    {
        public int views { get; set; }
        public List<NewsImage> images { get; set; }
        public DateTime createdDate { get; set; }
        public object modifiedDate { get; set; }
        public int version { get; set; }
        public string id { get; set; }
        public string topicTH { get; set; }
        public string topicEN { get; set; }
        public string descriptionTH { get; set; }
        public string descriptionEN { get; set; }

        public string TopicInEngANdThai { get; set; }
        public string DescriptionInEngANdThai { get; set; }

        /// <summary>
        /// Uses only images[0]. If there are no images, or the first one has no Base64, it returns
        /// the ImageSource made by converting an empty string.
        /// </summary>
        public ImageSource NewsImages
        {
            get
            {


                // This cast uses the ImageSource conversion from string to produce a default
                // value.
                ImageSource imageSource = (ImageSource)string.Empty;
                if (images != null && images.Count > 0 && !string.IsNullOrEmpty(images[0].base64))
                {
                    imageSource = Utility.Utility.GetImageFromBase64(images[0].base64);
                }
                return imageSource;
            }
        }

        /// <summary>
        /// Requires Application.Current.MainPage to exist. It subtracts 40 from the page width,
        /// then Convert.ToInt32 rounds to nearest. For example, a width of 375.6 gives 335.6, which
        /// becomes 336.
        /// </summary>
        public int ImageWidth {
            get
            {
                double imgWidth = Convert.ToInt32(Xamarin.Forms.Application.Current.MainPage.Width-40);

                return Convert.ToInt32(imgWidth);
            }
        }



    }
    /// <summary>
    /// Besides the fields in the response, it carries display fields: newsImage, Topic, Description
    /// and totalViews.
    /// </summary>
    public class NewsImage
    {
        public string refID { get; set; }
        public object type { get; set; }
        public string base64 { get; set; }
        public object name { get; set; }
        public object createdDate { get; set; }
        public object modifiedDate { get; set; }
        public int version { get; set; }
        public string id { get; set; }
        public ImageSource newsImage { get; set; }
        public string Topic { get; set; } 
        public string Description { get; set; } 
        public int totalViews { get; set; } 

    }
}
