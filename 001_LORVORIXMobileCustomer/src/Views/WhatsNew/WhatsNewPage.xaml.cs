/*
 * Displays a what's-new page. The constructor binds a view model and turns on the iOS safe area,
 * and the first appearance loads the items through that view model. Three tap handlers then route
 * the user onward. Taps on the main item or a list item go to a detail page only when that item's
 * IsShowDetail is true, and send a "whatsnew_list" tracking event with its id and Thai and English
 * titles first. Link taps open a web view, a PDF view or an in-app menu by link type. Each tap
 * handler discards any exception, so a failed tap does nothing.
 */
using System;
using System.Collections.Generic;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interface;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using LORVORIX.MobileCustomer.Views.DownloadDocument;

namespace LORVORIX.MobileCustomer.Views.WhatsNew
{
    public partial class WhatsNewPage : ContentPage, INavigationActionBarConfig
    {
        protected WhatsNewPageVM whatsNewPageVM;
        public int AnimationStyle { get; set; }
        public WhatsNewPage()
        {
            InitializeComponent();
            AnimationStyle = 0;
            whatsNewPageVM = new WhatsNewPageVM(this.Navigation);
            BindingContext = whatsNewPageVM;
            this.On<iOS>().SetUseSafeArea(true);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Loading only while the collection is null stops a return from a pushed page from
            // calling the API again.
            if (whatsNewPageVM.WhatsNewCollection == null)
            {
                await whatsNewPageVM.GetWhatsNewApi();
            }

        }

        private async void WhatsNewHead_Tapped(object sender, EventArgs e)
        {
            try
            {
                // If the collection or Main is null, the exception raised here lands in the empty
                // catch and the tap is ignored.
                if (!whatsNewPageVM.WhatsNewCollection.Main.IsShowDetail)
                {
                    return;
                }
                Dictionary<string, string> whatnewClick = new Dictionary<string, string>
                {
                    { "whatsnew_id", whatsNewPageVM.WhatsNewCollection.Main.Id },
                    { "whatsnew_topic_th", whatsNewPageVM.WhatsNewCollection.Main.TitleTh },
                    { "whatsnew_topic_en", whatsNewPageVM.WhatsNewCollection.Main.TitleEn },
                };
                whatsNewPageVM.eventTracker.SendEvent("whatsnew_list", whatnewClick);

                await Navigation.PushAsync(new WhatsNewDetailPage(whatsNewPageVM.WhatsNewCollection.Main));
            }
            catch { }
        }
        private async void WhatsNew_Tapped(object sender, EventArgs e)
        {
            try
            {
                // The sender must be a Grid whose BindingContext is a WhatsNewModel; anything else
                // gives null, and the dereference below is swallowed by the catch.
                WhatsNewModel whatsNewModel = (sender as Grid).BindingContext as WhatsNewModel;
                if (!whatsNewModel.IsShowDetail)
                {
                    return;
                }
                Dictionary<string, string> whatnewClick = new Dictionary<string, string>
                {
                    { "whatsnew_id", whatsNewModel.Id },
                    { "whatsnew_topic_th", whatsNewModel.TitleTh },
                    { "whatsnew_topic_en", whatsNewModel.TitleEn },
                };
                whatsNewPageVM.eventTracker.SendEvent("whatsnew_list", whatnewClick);

                await Navigation.PushAsync(new WhatsNewDetailPage(whatsNewModel));
            }
            catch { }
        }
        private async void Link_Tapped(object sender, EventArgs e)
        {
            try
            {
                LinkModel linkModel = (sender as Label).BindingContext as LinkModel;
                // A type other than WebView, PDF or Menu reaches the default case and does
                // nothing.
                switch (linkModel.Type)
                {
                    case LinkTypes.WebView:
                        await Navigation.PushAsync(new WhatsNewWebviewPage(linkModel.LinkUrl,linkModel.LinkText));
                        break;
                    case LinkTypes.PDF:
                        await Navigation.PushAsync(new PdfWebViewPage(linkModel.LinkUrl, linkModel.LinkText));
                        break;
                    case LinkTypes.Menu:
                       // Menu links use MobileAppMenuType for in-app navigation, so LinkUrl is not
                       // used on this path.
                       await DeepLinks.DeelLinkInApp(linkModel.MobileAppMenuType);
                        break;
                    default:
                        break;
                }
            }
            catch { }
        }
    }
}
