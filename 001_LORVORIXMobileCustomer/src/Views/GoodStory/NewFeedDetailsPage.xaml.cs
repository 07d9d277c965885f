/*
 * Shows one feed item, either an article or a video or podcast, as a single HTML page in the
 * htmlSource web view. Each constructor picks Thai or English fields from the language setting. It
 * cleans the item's HTML through GetNewImageSize, and for media also the embed code through
 * GetNewYoutubeSize, then joins it with htmlHead and htmlFoot. Finally it tells the view model to
 * count one view of that item. The scroll handler shows the fixed subject bar once the scroll
 * offset reaches articleImgHeight, but only while loaded is true.
 */
using LORVORIX.MobileCustomer.CustomControl;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using System.Linq;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Helpers;
using DLToolkit.Forms.Controls;
using LORVORIX.MobileCustomer.Interfaces;
using Acr.UserDialogs;
using System;
using System.Net.Http;

namespace LORVORIX.MobileCustomer.Views.GoodStory
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewFeedDetailsPage : ContentPage
    {
        /// <summary>
        /// Only one of AData and MData is set: the article constructor fills AData and the media
        /// constructor fills MData.
        /// </summary>
        ArticleContent AData;
        MediaContent MData;
        protected GoodStoryPageVM _GoodStoryPageVM;
        /// <summary>
        /// Together with articleImgHeight this gates ScrollView_Scrolled; while loaded is false the
        /// fixed subject bar stays hidden at any offset.
        /// </summary>
        bool loaded = false;
        private double scrollYTemp = 0;
        private double articleImgHeight = 0;
        /// <summary>
        /// Holds "Article" for articles, otherwise the content string passed to the media
        /// constructor.
        /// </summary>
        string contentType = "";

        // FONT
        private string fontLang = (Helpers.Settings.GeneralSelectedLanguage == "Thai") ? "CordiaNew.ttf" : "Lato-Regular.ttf";

        /// <summary>
        /// Appended only to article pages; returns the height of the element with id myImg, which
        /// the article constructor gives to the cover image.
        /// </summary>
        string jsScript = "<script> function getImgHeight() { return document.getElementById(\"myImg\").height; } </script>";

        /// <summary>
        /// The 56.25% bottom padding makes .container 9/16 as tall as it is wide, and .video fills
        /// that box absolutely, so wrapped embeds keep a 16:9 frame at any screen width.
        /// </summary>
        string htmlHead = "<html><head><meta name='viewport' content='width=device-width, initial-scale=1.0, maximum-scale=1.0, minimum-scale=1.0, user-scalable=no'><style type=\"text/css\"> @font-face {font-family: MyFont;src: url('DBHelvethaicaXMedv3.2.ttf')} p { font-family: MyFont;} .container { position: relative; width: 100%; height: 0; padding-bottom: 56.25%;} .video { position: absolute; top: 0; left: 0; width: 100%; height: 100%;}.responsive {width: 100%; height: auto;}</style></head><body style=\"margin:0\">";
        string htmlFoot = "</body></html>";

        public NewFeedDetailsPage(ArticleContent feed)
        {
            // Must run before htmlHead is used below; only this constructor makes the swap, so
            // media pages keep the font file named in the field.
            htmlHead = htmlHead.Replace("DBHelvethaicaXMedv3.2.ttf", fontLang);
            contentType = "Article";
            InitializeComponent();
            On<iOS>().SetUseSafeArea(true);

            _GoodStoryPageVM = new GoodStoryPageVM(Navigation);
            BindingContext = _GoodStoryPageVM;

            AData = feed;
            lblHeader.Text = Helpers.Settings.GeneralSelectedLanguage == "Thai" ? "ไลฟ์สไตล์" : "Lifestyle";
            subjectFixedLabel.Text = Helpers.Settings.GeneralSelectedLanguage == "Thai" ? AData.nameTh : AData.nameEn;
            // GetNewImageSize returns an empty string when the content has no style="width:
            // attribute, which is why the raw content is used as the fallback.
            var html = Helpers.Settings.GeneralSelectedLanguage == "Thai" ? GetNewImageSize(AData.contentTh) : GetNewImageSize(AData.contentEn);
            if (html == "" || html == null)
                html = Helpers.Settings.GeneralSelectedLanguage == "Thai" ? AData.contentTh : AData.contentEn;

            var imgView = "https://mobileapp.example/images/vieweye.png";
            var view = Helpers.Settings.GeneralSelectedLanguage == "Thai" ? " จำนวนผู้เข้าชม : " + AData.views.ToString() + " ครั้ง" : " Number of visitors : " + AData.views.ToString() + " times";
            var viewImgTag = "<img style=\"align:center;height: 10px;\" src=\"" + imgView + "\" >";
            var img = "<img id=\"myImg\" src=\"" + AData.coverToShow + "\" class=\"responsive\">";
            // The negative top margin pulls the orange title band up over the bottom edge of the
            // cover image.
            var tag = "<div style=\"margin-top:-25px;width: 100%;height: auto;line-height: 35px;text-align:start;background-color: #FF6600;overflow-wrap: anywhere;\"><center><p style=\"color: #150F96;font-size: 24px;text-align:start;margin-left:20px;margin-right:20px;\">" + AData.nameToShow + "</tr><p style=\"color: #150F96;font-size: 18px;text-align:start;line-height: 20px;margin-left:20px;margin-top:-20px;\">" + viewImgTag + view + "</p></p></center></div>";
            
            // Collapses <p><br><br> to <p>, deletes every font-family: token, and prefixes each
            // style=" attribute with font-family: MyFont; so inline styles use the page font, e.g.
            // style="color:red" becomes style="font-family: MyFont;color:red".
            var combineHtml = htmlHead + img + tag + "<div style=\"margin:15\">" + html.Replace("<p><br><br>", "<p>").Replace("font-family:", "").Replace("style=\"", "style=\"font-family: MyFont;") + "</div>" + jsScript + htmlFoot;
            htmlSource.Html = combineHtml;

            // Counting happens at construction, so each new page instance records one view.
            _GoodStoryPageVM.AddArticleView(AData.id);
        }
        public NewFeedDetailsPage(MediaContent feed, string content)
        {
            contentType = content;
            InitializeComponent();
            On<iOS>().SetUseSafeArea(true);

            _GoodStoryPageVM = new GoodStoryPageVM(Navigation);
            BindingContext = _GoodStoryPageVM;

            MData = feed;
            // Any content value other than Video is labelled as a podcast.
            lblHeader.Text = Helpers.Settings.GeneralSelectedLanguage == "Thai" ? content == "Video" ? "คลิปวิดีโอ" : "พอดแคสต์" : content == "Video" ? "Video" : "Podcast";
            subjectFixedLabel.Text = Helpers.Settings.GeneralSelectedLanguage == "Thai" ? MData.nameTh : MData.nameEn;
            var html = Helpers.Settings.GeneralSelectedLanguage == "Thai" ? GetNewImageSize(MData.contentTh) : GetNewImageSize(MData.contentEn);
            if (html == "" || html == null)
                html = Helpers.Settings.GeneralSelectedLanguage == "Thai" ? MData.contentTh : MData.contentEn;

            HtmlWebViewSource web = new HtmlWebViewSource();
            web.Html = htmlHead + html + htmlFoot;
            web.BaseUrl = DependencyService.Get<IBaseUrl>().Get();

            var img = "<img src=\"" + MData.coverToShow + "\" class=\"responsive\">";
            var video = Helpers.Settings.GeneralSelectedLanguage == "Thai" ? MData.embedCodeTh : MData.embedCodeEn;
            var youtubeFormat = GetNewYoutubeSize(video);
            var tag = "<div style=\"margin-top:-30px;width: 100%;height: auto;line-height: 50px;text-align:center;background-color: #00bd55;overflow-wrap: anywhere;\"><center><p style=\"color: White;font-size: 30px;\">" + MData.nameToShow + "</p></center></div>";

            // For podcasts the embed's query flags are flipped to show_teaser=false and
            // hide_related=true; videos keep the embed as GetNewYoutubeSize returned it. Unlike
            // articles, the body here is not rewritten to MyFont.
            htmlSource.Html = htmlHead + "<center>" + (content == "Video" ? youtubeFormat : youtubeFormat.Replace("show_teaser=true", "show_teaser=false").Replace("hide_related=false", "hide_related=true")) + "</center>" + tag + "<div style=\"margin:15\">" + html.Replace("<p><br><br>", "<p>") + "</div>" + htmlFoot;
            if (content == "Video")
            {
                _GoodStoryPageVM.AddVideoView(MData.id);
            }
            else
            {
                _GoodStoryPageVM.AddPodcastView(MData.id);
            }
        }

        /// <summary>
        /// Visibility is recomputed on every scroll event, so scrolling back above articleImgHeight
        /// hides the bar again.
        /// </summary>
        private async void ScrollView_Scrolled(object sender, ScrolledEventArgs e)
        {
            scrollYTemp = e.ScrollY;
            if (scrollYTemp >= articleImgHeight && loaded)
            {
                subjectFixedBar.IsVisible = true;
            }
            else
            {
                subjectFixedBar.IsVisible = false;
            }
        }

        /// <summary>
        /// Removes each style="width:..." attribute by splitting on that marker and, in every piece
        /// after the first, deleting the text up to and including its first quote (every copy of
        /// that text in the piece). For example &lt;p style="width:50%"&gt;Hi&lt;/p&gt; splits into
        /// "&lt;p " and "50%"&gt;Hi&lt;/p&gt;", giving &lt;p &gt;Hi&lt;/p&gt;. The last step forces
        /// width:100% only on tags written exactly as &lt;img src="; an img whose style was just
        /// removed reads &lt;img  src=" with two spaces and is not matched. With no marker the
        /// result is empty.
        /// </summary>
        private string GetNewImageSize(string factMessage)
        {
            var rr = "";
            var b = factMessage;
            var a = "style=\"width:";

            var results = b.Split(new[] { a }, StringSplitOptions.None);

            if (results.Count() > 1)
            {
                for (var i = 0; i < results.Count(); i++)
                {
                    if (i > 0)
                    {
                        var p = results[i].IndexOf("\"");
                        var preString = results[i].Substring(0, p + 1);
                        rr += results[i].Replace(preString, "");
                    }
                    else
                    {
                        rr += results[i];
                    }
                }
            }
            return rr.Replace("<img src=\"", "<img style=\"width:100% !important\" src=\"");
        }

        /// <summary>
        /// Strips width="..." and then height="..." attributes the same way as GetNewImageSize, but
        /// keeps the text unchanged when a marker is absent. It then adds class="video" before each
        /// &lt;/iframe&gt; close and wraps the result in a container div so the htmlHead CSS sizes
        /// the frame. Example: &lt;iframe width="560" height="315" src="x"&gt;&lt;/iframe&gt;
        /// becomes &lt;div class="container"&gt;&lt;iframe   src="x"
        /// class="video"&gt;&lt;/iframe&gt;&lt;/div&gt;.
        /// </summary>
        private string GetNewYoutubeSize(string factMessage)
        {
            var rr = "";
            var xx = "";
            var b = factMessage;
            var a = "width=\"";

            var results = b.Split(new[] { a }, StringSplitOptions.None);

            if (results.Count() > 1)
            {
                for (var i = 0; i < results.Count(); i++)
                {
                    if (i > 0)
                    {
                        var p = results[i].IndexOf("\"");
                        var preString = results[i].Substring(0, p + 1);
                        rr += results[i].Replace(preString, "");
                    }
                    else
                    {
                        rr += results[i];
                    }
                }
            }
            else
            {
                rr = b;
            }

            // The second pass works on the width-stripped text rr, not on the original input.
            var c = "height=\"";
            var result = rr.Split(new[] { c }, StringSplitOptions.None);

            if (result.Count() > 1)
            {
                for (var i = 0; i < result.Count(); i++)
                {
                    if (i > 0)
                    {
                        var p = result[i].IndexOf("\"");
                        var preString = result[i].Substring(0, p + 1);
                        xx += result[i].Replace(preString, "");
                    }
                    else
                    {
                        xx += result[i];
                    }
                }
            }
            else
            {
                xx = rr;
            }

            var youtube = xx.Replace("></iframe>", " class=\"video\"></iframe>");
            return "<div class=\"container\">" + youtube + "</div>";
        }

        /// <summary>
        /// Adds nothing beyond the base page behaviour.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
