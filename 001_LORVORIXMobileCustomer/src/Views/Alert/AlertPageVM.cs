/*
 * Holds the notification page's state and reaches the back end through _businessCode. It loads new
 * notifications, reads the unread count for the badge, and sends read or delete updates. Every
 * back-end call goes through Call, which checks the connection, shows the loading overlay while
 * the call runs and swallows failures, so a failed load leaves the previous list and count in
 * place. Both kinds of update share Update, which turns notifications into request items carrying
 * Id and Version.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.ContactSolrario;
using LORVORIX.MobileCustomer.Views.HomepageCustomer;
using LORVORIX.MobileCustomer.Views.Other;
using LORVORIX.MobileCustomer.Views.VAS;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Alert
{
    /// <summary>
    /// The notification list: loads it, counts the unread ones for the badge, marks one as read
    /// and deletes the ticked ones; the bottom tabs lead to home, contact and more.
    /// </summary>
    public class AlertPageVM : BaseViewModel
    {
        ObservableCollection<NotificationModel> _NotificationList = new ObservableCollection<NotificationModel>();
        long _NotiCount;
        bool _Showloading;
        /// <summary>
        /// Read from settings once, when the view model is made; ContactUsCommand and the page's
        /// tab triggers both use it.
        /// </summary>
        bool _HasBauCate = Settings.GeneralHasBauCategory;

        public AlertPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(async obj => await Navigation.PopAsync());
            // Home replaces the main page with a new navigation stack instead of pushing, so the
            // current back stack is dropped.
            HomeCommand = new DelegateCommand(obj => Application.Current.MainPage = new NavigationPage(new HomepageCustomerPage()));
            // The cast to Page lets the conditional choose between the two unrelated page types.
            ContactUsCommand = new DelegateCommand(async obj => await Navigation.PushAsync(HasBauCate ? (Page)new VasMainPage() : new ContactSolrarioPage()));
            OtherCommand = new DelegateCommand(async obj => await Navigation.PushAsync(new OtherPage()));
        }

        public DelegateCommand BackCommand { get; }
        public DelegateCommand HomeCommand { get; }
        public DelegateCommand ContactUsCommand { get; }
        public DelegateCommand OtherCommand { get; }

        /// <summary>The ticked notifications PutNotificationDel deletes.</summary>
        public ObservableCollection<NotificationModel> NotiForDelete { get; set; }

        public ObservableCollection<NotificationModel> NotificationList
        {
            get { return _NotificationList; }
            // Like the other setters, this raises a change only for a new value, so assigning the
            // same list again does not rebind the list view.
            set { if (_NotificationList != value) { _NotificationList = value; OnPropertyChanged(nameof(NotificationList)); } }
        }

        public long NotiCount
        {
            get { return _NotiCount; }
            set { if (_NotiCount != value) { _NotiCount = value; OnPropertyChanged(nameof(NotiCount)); } }
        }

        public bool Showloading
        {
            get { return _Showloading; }
            set { if (_Showloading != value) { _Showloading = value; OnPropertyChanged(nameof(Showloading)); } }
        }

        public bool HasBauCate
        {
            get { return _HasBauCate; }
            set { if (_HasBauCate != value) { _HasBauCate = value; OnPropertyChanged(nameof(HasBauCate)); } }
        }

        /// <summary>
        /// Computed on every read and never raised as changed, so it reflects the language at the
        /// time the binding reads it.
        /// </summary>
        public string ImgeShowloading => Settings.GeneralSelectedLanguage == "Thai" ? "showloading_th.gif" : "showloading_en.gif";

        public async Task GetNewNotifications()
        {
            // The list arrives in a callback; a result of any other type is ignored and errors are
            // dropped, so the old list stays.
            await Call(() => _businessCode.NotificationNewApi(res =>
            {
                if (res is ObservableCollection<NotificationModel> list)
                    NotificationList = list;
            }, err => { }));
        }

        public async Task GetNotiCount()
        {
            await Call(() => _businessCode.GetNotificationCountApi(res =>
            {
                // The badge shows IsNotRead from the count model; the call passes the base's
                // cancellation token.
                if (res is NotificationCountModel count)
                    NotiCount = count.IsNotRead;
            }, err => { }, CancelTokenSource.Token));
        }

        /// <summary>Marks one notification as read.</summary>
        public async Task PutNotification(NotificationModel item)
        {
            // Read is forced to true while the item's own delete flag is kept.
            await Update(new[] { item }, true, item.IsDelete);
        }

        /// <summary>Deletes the notifications in NotiForDelete.</summary>
        public async Task PutNotificationDel()
        {
            // Read is null, so each item keeps its own IsRead, and every item is flagged deleted.
            // NotiForDelete must be set first, because a null collection makes Select throw in
            // Update before Call is reached.
            await Update(NotiForDelete, null, true);
        }

        private Task Update(System.Collections.Generic.IEnumerable<NotificationModel> items, bool? read, bool delete)
        {
            // Example: item Id 7, IsRead false, marked read gives {Id 7, its Version, IsRead true,
            // IsDelete false}; in a delete, IsRead stays false and IsDelete is true. The request
            // is built on the caller's thread before Call moves work off it.
            var request = new ObservableCollection<NotificationUpdateRequestModel>(items.Select(n => new NotificationUpdateRequestModel
            {
                Id = n.Id,
                Version = n.Version,
                IsRead = read ?? n.IsRead,
                IsDelete = delete
            }));
            // Both callbacks are empty, so neither the list nor the count is refreshed after an
            // update.
            return Call(() => _businessCode.NotificationUpdateListApi(request, res => { }, err => { }));
        }

        /// <summary>
        /// Runs a back-end call off the UI thread with the loading overlay shown; offline, it only
        /// tells the user.
        /// </summary>
        private async Task Call(Func<Task> call)
        {
            try
            {
                // When offline, the user is told and the call is skipped; finally still clears the
                // loading flag.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    await UserDialog.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                    return;
                }
                // With no business code the call is skipped without any message.
                if (_businessCode == null)
                    return;
                Showloading = true;
                // The call runs on the thread pool, and ConfigureAwait(false) lets the rest of
                // this method, including finally, continue on a pool thread.
                await Task.Run(call).ConfigureAwait(false);
            }
            catch (Exception)
            {
            }
            finally
            {
                // This runs on every path, so the overlay does not stay on after a failure, an
                // offline return or a skipped call.
                Showloading = false;
            }
        }
    }
}
