/*
 * Shows the customer's notifications in a list, lets the user open one, check items and delete the
 * checked ones. The page creates an AlertPageVM with its own Navigation and uses it as the binding
 * context. Each handler calls the view model for backend work, then reassigns
 * AlertList.ItemsSource to the view model's NotificationList so the list redraws. While the page
 * is visible, a "GetNotiCount" MessagingCenter message refreshes the unread count on the main
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORVORIX.MobileCustomer.Interface;
using LORVORIX.MobileCustomer.Models;
using Plugin.Settings;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace LORVORIX.MobileCustomer.Views.Alert
{
    public partial class AlertPage : ContentPage, INavigationActionBarConfig
    {
        /// <summary>
        /// Position of the last tapped item in NotificationList, or -1 if IndexOf finds no match.
        /// </summary>
        public int _index;
        public int AnimationStyle { get; set; }
        protected AlertPageVM alertPageVM;
        public AlertPage()
        {
            InitializeComponent();
            AnimationStyle = 0;
            alertPageVM = new AlertPageVM(Navigation);
            BindingContext = alertPageVM;
            On<iOS>().SetUseSafeArea(true);
        }
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            await alertPageVM.GetNewNotifications();
            // Setting null first makes the ListView rebind even when the same collection instance
            // is reassigned.
            AlertList.ItemsSource = null;
            AlertList.ItemsSource = alertPageVM.NotificationList;

            await alertPageVM.GetNotiCount();

            // OnDisappearing removes this subscription, so the handler runs only while the page is
            // shown.
            MessagingCenter.Subscribe<string>(this, "GetNotiCount", (sender) =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await alertPageVM.GetNotiCount();
                });
            });
        }

        private async void AlertList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem on the next line raises ItemSelected again with null, and this
            // return ends that second call.
            if (e.SelectedItem == null) return;

            ((Xamarin.Forms.ListView)sender).SelectedItem = null;

            var AlertSelected = (e.SelectedItem as NotificationModel);
            // Unread items are marked read on the server after the details page is pushed, then
            // the count is refreshed; read items only open the details page.
            if (!AlertSelected.IsRead)
            {
                await Navigation.PushAsync(new AlertDetailsPage(AlertSelected));

                await alertPageVM.PutNotification(AlertSelected);
                alertPageVM.GetNotiCount();
            }
            else
            {
                await Navigation.PushAsync(new AlertDetailsPage(AlertSelected));
            }
        }
        private async void LearnMore_Tapped(object sender, EventArgs e)
        {
        }
        private void SelectCheckBox_Tapped(object sender, EventArgs e)
        {
            var item = (sender as ContentView).BindingContext as NotificationModel;
            _index = alertPageVM.NotificationList.IndexOf(item);
            // Every item whose Id matches the tapped one flips IsSelected, e.g. true becomes false
            // with the grey circle icon.
            foreach (NotificationModel dataModel in alertPageVM.NotificationList)
            {
                if (dataModel.Id == item.Id)
                {
                    if(dataModel.IsSelected == true)
                    {
                        dataModel.IsSelected = false;
                        dataModel.GrayTik = "greycircle.png";
                    }
                    else
                    {
                        dataModel.IsSelected = true;
                        dataModel.GrayTik = "greyorgcircle.png";
                    }
                }
            }
            AlertList.ItemsSource = null;
            AlertList.ItemsSource = alertPageVM.NotificationList;
        }
        private async void Delete_Tapped(object sender, EventArgs e)
        {
            // Does nothing when no item is checked.
            List<NotificationModel> selectedList = alertPageVM.NotificationList.Where(a => a.IsSelected == true).ToList();
            if (selectedList.Any())
            {
                foreach (NotificationModel notificationModel in selectedList)
                {
                    notificationModel.IsDelete = true;
                }
                // PutNotificationDel works from NotiForDelete, so the checked items, now flagged
                // IsDelete, are copied there first.
                alertPageVM.NotiForDelete = new System.Collections.ObjectModel.ObservableCollection<NotificationModel>(selectedList);
                
                await alertPageVM.PutNotificationDel();

                alertPageVM.GetNotiCount();

                // The list is reloaded from the server so the deleted items disappear.
                await alertPageVM.GetNewNotifications();
                AlertList.ItemsSource = null;
                AlertList.ItemsSource = alertPageVM.NotificationList;
            }
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Unsubscribe<string>(this, "GetNotiCount");
        }
    }
}
