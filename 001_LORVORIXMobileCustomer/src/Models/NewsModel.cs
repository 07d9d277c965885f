/*
 * Holds news data in two forms. One is a simple list item whose image, text and view count are all
 * strings. The other is a popup announcement with Thai and English titles, a link, an ordering
 * value and a collection of attachments. The popup's dates and type codes are nullable, so an
 * absent value stays null, while Version and Order read 0 when absent.
 */
using System;
namespace LORVORIX.MobileCustomer.Models
{
    public class NewsModel
    {
        public string Id { get; set; }
        public string NewsImg { get; set; }
        public string NewsText { get; set; }
        public string NewsView { get; set; }
    }

    public class NewsPopupModel
    {
        public string Id { get; set; }
        public Nullable<DateTime> CreatedDate { get; set; }
        public Nullable<DateTime> ModifiedDate { get; set; }
        public Int64 Version { get; set; }
        public string Url { get; set; }
        public Nullable<Int64> UrlType { get; set; }
        public Int64 Order { get; set; }
        public string TitleTH { get; set; }
        public string TitleEN { get; set; }
        public Boolean Status { get; set; }
        public string Remark { get; set; }
        /// <summary>
        /// ObservableCollection raises change notifications, so a bound view updates when
        /// attachments are added or removed.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<NewsPopupAttachmentsModel> Attachments { get; set; }
    }

    public class NewsPopupAttachmentsModel
    {
        public string Id { get; set; }
        public Nullable<DateTime> CreatedDate { get; set; }
        public Nullable<DateTime> ModifiedDate { get; set; }
        public Int64 Version { get; set; }
        public string Url { get; set; }
        public Nullable<Int64> Type { get; set; }
        public string FileName { get; set; }
        public string Remark { get; set; }
    }

}
