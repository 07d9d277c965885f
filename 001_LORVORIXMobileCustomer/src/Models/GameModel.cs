/*
 * Game data from two sources. GameModel is a game with Thai and English titles and attachments,
 * and it exposes the title and image to show, falling back to newGameAppImage. GameAppDataModel
 * and GameAppsModel describe a list of game apps returned in a status envelope.
 * GameAppUserPrepareRequest sends steps and calories for a person and a game, and
 * GameAppUserPrepareResponse returns string content.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Models
{
    public class GameModel
    {
        public string Id { get; set; }

        public DateTime? CreatedDate { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public int Version { get; set; }

        public string Link { get; set; }

        public int Order { get; set; }

        public string TitleTH { get; set; }

        public string TitleEN { get; set; }

        public string Status { get; set; }

        public string Remark { get; set; }

        public ObservableCollection<GameAttachmentsModel> Attachments { get; set; }

        public string newGameAppID { get; set; }
        /// <summary>
        /// Used as the picture when the game has no attachments.
        /// </summary>
        public ImageSource newGameAppImage { get; set; }


        /// <summary>
        /// Returns TitleTH only when the setting is exactly "Thai", and TitleEN otherwise.
        /// </summary>
        public string TitleShow
        {
            get
            {
                string lc_title = "";
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                   lc_title = this.TitleTH;
                }
                else
                {
                    lc_title = this.TitleEN;

                }
                return lc_title;
            }
        }

        /// <summary>
        /// When Attachments is non-null and not empty, returns the first attachment's Url, turned
        /// into an ImageSource by the implicit string conversion. For a null or empty collection,
        /// it returns newGameAppImage. For example, with two attachments it uses the first one's
        /// Url and ignores the second.
        /// </summary>
        public ImageSource DefalutImage
        {
            get
            {
                if (this.Attachments != null)
                {
                    if (this.Attachments.Any())
                    {
                        // Any() was checked just above, so FirstOrDefault finds an item here.
                        return this.Attachments.FirstOrDefault().Url;
                    }
                    else
                    {
                        return this.newGameAppImage;
                    }
                }
                else
                {
                    return this.newGameAppImage;

                }



            }
        }
    }

    public class GameAttachmentsModel
    {
        public string Id { get; set; }

        public DateTime? CreatedDate { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public long Version { get; set; }

        public string Url { get; set; }

        public string Base64 { get; set; }

        public string FileName { get; set; }

        public string FileType { get; set; }

        public long? Type { get; set; }

        public string Remark { get; set; }
    }


    public class GameAppDataModel
    {
        public string id { get; set; }
        public string title { get; set; }
        public string titleEN { get; set; }
        public string gameLink { get; set; }
        public DateTime publishDate { get; set; }
        public object endDate { get; set; }
        public bool activeFlag { get; set; }
        public string picture { get; set; }
        public DateTime createdDate { get; set; }
        public DateTime modifiedDate { get; set; }
        public int version { get; set; }
        /// <summary>
        /// ShowImage and ShowTitle are plain settable properties, not derived from picture or title
        /// as GameModel's values are, so whoever fills the list sets them.
        /// </summary>
        public ImageSource ShowImage { get; set; }
        public string ShowTitle { get; set; }
        public string pictureEN { get; set; }
        public bool devToolAllowed { get; set; }

    }

    public class GameAppsModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public System.Collections.Generic.List<GameAppDataModel> content { get; set; }
    }


    public class GameAppUserPrepareRequest
    {
        public int steps { get; set; }

        public float calories { get; set; }

        /// <summary>
        /// Both Guid fields default to Guid.Empty when left unset.
        /// </summary>
        public Guid personalID { get; set; }

        public Guid gameID { get; set; }
    }

    public class GameAppUserPrepareResponse
    {
        public object version { get; set; }

        public int statusCode { get; set; }

        public string message { get; set; }

        public object reasonPhrase { get; set; }

        public string content { get; set; }
    }


}
