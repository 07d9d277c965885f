/*
 * Shows one notification in detail and acts on its link when tapped. The constructor binds a new
 * view model to the page and copies the notification's date, title, message and link flag into it.
 * Web_Tapped then reads the stored notification to choose between an in-app deep link, the system
 * launcher and an in-app web view page.
 */
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;

namespace LORVORIX.MobileCustomer.Views.Alert
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertDetailsPage : ContentPage
    {
        protected AlertDetailsPageVM _alertDetailsPageVM;
        public AlertDetailsPage(NotificationModel notifications)
        {
            InitializeComponent();

            _alertDetailsPageVM = new AlertDetailsPageVM(this.Navigation);
            this.BindingContext = _alertDetailsPageVM;
            On<iOS>().SetUseSafeArea(true);

            if (notifications != null)
            {
                _alertDetailsPageVM.NotificationData = notifications;
                _alertDetailsPageVM.CreatedDate = notifications.NotificationDate;

                _alertDetailsPageVM.Title = notifications.TitleShow;
                // A null, empty or whitespace-only message becomes an empty string, so the bound
                // message is not null whenever a notification is given.
                _alertDetailsPageVM.Message = !string.IsNullOrWhiteSpace(notifications.MessageShow) ? notifications.MessageShow : "";
                // Only the two link type names set HaveLink; any other type name, including a
                // differently cased one, leaves it false.
                _alertDetailsPageVM.HaveLink = notifications.TypeName == "LinkToBrowser" || notifications.TypeName == "OpenModuleInApp" ? true : false;
            }
        }

        private async void Web_Tapped(object sender, EventArgs e)
        {
            // The module flag is checked before any URL validation, so a module notification
            // deep-links whatever its Url or TypeName holds.
            if (_alertDetailsPageVM.NotificationData.isMobileModuleUrl)
            {
                await DeepLinks.DeelLinkInApp(_alertDetailsPageVM.NotificationData.MobileAppMenuType);
            }
            else
            {
                // Only absolute URIs pass; a relative or malformed Url falls through to the
                // generic alert.
                if (System.Uri.IsWellFormedUriString(_alertDetailsPageVM.NotificationData.Url, UriKind.Absolute) == true)
                {
                    if (!string.IsNullOrWhiteSpace(_alertDetailsPageVM.NotificationData.Url))
                    {
                        // A valid Url whose type is neither link type name does nothing on tap.
                        if (_alertDetailsPageVM.NotificationData.TypeName == "LinkToBrowser")
                        {
                            Helpers.LauncherExtension.Launcher(new Uri(_alertDetailsPageVM.NotificationData.Url));
                        }
                        else
                        {
                            if (_alertDetailsPageVM.NotificationData.TypeName == "OpenModuleInApp")
                            {
                                if (_alertDetailsPageVM.NotificationData.isMobileModuleUrl)
                                {
                                    await DeepLinks.DeelLinkInApp(_alertDetailsPageVM.NotificationData.MobileAppMenuType);

                                }
                                else
                                {
                                    // Opens the Url inside the app, passing the localized alert
                                    // label along with it.
                                    await Navigation.PushAsync(new HomepageCustomer.WebviewShowPage(_alertDetailsPageVM.NotificationData.Url, AppResource.LabelAlert));
                                }
                            }
                        }
                    }
                    else
                    {
                        UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                    }
                }
                else
                {
                    UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                }
            }
        }
    }
}
