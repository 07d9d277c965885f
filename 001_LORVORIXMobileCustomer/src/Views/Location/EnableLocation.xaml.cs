/*
 * Handles the refresh tap that starts a location lookup. On iOS it awaits
 * Constants.GetlatLongAddress directly; on other platforms it sends an "EnableLocation" message
 * through MessagingCenter. It skips both while Constants.GettingLocation is set.
 */
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Helpers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Location
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnableLocation : ContentPage
    {
        int j = 1; 
        public EnableLocation()
        {
            InitializeComponent();
        }

        async void _btnRefresh_Tapped(object sender, EventArgs e)
        {
            UserDialogs.Instance.ShowLoading();
            // The shared flag stops a second lookup from starting while one is running. In that
            // case the loading dialog shown just above is closed again.
            if (!Constants.GettingLocation)
            {

                if (Device.OS == TargetPlatform.iOS)
                    await Constants.GetlatLongAddress();
                else
                    MessagingCenter.Send("", "EnableLocation");


            }
            else
            {
                try
                {
                    UserDialogs.Instance.HideLoading();
                }
                catch (Exception)
                {
                    UserDialogs.Instance.HideLoading();
                }
            }
        }
        public static int IsVersion = 10200;
    }
}
