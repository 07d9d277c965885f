/*
 * Models for in-app notifications: a lowercase-named shape with its envelope, the request and
 * response types for updating one, an unread counter, a device registration record, and a
 * PascalCase NotificationModel with its own update request. The display properties on
 * Notifications and NotificationModel compute colour, date text and language-specific text on
 * every read. On Notifications, the two visibility getters also write their button label as a side
 * effect. Those labels are therefore filled only after the matching getter has been read.
 */
using System;
using System.Collections.Generic;
namespace LORVORIX.MobileCustomer.Models
{
    public class NotificationResponseModel
    {
        public object version { get; set; }
        public int statusCode { get; set; }
        public string message { get; set; }
        public object reasonPhrase { get; set; }
        public List<Notifications> content { get; set; }

    }
    public class Notifications
    {
        public string typeName { get; set; }
        public string titleTH { get; set; }
        public string titleEN { get; set; }
        public string messagesTH { get; set; }
        public string messagesEN { get; set; }
        public object url { get; set; }
        public bool isRead { get; set; }
        public bool isDelete { get; set; }
        public DateTime createdDate { get; set; }
        public object modifiedDate { get; set; }
        public int version { get; set; }
        public string id { get; set; }
        public string TitleName { get; set; }
        public string GrayTik { get; set; }
        public string LblRenewPolicy { get; set; }
        public string LblLearnMore { get; set; }

        /// <summary>
        /// Formats createdDate as the day without a leading zero, the abbreviated month name and a
        /// four-digit year, then " at " and the 24-hour time with seconds. Month names follow the
        /// current culture, while the word "at" is fixed English.
        /// </summary>
        public string NotificationDate
        {
            get
            {
                var dateText = string.Empty;
                dateText = createdDate.ToString("d MMM yyyy");
                return dateText + " at " + createdDate.ToString("HH:mm:ss");
            }
        }
        /// <summary>
        /// True only when typeName is exactly "1"; reading it then sets LblRenewPolicy to "Renew
        /// Policy". It never clears the label, so a label set earlier stays after typeName changes.
        /// </summary>
        public bool RenewPolicyIsVisible
        {
            get
            {
                var isVisible = false;
                if (typeName == "1")
                {
                    isVisible = true;
                    LblRenewPolicy = "Renew Policy";
                }
                return isVisible;
            }
        }
        /// <summary>
        /// Same pattern for typeName "2" and LblLearnMore. typeName cannot equal both values, so at
        /// most one of the two getters returns true at a time.
        /// </summary>
        public bool LearnMoreIsVisible
        {
            get
            {
                var isVisible = false;
                if (typeName == "2")
                {
                    isVisible = true;
                    LblLearnMore = "Learn More";
                }
                return isVisible;
            }
        }

        public bool IsSelected { get; set; }

        /// <summary>
        /// Unread rows get the grey "#e7e7e7" and read rows get "Transparent". Both are plain
        /// strings that a view must convert.
        /// </summary>
        public string ReadColor
        {
            get
            {
                var color = "#e7e7e7";
                if (isRead)
                {
                    color = "Transparent";
                }
                return color;
            }
        }
        public string Message { get; set; }
    }

    public class NotificationImage
    {
        public string base64 { get; set; }
        public string name { get; set; }
        public DateTime createdDate { get; set; }
        public object modifiedDate { get; set; }
        public int version { get; set; }
        public string id { get; set; }
    }

    /// <summary>
    /// Full notification sent when updating one. Unlike Notifications, modifiedDate here is a
    /// non-nullable DateTime.
    /// </summary>
    public class PutNotificationRequestModel
    {
        public string typeName { get; set; }
        public string titleTH { get; set; }
        public string titleEN { get; set; }
        public string messagesTH { get; set; }
        public string messagesEN { get; set; }
        public object url { get; set; }
        public bool isRead { get; set; }
        public bool isDelete { get; set; }
        public DateTime createdDate { get; set; }
        public DateTime modifiedDate { get; set; }
        public int version { get; set; }
        public string id { get; set; }
    }

    /// <summary>
    /// Has no members and an empty constructor, so an instance carries no data.
    /// </summary>
    public class PutNotificationResponseModel
    {
        public PutNotificationResponseModel()
        {

        }
    }

    public class NotificationCountModel
    {
        public Int64 IsNotRead { get; set; }
    }

    /// <summary>
    /// Device record with push token, OS and model. Its value-type fields are all nullable, so
    /// unset fields stay null instead of taking defaults.
    /// </summary>
    public class RegisterDeviceModel
    {        
        public string Id { get; set; }        
        public Nullable<DateTime> CreatedDate { get; set; }        
        public Nullable<DateTime> ModifiedDate { get; set; }        
        public Nullable<Int64> Version { get; set; }        
        public string Serial { get; set; }        
        public string Name { get; set; }        
        public string Models { get; set; }        
        public string NotiToken { get; set; }        
        public string DeviceOS { get; set; }        
        public Nullable<Boolean> NotiTokenActive { get; set; }        
        public Nullable<Boolean> Active { get; set; }
    }

    /// <summary>
    /// PascalCase notification. Unlike in Notifications, RenewPolicyIsVisible and
    /// LearnMoreIsVisible here are plain settable properties with no side effects.
    /// </summary>
    public class NotificationModel
    {
        public string Id { get; set; }
        public Nullable<DateTime> CreatedDate { get; set; }
        public Nullable<DateTime> ModifiedDate { get; set; }
        public Nullable<Int64> Version { get; set; }
        public string TitleTh { get; set; }
        public string TitleEn { get; set; }
        public string MessagesTh { get; set; }
        public string MessagesEn { get; set; }
        public string Url { get; set; }
        public string TypeName { get; set; }
        public bool IsRead { get; set; }
        public bool IsDelete { get; set; }
        public string Ref1 { get; set; }
        public string Ref2 { get; set; }
        public bool isMobileModuleUrl { get; set; }
        public MobileAppMenuTypes MobileAppMenuType { get; set; }
        public string MobileAppMenu { get; set; }
        /// <summary>
        /// Returns TitleTh for the exact language value "Thai", otherwise TitleEn. It does not fall
        /// back to the other language when the chosen one is null.
        /// </summary>
        public string TitleShow
        {
            get
            {
                string titleShow = "";
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    titleShow = TitleTh;
                }
                else
                {
                    titleShow = TitleEn;
                }
                return titleShow;
            }
        }
        /// <summary>
        /// Same rule for MessagesTh and MessagesEn.
        /// </summary>
        public string MessageShow
        {
            get
            {
                string MessagesShow = "";
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    MessagesShow = MessagesTh;
                }
                else
                {
                    MessagesShow = MessagesEn;
                }
                return MessagesShow;
            }
        }

        /// <summary>
        /// Uses ModifiedDate when it has a value, otherwise CreatedDate, so an edited notification
        /// shows its edit time. The chosen value is passed to Helpers.Utils.GetDateTimeString, and
        /// it is null when both dates are unset.
        /// </summary>
        public string NotificationDate
        {
            get
            {
                var date = CreatedDate;
                if (ModifiedDate.HasValue) { date = ModifiedDate; }
                return Helpers.Utils.GetDateTimeString(date);
            }
        }

        public bool RenewPolicyIsVisible { get; set; }
        public bool LearnMoreIsVisible { get; set; }
        public bool IsSelected { get; set; }
        /// <summary>
        /// Same unread and read colours as Notifications.ReadColor, keyed on IsRead.
        /// </summary>
        public string ReadColor
        {
            get
            {
                var color = "#e7e7e7";
                if (IsRead)
                {
                    color = "Transparent";
                }
                return color;
            }
        }
        /// <summary>
        /// The string initializer relies on the Xamarin.Forms implicit conversion from string to
        /// ImageSource, which yields a file image source for greycircle.png.
        /// </summary>
        public Xamarin.Forms.ImageSource GrayTik { get; set; } = "greycircle.png";

    }

    /// <summary>
    /// Carries only the id, the version and the two flags used to mark one notification read or
    /// deleted.
    /// </summary>
    public class NotificationUpdateRequestModel
    {
        public string Id { get; set; }
        public Nullable<Int64> Version { get; set; }
        public bool IsRead { get; set; }
        public bool IsDelete { get; set; }
    }
}
