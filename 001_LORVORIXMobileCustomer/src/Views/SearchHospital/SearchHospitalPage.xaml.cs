/*
 * Shows hospitals both as map pins and as a list, loading them through the page's view model and
 * keeping the two views in step. Each time the page appears it creates a new cancellation source,
 * subscribes to one message, centers the map on a fixed default point or on the last known device
 * position, loads hospitals, draws a pin for each and picks one of three result panels. Typing in
 * the search box runs the same steps on a name query. The view model's AllHospitalList,
 * HospitalList and flaxNetworkid, and the coordinates in Constants, are shared by these handlers.
 * OnDisappearing undoes what OnAppearing set up: it cancels the token and removes the
 * subscription.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Enums;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Popup;
using Plugin.Geolocator;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Auth;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.SearchHospital
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchHospitalPage : ContentPage
    {
        /// <summary>
        /// Created in each constructor and set as BindingContext, so XAML bindings and every
        /// handler below read and write the same instance.
        /// </summary>
        protected SearchHospitalPageVM searchHospitalPageVM;
        /// <summary>
        /// Filled from the tapped row's forAutomaticCall value in ContactUs_Tapped just before the
        /// dialer opens.
        /// </summary>
        public string PhoneNumber = string.Empty;
        /// <summary>
        /// A new popup is created each time the search box gains focus while the location setting
        /// is "false".
        /// </summary>
        private LORVORIX.MobileCustomer.Popup.LocationNoPopup LocationNoPopupPage;
        /// <summary>
        /// Holds ten fixed hospital entries, each with an id, name, address, phone number and
        /// coordinates.
        /// </summary>
        readonly ObservableCollection<SerachHospital> HospitalLst = new ObservableCollection<SerachHospital>()
        {
            new SerachHospital() {Id="1", HospitalName= "Vibha Ram Hospital", HospitalAddress="586,588 Petchkasem Rd., Bang Khae Nua Bang Khae,Bangkok 10160", HospitalNo = "0-2722-2500" ,HospitalLat= 13.734598, HospitalLog= 100.6442896},
            new SerachHospital() {Id="2", HospitalName= "Vibhavadi General Hospital", HospitalAddress="950 Prachacheun Rd.,Bangsue Bang Sue ,Bangkok 10800", HospitalNo = "0-2561-1258",HospitalLat= 13.8462543, HospitalLog= 100.5599352},
            new SerachHospital() {Id="3", HospitalName= "Sikarin Hospital", HospitalAddress="670/1 Petchkasem Rd., Samsennai Phaya Thai ,Bangkok 10400", HospitalNo = "0-2366-9900" ,HospitalLat= 13.6541167, HospitalLog=100.6446137},
            new SerachHospital() {Id="4", HospitalName= "Siriraj Piyamaharajkarun Hospital", HospitalAddress="44  Seri Thai Rd.,Min Buri Min Buri ,Bangkok 10510", HospitalNo = "0-2419-1000" ,HospitalLat= 13.7599266, HospitalLog=100.4857927},
            new SerachHospital() {Id="5", HospitalName= "Sinphaet Hospital", HospitalAddress="124-126  Ramkhamhaeng Rd., Suan Luang ,Bangkok 10250", HospitalNo = "0-2793-5099" ,HospitalLat= 13.8342476, HospitalLog= 100.6642673},
            new SerachHospital() {Id="6", HospitalName= "Hua Chiew General Hospital", HospitalAddress="124 Silom Rd., Suriyawong Bang Rak ,Bangkok 10250", HospitalNo = "0-2223-1351" ,HospitalLat= 13.7501056, HospitalLog=100.5139215},
            new SerachHospital() {Id="7", HospitalName= "Central medic Clinic Kasetsart", HospitalAddress="80 Soi Saengchan Rama 4 Rd., Prakanong Khlong Toei ,Bangkok 10110", HospitalNo = "0-2673-1773" ,HospitalLat=13.8398288, HospitalLog= 100.5726439},
            new SerachHospital() {Id="8", HospitalName= "Central medic Clinic Saint Louise", HospitalAddress="27 Sukhumvit 68 Rd., Bang Na ,Bangkok 10260", HospitalNo = "0-2644-1644", HospitalLat= 13.7070765, HospitalLog= 100.5264446},
            new SerachHospital() {Id="9", HospitalName= "Central medic Clinic Dindang", HospitalAddress="290 Phaholyothin Rd., Anusawari Bang Khen ,Bangkok 10220", HospitalNo = "0-2711-0460" ,HospitalLat= 13.7697558, HospitalLog= 100.5592601},
            new SerachHospital() {Id="10", HospitalName= "Kluaynamthai Medical Clinic 70 Rai", HospitalAddress="492 Rama 1 Rd., Pathumwan ,Bangkok 10330", HospitalNo = "0-2692-5206" ,HospitalLat= 13.716082, HospitalLog=100.5953908}
        };

        /// <summary>
        /// Centers the map on the fixed default point with a 20 km radius before the view model
        /// exists, so the map has a region before OnAppearing runs. FlagChk keeps the view model's
        /// default value.
        /// </summary>
        public SearchHospitalPage(string Pagetype)
        {
            InitializeComponent();

            this.MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(13.742475, 100.550091), Distance.FromKilometers(20)));
            searchHospitalPageVM = new SearchHospitalPageVM(this.Navigation);
            BindingContext = searchHospitalPageVM;
            searchHospitalPageVM.IsPageType = Pagetype;
        }

        /// <summary>
        /// Same setup as the other constructor, but also sets FlagChk. That flag decides whether
        /// OnAppearing may use the device location and whether the map shows the user's position
        /// dot.
        /// </summary>
        public SearchHospitalPage(string Pagetype, bool _flagChk)
        {
            InitializeComponent();

            this.MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(13.742475, 100.550091), Distance.FromKilometers(20)));
            searchHospitalPageVM = new SearchHospitalPageVM(this.Navigation);
            BindingContext = searchHospitalPageVM;
            searchHospitalPageVM.IsPageType = Pagetype;
            searchHospitalPageVM.FlagChk = _flagChk;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            try
            {
                // A cancelled CancellationTokenSource cannot be reset, and OnDisappearing cancels
                // this one, so each appearance needs a new source.
                searchHospitalPageVM.CancelTokenSource = new CancellationTokenSource();
            }
            catch
            {

            }

            // Replaces the detail page when MainPage sends "GetHospitalDetail". If the top page is
            // titled "HospitalDetails", a new HospitalDetails with null arguments goes under it
            // and the top page is popped. Otherwise the shell moves to the SearchHospitalPage
            // route. The matching unsubscribe in OnDisappearing keeps repeated appearances from
            // adding duplicate handlers.
            MessagingCenter.Subscribe<MainPage, int>(this, "GetHospitalDetail", async (sender, arg) =>
            {
                // Navigation changes the UI, so the work is sent to the main thread whatever
                // thread delivered the message.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        // The last entry in NavigationStack is the page currently on top.
                        var checkpage = Navigation.NavigationStack[Navigation.NavigationStack.Count - 1];

                        if (checkpage.Title == "HospitalDetails")
                        {
                            Navigation.InsertPageBefore(new AffiliatHospital.HospitalDetails(null, null, null), Navigation.NavigationStack.Last());
                            await Navigation.PopAsync();
                        }
                        else
                        {
                            AppShell.Current = Shell.Current;
                            // GoToAsync is not awaited. The flyout is disabled after a fixed 100
                            // ms pause instead.
                            AppShell.Current.GoToAsync("//SearchHospitalPage");
                            await Task.Delay(100);
                            AppShell.Current.FlyoutBehavior = FlyoutBehavior.Disabled;
                        }
                    }
                    catch
                    {

                    }
                });
            });

            try
            {
                this.MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(13.742475, 100.550091), Distance.FromKilometers(20)));

                Position _center = new Position(13.742475, 100.550091);
                // Any one of three conditions keeps the fixed default center: GeneralIsLocation is
                // "false", FlagChk is false, or GeneralAllowLocation is "false". The settings are
                // compared as strings. Example: "true", true, "false" still uses the default
                // point.
                if (Settings.GeneralIsLocation == "false" || !searchHospitalPageVM.FlagChk || Settings.GeneralAllowLocation == "false")
                {
                    this.MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(13.742475, 100.550091), Distance.FromKilometers(20)));
                }
                else
                {
                    try
                    {
                        var request = new GeolocationRequest(GeolocationAccuracy.Best);

                        // Returns the cached last fix, which can be null. When it is null, the map
                        // centers on whatever Constants already holds from an earlier appearance
                        // or from OriginPin.
                        var location = await Geolocation.GetLastKnownLocationAsync();
                        Position Current_position = new Position(Constants.UserCurrentLattitude, Constants.UserCurrentLongitude);
                        if (location != null)
                        {
                            Constants.UserCurrentLattitude = location.Latitude;
                            Constants.UserCurrentLongitude = location.Longitude;
                        }
                        this.MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(Constants.UserCurrentLattitude, Constants.UserCurrentLongitude), Distance.FromKilometers(20)));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            // Keeps the page content inside the iOS safe area.
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);

            if (searchHospitalPageVM.FlagChk)
            {
                // The user's position dot appears only when the constructor allowed location use
                // through FlagChk.
                MyMap.IsShowingUser = true;
            }

            // Runs before the hospitals load. With permission granted, it refreshes the Constants
            // coordinates and may recenter the map.
            await OriginPin();

            // The search label is cleared on every appearance, so an earlier search text does not
            // carry over.
            if (searchHospitalPageVM.LabelSearchName != string.Empty)
            {
                searchHospitalPageVM.LabelSearchName = string.Empty;
            }

            // These are the same three conditions as above, inverted. The location-based query
            // runs only when all three allow it. On the fixed path, AllHospitalList is set to null
            // after loading, so the list is empty and MapPin takes its null branch: it clears the
            // pins and calls OriginPin again.
            if (Settings.GeneralIsLocation == "true" && searchHospitalPageVM.FlagChk && Settings.GeneralAllowLocation == "true")
            {
                await searchHospitalPageVM.GetOrganization();
            }
            else
            {
                await searchHospitalPageVM.GetOrganizationFix();
                searchHospitalPageVM.AllHospitalList = null;
            }

            AllHospitalList.ItemsSource = searchHospitalPageVM.AllHospitalList;

            // MapPin clears the existing pins and redraws them from the current list.
            await MapPin();

            // The full list shows only when results exist and flaxNetworkid is false or null. If
            // flaxNetworkid is true, the insurance message shows even when results exist. Example:
            // 3 results with flaxNetworkid true shows isNoHospitalInInsurance.
            if (searchHospitalPageVM.AllHospitalList != null && searchHospitalPageVM.AllHospitalList.Count > 0 && (searchHospitalPageVM.flaxNetworkid == false || searchHospitalPageVM.flaxNetworkid == null))
            {
                isAllHospitalList.IsVisible = true;
                isNoHospital.IsVisible = false;
                isNoHospitalInInsurance.IsVisible = false;
            }
            else
            {
                if (searchHospitalPageVM.flaxNetworkid == true)
                {
                    isAllHospitalList.IsVisible = false;
                    isNoHospital.IsVisible = false;
                    isNoHospitalInInsurance.IsVisible = true;
                }
                else
                {
                    isAllHospitalList.IsVisible = false;
                    isNoHospital.IsVisible = true;
                    isNoHospitalInInsurance.IsVisible = false;
                }
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            try
            {
                // Cancelling signals any view model work still holding this token. OnAppearing
                // replaces the source afterwards.
                searchHospitalPageVM.CancelTokenSource.Cancel();
                MessagingCenter.Unsubscribe<MainPage, int>(this, "GetHospitalDetail");
                MessagingCenter.Unsubscribe<SearchHospitalPageVM, TransitionType>(this, "TransitionAffiliatHospital");
            }
            catch
            {

            }
        }

        /// <summary>
        /// Adds one "Origin" pin at the stored user coordinates. It leaves the existing pins in
        /// place.
        /// </summary>
        public async void GetCurrentLocation()
        {
            Position Origin = new Position(Constants.UserCurrentLattitude, Constants.UserCurrentLongitude);
            Pin Pin = new Pin()
            {
                Type = Xamarin.Forms.Maps.PinType.Place,
                Position = Origin,
                Label = "Origin",
                Address = ""
            };
            this.MyMap.Pins.Add(Pin);
        }

        /// <summary>
        /// Rebuilds the pins from AllHospitalList. Each hospital's Id becomes the pin Id, its name
        /// the pin label and its address the pin address. Every entry must have latitude and
        /// longitude values, because .Value is read directly. A null list clears the map and falls
        /// back to OriginPin.
        /// </summary>
        public async Task MapPin()
        {
            if (searchHospitalPageVM.AllHospitalList != null)
            {
                // Clearing first stops pins from the previous search staying beside the new
                // results.
                this.MyMap.Pins.Clear();

                int i = 1;
                foreach (var item in searchHospitalPageVM.AllHospitalList)
                {
                    Position _position = new Position(item.latitude.Value, item.longitude.Value);

                    Pin Pin = new Pin()
                    {
                        Type = Xamarin.Forms.Maps.PinType.Place,
                        Position = _position,
                        Label = item.hospitalTH,
                        Address = item.addressTH,
                        Id = item.id.ToString()
                    };

                    this.MyMap.Pins.Add(Pin);

                    i++;
                }
            }
            else
            {
                this.MyMap.Pins.Clear();

                await OriginPin();
            }
        }

        /// <summary>
        /// Checks the location permission first. Without it, the map goes to the default center
        /// only when GeneralIsLocation is "false". With permission, location services on and a
        /// non-null last fix, it copies the fix into both the CurrentOrigin and UserCurrent
        /// coordinates and centers on it, unless GeneralIsLocation is "false". No pin is added
        /// here.
        /// </summary>
        public async Task OriginPin()
        {
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);

                if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                {
                    Position center = new Position(13.742475, 100.550091);
                    if (Settings.GeneralIsLocation == "false")
                    {
                        this.MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(center, Distance.FromKilometers(20)));
                    }
                }
                if (status == Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                {
                    try
                    {
                        var locator = Plugin.Geolocator.CrossGeolocator.Current;
                        // Geolocator's DesiredAccuracy is measured in meters.
                        locator.DesiredAccuracy = 50;

                        // When location services are off, nothing changes and the stored
                        // coordinates keep their earlier values.
                        if (locator.IsGeolocationEnabled)
                        {
                            var request = new GeolocationRequest(GeolocationAccuracy.Best);

                            var location = await Geolocation.GetLastKnownLocationAsync();

                            if (location != null)
                            {
                                Constants.CurrentOriginLattitude = location.Latitude;
                                Constants.CurrentOriginLongitude = location.Longitude;
                                Position Origin = new Position(Constants.CurrentOriginLattitude, Constants.CurrentOriginLongitude);

                                // Copying into the UserCurrent pair means OnAppearing and
                                // Location_Tapped use this newest fix.
                                Constants.UserCurrentLattitude = Constants.CurrentOriginLattitude;
                                Constants.UserCurrentLongitude = Constants.CurrentOriginLongitude;
                                Position center = new Position(13.742475, 100.550091);
                                if (Settings.GeneralIsLocation == "false")
                                {
                                    this.MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(center, Distance.FromKilometers(20)));

                                }
                                else
                                {
                                    this.MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(Constants.UserCurrentLattitude, Constants.UserCurrentLongitude), Distance.FromKilometers(20)));
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the detail page for the tapped row. The selection is cleared first so the same row
        /// can be tapped again. Before navigating, an analytics event named "hospitals_list" is
        /// sent with the hospital's id, number and Thai and English names. The row's AllHospital is
        /// passed as the third HospitalDetails argument.
        /// </summary>
        async void AllHospitalList_ItemSelected(Object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                // Clearing SelectedItem on the next line raises this event again with a null item.
                // This check ends that second call at once.
                if (e.SelectedItem == null)
                {
                    return;
                }
                else
                {
                    ((ListView)sender).SelectedItem = null;

                    AllHospital item = e.SelectedItem as AllHospital;
                    Dictionary<string, string> data = new Dictionary<string, string>
                    {
                        { "hospital_id", item.id },
                        { "hospital_no", item.no.ToString() },
                        { "hospital_name_th", item.hospitalTH },
                        { "hospital_name_en", item.hospitalENG },
                    };

                    searchHospitalPageVM.eventTracker.SendEvent("hospitals_list", data);

                    await Navigation.PushAsync(new AffiliatHospital.HospitalDetails(null, null, item));
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// While the location setting is "false", focusing the search box opens LocationNoPopup
        /// each time.
        /// </summary>
        async void TxtSearch_Focused(object sender, FocusEventArgs e)
        {
            try
            {
                if (Settings.GeneralIsLocation == "false")
                {
                    LocationNoPopupPage = new LORVORIX.MobileCustomer.Popup.LocationNoPopup();
                    await this.Navigation.PushPopupAsync(LocationNoPopupPage);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Searches by name when the text changes. Both MapOrHospital branches run the same steps.
        /// Blank text keeps the current AllHospitalList. Other text calls GetOrganization_ByName,
        /// then reads AllHospitalList as the result and copies it into HospitalList. Then the list
        /// is rebound, the pins are redrawn and the result panels are chosen by the same rules as
        /// in OnAppearing.
        /// </summary>
        async void TxtSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            var matchingHospitals = new List<AllHospital>();


            if (searchHospitalPageVM.MapOrHospital == "2")
            {
                try
                {
                    // HospitalList is emptied before each search so that entries from the previous
                    // query are dropped.
                    searchHospitalPageVM.HospitalList.Clear();

                    if (string.IsNullOrWhiteSpace(txtSearch.Text))
                    {
                        var firstOrganization = searchHospitalPageVM.AllHospitalList;
                        matchingHospitals.AddRange(firstOrganization);
                    }
                    else
                    {
                        // After this call, AllHospitalList is read as the search result for both
                        // the list and the pins.
                        await searchHospitalPageVM.GetOrganization_ByName(txtSearch.Text);

                        try
                        {
                            // Cleared again after the await, because the collection could have
                            // changed while the query was running.
                            searchHospitalPageVM.HospitalList.Clear();

                            var matchingorg = searchHospitalPageVM.AllHospitalList;

                            foreach (var org in matchingorg)
                            {
                                searchHospitalPageVM.HospitalList.Add(org);
                            }

                            matchingHospitals.AddRange(matchingorg);
                        }
                        catch (Exception)
                        {

                        }
                    }

                    // allowToGetPhysician is true only with two or more results. Example: null, 0
                    // or 1 result gives false, and 2 results gives true.
                    if (searchHospitalPageVM.AllHospitalList == null || searchHospitalPageVM.AllHospitalList.Count == 0 || searchHospitalPageVM.AllHospitalList.Count == 1)
                    {
                        searchHospitalPageVM.allowToGetPhysician = false;
                    }
                    else
                    {
                        searchHospitalPageVM.allowToGetPhysician = true;
                    }

                    AllHospitalList.ItemsSource = searchHospitalPageVM.AllHospitalList;
                    await MapPin();
                }
                catch (Exception)
                {

                }
            }
            else
            {
                // This branch handles any MapOrHospital value other than "2", with the same steps
                // as the branch above.
                try
                {
                    searchHospitalPageVM.HospitalList.Clear();

                    if (string.IsNullOrWhiteSpace(txtSearch.Text))
                    {
                        matchingHospitals.AddRange(searchHospitalPageVM.AllHospitalList);
                    }
                    else
                    {
                        await searchHospitalPageVM.GetOrganization_ByName(txtSearch.Text);

                        try
                        {
                            searchHospitalPageVM.HospitalList.Clear();

                            var matchingorg = searchHospitalPageVM.AllHospitalList;

                            foreach (var org in matchingorg)
                            {
                                searchHospitalPageVM.HospitalList.Add(org);
                            }

                            matchingHospitals.AddRange(matchingorg);
                        }
                        catch (Exception)
                        {

                        }
                    }

                    if (searchHospitalPageVM.AllHospitalList == null || searchHospitalPageVM.AllHospitalList.Count == 0 || searchHospitalPageVM.AllHospitalList.Count == 1)
                    {
                        searchHospitalPageVM.allowToGetPhysician = false;
                    }
                    else
                    {
                        searchHospitalPageVM.allowToGetPhysician = true;
                    }

                    AllHospitalList.ItemsSource = searchHospitalPageVM.AllHospitalList;
                    await MapPin();
                }
                catch (Exception)
                {

                }
            }


            // Same panel rules as in OnAppearing: results plus a false or null flaxNetworkid show
            // the list; a true flag shows the insurance message; anything else shows the
            // no-hospital panel.
            if (searchHospitalPageVM.AllHospitalList != null && searchHospitalPageVM.AllHospitalList.Count > 0 && (searchHospitalPageVM.flaxNetworkid == false || searchHospitalPageVM.flaxNetworkid == null))
            {
                isAllHospitalList.IsVisible = true;
                isNoHospital.IsVisible = false;
                isNoHospitalInInsurance.IsVisible = false;
            }
            else
            {
                if (searchHospitalPageVM.flaxNetworkid == true)
                {
                    isAllHospitalList.IsVisible = false;
                    isNoHospital.IsVisible = false;
                    isNoHospitalInInsurance.IsVisible = true;
                }
                else
                {
                    isAllHospitalList.IsVisible = false;
                    isNoHospital.IsVisible = true;
                    isNoHospitalInInsurance.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// The tapped Grid's BindingContext is the row's AllHospital. Its forAutomaticCall value is
        /// dialed through a "tel:" URI. A failed cast or launch is caught here.
        /// </summary>
        void ContactUs_Tapped(System.Object sender, System.EventArgs e)
        {
            try
            {
                var item = (Grid)sender;
                AllHospital _objHospital = (AllHospital)item.BindingContext;

                PhoneNumber = _objHospital.forAutomaticCall;

                LauncherExtension.Launcher(new Uri("tel:" + PhoneNumber));
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Recenters on the stored user coordinates with a 20 km radius. A zero in either
        /// coordinate counts as no known location. Example: latitude 13.7 with longitude 0 leaves
        /// the map where it is.
        /// </summary>
        async void Location_Tapped(System.Object sender, System.EventArgs e)
        {
            if (Constants.UserCurrentLattitude != 0 && Constants.UserCurrentLongitude != 0)
            {
                this.MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(Constants.UserCurrentLattitude, Constants.UserCurrentLongitude), Distance.FromKilometers(20)));
            }
        }
    }
}
