/*
 * Shows a news item as a popup whose view model, bound to the page, holds the item and the URL of
 * its first attachment as the image. On Android tablets, both constructors enlarge the frame
 * margin, close button, check images and label. The Check and Uncheck images act as a toggle.
 * Closing stores the item's Id in Settings when Check is shown, then pops every popup. Tapping the
 * popup sends a tracking event with the item's id and titles, and opens its Url when it is not
 * blank.
 */
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsPopupPage : PopupPage
    {
        protected NewsPopupPageVM newsPopupPageVM;

        /// <summary>
        /// Unlike the other constructor, this one sets no NewsPopupData, while both tap handlers
        /// read its fields.
        /// </summary>
        public NewsPopupPage()
        {
            InitializeComponent();
            newsPopupPageVM = new NewsPopupPageVM(this.Navigation);
            this.BindingContext = newsPopupPageVM;

            if (Device.RuntimePlatform == Device.Android && Device.Idiom == TargetIdiom.Tablet)
            {
                FramePopup.Margin = new Thickness(120, 60, 120, 80);
                ClosePopup.WidthRequest = 45;
                ClosePopup.HeightRequest = 45;
                Uncheck.WidthRequest = 35;
                Uncheck.HeightRequest = 35;
                Uncheck.Margin = new Thickness(10, 0, 0, 5);
                Check.WidthRequest = 35;
                Check.HeightRequest = 35;
                Check.Margin = new Thickness(10, 0, 0, 5);
                LabelNews.FontSize = 30;
                LabelNews.Margin = new Thickness(-10, 0, 0, 0);
            }
        }

        public NewsPopupPage(NewsPopupModel _popup)
        {
            InitializeComponent();
            newsPopupPageVM = new NewsPopupPageVM(this.Navigation);
            this.BindingContext = newsPopupPageVM;
            newsPopupPageVM.NewsPopupData = _popup;
            // The two null-conditionals give a null PopupImage when Attachments is null or empty,
            // instead of throwing; _popup itself is not checked.
            newsPopupPageVM.PopupImage = _popup.Attachments?.FirstOrDefault()?.Url;

            if (Device.RuntimePlatform == Device.Android && Device.Idiom == TargetIdiom.Tablet)
            {
                FramePopup.Margin = new Thickness(120, 60, 120, 80);
                ClosePopup.WidthRequest = 45;
                ClosePopup.HeightRequest = 45;
                Uncheck.WidthRequest = 35;
                Uncheck.HeightRequest = 35;
                Uncheck.Margin = new Thickness(10, 0, 0, 5);
                Check.WidthRequest = 35;
                Check.HeightRequest = 35;
                Check.Margin = new Thickness(10, 0, 0, 5);
                LabelNews.FontSize = 30;
                LabelNews.Margin = new Thickness(-10, 0, 0, 0);
            }
        }

        private async void ImgCross_Tapped(object sender, EventArgs e)
        {
            // Dont show again
            if (Check.IsVisible && !Uncheck.IsVisible)
            {
                Settings.GeneralCurrentNewsPopupId = newsPopupPageVM.NewsPopupData.Id;
            }

            // PopAllAsync clears the whole popup stack, not only this page.
            await PopupNavigation.Instance.PopAllAsync();
        }

        private async void AcceptTermsConditions_Tapped(object sender, EventArgs e)
        {
            // Whatever the two images showed before, exactly one of them is visible after this
            // runs.
            if (Uncheck.IsVisible)
            {
                Uncheck.IsVisible = false;
                Check.IsVisible = true;
            }
            else
            {
                Uncheck.IsVisible = true;
                Check.IsVisible = false;
            }
        }

        private async void PopupTap_Tapped(object sender, EventArgs e)
        {
            // app center
            Dictionary<string, string> option = new Dictionary<string, string>()
            {
                { "popup_id", newsPopupPageVM.NewsPopupData.Id },
                { "popup_name_th", newsPopupPageVM.NewsPopupData.TitleTH },
                { "popup_name_en", newsPopupPageVM.NewsPopupData.TitleEN },
            };
            // The event is sent before the Url check, so taps on items with no Url are still
            // tracked.
            newsPopupPageVM.eventTracker.SendEvent("popup", option);

            // go to website
            if (!string.IsNullOrWhiteSpace(newsPopupPageVM.NewsPopupData.Url))
            {
                // A null, empty or whitespace Url skips launching.
                await LauncherExtension.Launcher(newsPopupPageVM.NewsPopupData.Url);
            }
        }
    }
}
