/*
 * Drives the hospital search page's list filtering, map pins and navigation to a hospital's detail
 * page, all from the view model's AllHospitalList. Each hospital's no value identifies it
 * throughout. It becomes the PinId of its map pin. Tapping a pin's info window broadcasts it
 * through MessagingCenter under "GetHospitalDetail". OpenInformation takes such a number and
 * pushes the matching hospital's detail page. Each handler catches and drops its own exceptions.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ViewModels.SearchHospital;
using LORVORIX.MobileCustomer.CustomControl;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;

using Plugin.Connectivity;
using RestSharp;
using LORVORIX.MobileCustomer.Views.OPD;
using LORVORIX.MobileCustomer.Views.AffiliatHospital;
using LORVORIX.MobileCustomer.Views.Promotion;
using FFImageLoading.Svg.Forms;
using FFImageLoading.Forms;
using Plugin.Geolocator;
using Xamarin.Forms.Maps;
using LORVORIX.ScanInterface;

namespace LORVORIX.MobileCustomer.Views.SearchHospital
{
    public partial class SearchHospitalPage : ContentPage
    {        

        /// <summary>
        /// async void, so callers cannot await it or see its errors. It waits 200 ms and then takes
        /// the first hospital whose no equals arg. If none matches, nn is null and is still passed
        /// to HospitalDetails. Lookup or navigation failures are swallowed.
        /// </summary>
        async void OpenInformation(int arg)
        {
            await Task.Delay(200);

            try
            {
                var nn = searchHospitalPageVM.AllHospitalList.Where(x => x.no == arg).FirstOrDefault();

                await Navigation.PushAsync(new LORVORIX.MobileCustomer.Views.AffiliatHospital.HospitalDetails(null, null, nn));
            }
            catch
            {

            }
        }

        private async Task Handle_ArbIcon_Tapped()
        {
            try
            {
                // Runs before the list check, so CustomPins is reset even when there are no
                // hospitals. Map.Pins is cleared only inside the non-empty branch below.
                MyMap.CustomPins = new List<LORVORIX.MobileCustomer.CustomControl.CustomPin>();
                Plugin.Geolocator.CrossGeolocator.Current.DesiredAccuracy = 50;
                if ((searchHospitalPageVM.AllHospitalList != null) && (searchHospitalPageVM.AllHospitalList.Count != 0))
                {
                    MyMap.Pins.Clear();
                    // Stores the same list reference, not a copy, for code elsewhere that reads
                    // Constants.AllHospital.
                    Constants.AllHospital = searchHospitalPageVM.AllHospitalList;
                    List<CustomPin> LS = new List<CustomPin>();

                    foreach (var item in searchHospitalPageVM.AllHospitalList)
                    {
                        // Throws if either coordinate is null. The catch below then ends the loop,
                        // so hospitals before this one keep their pins and later ones get none.
                        var position = new Xamarin.Forms.Maps.Position(item.latitude.Value, item.longitude.Value);
                        var customPin = new CustomPin
                        {
                            Type = PinType.Place,
                            Position = position,
                            Label = item.HospitalName,
                            PinId = item.no,
                            StyleId = "",
                        };

                        // Reads the pin number back from the sender rather than capturing item. A
                        // new MainPage is created only to act as the message sender type that
                        // subscribers filter on.
                        customPin.InfoWindowClicked += (s, e) =>
                        {
                            var nn = (s as LORVORIX.MobileCustomer.CustomControl.CustomPin).PinId;                            
                            MessagingCenter.Send<MainPage, int>(new MainPage(), "GetHospitalDetail", nn);
                        };

                        MyMap.Pins.Add(customPin);
                    }
                }
            }
            catch (Exception ex)
            {
                var n = ex.Message;
            }
        }

        /// <summary>
        /// With text present, the list shows hospitals whose lowercased HospitalName contains the
        /// lowercased search text. For example, "CITY" matches "North City Clinic". Clearing the
        /// box restores the full list.
        /// </summary>
        private async void txtSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if ((searchHospitalPageVM.AllHospitalList != null) && (searchHospitalPageVM.AllHospitalList.Count != 0))
                {
                    // Both branches run the same code, so the language setting does not change
                    // which hospitals match.
                    if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                    {
                        if (string.IsNullOrEmpty(e.NewTextValue))
                        {
                            AllHospitalList.ItemsSource = searchHospitalPageVM.AllHospitalList;
                        }
                        else
                        {
                            searchHospitalPageVM.LabelSearchName = txtSearch.Text;
                            // Where is deferred. The filter runs when the list view enumerates
                            // ItemsSource, reading LabelSearchName at that moment.
                            AllHospitalList.ItemsSource = searchHospitalPageVM.AllHospitalList.Where(x => x.HospitalName.ToLower().Contains(searchHospitalPageVM.LabelSearchName.ToLower()));
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(e.NewTextValue))
                        {
                            AllHospitalList.ItemsSource = searchHospitalPageVM.AllHospitalList;
                        }
                        else
                        {
                            searchHospitalPageVM.LabelSearchName = txtSearch.Text;
                            AllHospitalList.ItemsSource = searchHospitalPageVM.AllHospitalList.Where(x => x.HospitalName.ToLower().Contains(searchHospitalPageVM.LabelSearchName.ToLower()));
                        }
                    }

                }
            }
            catch (Exception ex)
            {

            }

        }
    }
}
