using Autofac;
using LORVORIX.MobileCustomer.Core.BaseModel;
using LORVORIX.MobileCustomer.Core.Common;
using LORVORIX.MobileCustomer.Logger;
using LORVORIX.MobileCustomer.ViewModels.Alert;
using LORVORIX.MobileCustomer.Interface;
using Microsoft.AppCenter.Crashes;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#if __ANDROID__
using Rg.Plugins.Popup.Services;
#endif

namespace LORVORIX.MobileCustomer.Views.Alert
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertPage : ContentPage, INavigationActionBarConfig
    {
    }
}
