/*
 * Deserialization shapes for the content feed: articles, videos and podcasts, their categories,
 * and the response envelopes that wrap them. Each envelope carries version, statusCode, message
 * and reasonPhrase beside a content payload, which is a single item, a list of categories or the
 * combined feed. Items and categories hold parallel Thai and English text. Computed properties
 * pick one of them by reading Helpers.Settings.GeneralSelectedLanguage on every access, so a
 * language change shows on the next read instead of being stored.
 */
using System;
using System.Collections.Generic;

namespace LORVORIX.MobileCustomer.Models
{
    /// <summary>
    /// One article with Thai and English pairs for name, category name, cover image and content.
    /// modifiedDate is nullable while createdDate is not, so an instance built without createdDate
    /// holds default(DateTime).
    /// </summary>
    public class ArticleContent
    {
        public string id { get; set; }
        public DateTime createdDate { get; set; }
        public DateTime? modifiedDate { get; set; }
        public int version { get; set; }
        public int orderNumber { get; set; }
        public int views { get; set; }
        public string nameTh { get; set; }
        public string nameEn { get; set; }
        public string catNameTh { get; set; }
        public string catNameEn { get; set; }
        public string coverImageTh { get; set; }
        public string coverImageThName { get; set; }
        public string coverImageEn { get; set; }
        public string coverImageEnName { get; set; }
        public string contentTh { get; set; }
        public string contentEn { get; set; }
        public string categoryID { get; set; }
        public bool activeFlag { get; set; }
        /// <summary>
        /// Returns coverImageTh when the language is exactly "Thai", otherwise coverImageEn. There
        /// is no fallback, so a missing image in the chosen language yields null even if the other
        /// language has one.
        /// </summary>
        public string coverToShow
        {
            get
            {
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    return coverImageTh;
                }
                else
                {
                    return coverImageEn;
                }
            }
        }

        /// <summary>
        /// Applies the same selection as coverToShow to nameTh and nameEn, so it can also return
        /// null.
        /// </summary>
        public string nameToShow
        {
            get
            {
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    return nameTh;
                }
                else
                {
                    return nameEn;
                }
            }
        }

        /// <summary>
        /// Starts at 1 for every new instance; nothing in this class changes it.
        /// </summary>
        public int ind { get; set; } = 1;
    }

    /// <summary>
    /// Video or podcast item. One shape serves both lists: it adds embedCodeTh, embedCodeEn and a
    /// loosely typed categoryName to the article fields.
    /// </summary>
    public class MediaContent
    {
        public string id { get; set; }
        public DateTime createdDate { get; set; }
        public DateTime? modifiedDate { get; set; }
        public int version { get; set; }
        public int orderNumber { get; set; }
        public int views { get; set; }
        public string nameTh { get; set; }
        public string nameEn { get; set; }
        public string catNameTh { get; set; }
        public string catNameEn { get; set; }
        public string coverImageTh { get; set; }
        public string coverImageThName { get; set; }
        public string coverImageEn { get; set; }
        public string coverImageEnName { get; set; }
        public string contentTh { get; set; }
        public string contentEn { get; set; }
        public string embedCodeTh { get; set; }
        public string embedCodeEn { get; set; }
        public string categoryID { get; set; }
        public bool activeFlag { get; set; }
        public object categoryName { get; set; }
        /// <summary>
        /// Picks the language the same way as ArticleContent.coverToShow, again without falling
        /// back to the other language.
        /// </summary>
        public string coverToShow
        {
            get
            {
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    return coverImageTh;
                }
                else
                {
                    return coverImageEn;
                }
            }
        }

        /// <summary>
        /// Returns nameTh only for "Thai", otherwise nameEn, which may be null.
        /// </summary>
        public string nameToShow
        {
            get
            {
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    return nameTh;
                }
                else
                {
                    return nameEn;
                }
            }
        }

        /// <summary>
        /// Defaults to 1, like ArticleContent.ind.
        /// </summary>
        public int ind { get; set; } = 1;
    }

    /// <summary>
    /// Combined feed payload. Videos and podcasts both use MediaContent, so only the list they
    /// arrive in tells them apart.
    /// </summary>
    public class NewFeedContent
    {
        public List<ArticleContent> articleList { get; set; }
        public List<MediaContent> videoList { get; set; }
        public List<MediaContent> podcastList { get; set; }
    }
    /// <summary>
    /// Envelope for the combined feed. version and reasonPhrase are typed object, so any JSON value
    /// type can land there.
    /// </summary>
    public class NewFeedModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public NewFeedContent content { get; set; }
    }
    /// <summary>
    /// Article category together with its articles. HeaderBGColors holds a Xamarin.Forms.Color
    /// alongside the data fields.
    /// </summary>
    public class ArticleCategories
    {
        public string id { get; set; }
        public Xamarin.Forms.Color HeaderBGColors { get; set; }
        public DateTime createdDate { get; set; }
        public DateTime? modifiedDate { get; set; }
        public int version { get; set; }
        public int orderNumber { get; set; }
        public string nameTh { get; set; }
        public string nameEn { get; set; }
        public bool activeFlag { get; set; }
        public object refAppCount { get; set; }
        public List<ArticleContent> articleList { get; set; }

        /// <summary>
        /// Category name in the selected language: nameTh only for the exact value "Thai",
        /// otherwise nameEn.
        /// </summary>
        public string catName
        {
            get
            {
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    return nameTh;
                }
                else
                {
                    return nameEn;
                }
            }
        }
    }
    /// <summary>
    /// Envelope whose content is the list of article categories.
    /// </summary>
    public class ArticlesResponse
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public List<ArticleCategories> content { get; set; }
    }
    /// <summary>
    /// Envelope for a single article.
    /// </summary>
    public class AnArticleResponse
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public ArticleContent content { get; set; }
    }
    /// <summary>
    /// Video category with the same layout as ArticleCategories, holding a MediaContent list named
    /// videoList.
    /// </summary>
    public class VideoCategories
    {
        public string id { get; set; }
        public Xamarin.Forms.Color HeaderBGColors { get; set; }
        public DateTime createdDate { get; set; }
        public DateTime? modifiedDate { get; set; }
        public int version { get; set; }
        public int orderNumber { get; set; }
        public string nameTh { get; set; }
        public string nameEn { get; set; }
        public bool activeFlag { get; set; }
        public object refAppCount { get; set; }
        public List<MediaContent> videoList { get; set; }

        /// <summary>
        /// Follows the same language rule as ArticleCategories.catName.
        /// </summary>
        public string catName
        {
            get
            {
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    return nameTh;
                }
                else
                {
                    return nameEn;
                }
            }
        }
    }
    /// <summary>
    /// Envelope holding the list of video categories.
    /// </summary>
    public class VideosResponse
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public List<VideoCategories> content { get; set; }
    }
    /// <summary>
    /// Podcast category that mirrors VideoCategories but holds podcastList.
    /// </summary>
    public class PodcastCategories
    {
        public string id { get; set; }
        public Xamarin.Forms.Color HeaderBGColors { get; set; }
        public DateTime createdDate { get; set; }
        public DateTime? modifiedDate { get; set; }
        public int version { get; set; }
        public int orderNumber { get; set; }
        public string nameTh { get; set; }
        public string nameEn { get; set; }
        public bool activeFlag { get; set; }
        public object refAppCount { get; set; }
        public List<MediaContent> podcastList { get; set; }

        public string catName
        {
            get
            {
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    return nameTh;
                }
                else
                {
                    return nameEn;
                }
            }
        }
    }
    /// <summary>
    /// Envelope holding the list of podcast categories.
    /// </summary>
    public class PodcastsResponse
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public List<PodcastCategories> content { get; set; }
    }
    /// <summary>
    /// Envelope for one video or podcast item.
    /// </summary>
    public class AMediaResponse
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public MediaContent content { get; set; }
    }
}
