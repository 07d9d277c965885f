/*
 * Shows a chat web view page. The constructor creates the view model with this page's navigation,
 * keeps iOS content in the safe area, makes Android resize for the keyboard and binds the page.
 * Each time the page appears, the view model loads the web source while its loading flag is set.
 */
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.CustomControl;
using Plugin.Multilingual;
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatPage : ContentPage
    {
        protected ChatPageVM chatPageVM;

        public ChatPage()
        {
            InitializeComponent();

            chatPageVM = new ChatPageVM(this.Navigation);

#pragma warning disable CS0618 // Type or member is obsolete
            // Keeps content out from under the iOS status bar and notch; the call is marked
            // obsolete, so its warning is suppressed around it.
            On<iOS>().SetUseSafeArea(true);
#pragma warning restore CS0618 // Type or member is obsolete

            // fix for soft key type
            Xamarin.Forms.Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(Xamarin.Forms.PlatformConfiguration.AndroidSpecific.WindowSoftInputModeAdjust.Resize);

            BindingContext = chatPageVM;

            // Naviate event when the webview already loaded.
            browser.Navigated += new EventHandler<WebNavigatedEventArgs>(Browser_Navigated);
            browser.Navigating += new EventHandler<WebNavigatingEventArgs>(Browser_Navigating);

        }
 
        private void Browser_Navigated(object sender, WebNavigatedEventArgs e)
        {
            
        }

        private void Browser_Navigating(object sender, WebNavigatingEventArgs e)
        {
            
        }

        protected override async void OnAppearing()
        {
            // Showloading stays true for the whole await, so the indicator covers the fetch; this
            // runs on every appearance, so coming back reloads the source.
            chatPageVM.Showloading = true;
            await chatPageVM.GetWebSource();
            chatPageVM.Showloading = false;
        }
    }
}
