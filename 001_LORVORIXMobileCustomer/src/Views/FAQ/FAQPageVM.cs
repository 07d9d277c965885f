/*
 * View model for an FAQ page that loads FAQ categories from the business layer and shows the first
 * category's entries. GetFAQList sets Showloading, checks connectivity, then calls
 * _businessCode.GetFaqApi on a background task with a success callback and a failure callback. The
 * success callback switches to the main thread before it fills AllFaqList and TempFaqList, because
 * both are bound to the view. Showloading is cleared on an empty result, on the failure callback
 * and when an exception is caught. BackCommand pops the page from the navigation stack passed to
 * the constructor.
 */
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using Plugin.Connectivity;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.FAQ
{
    public class FAQPageVM : BaseViewModel
    {
        ObservableCollection<FaqModel> _AllFaqList;
        ObservableCollection<FaqSubModel> _TempFaqList;
        bool _Showloading;

        public FAQPageVM(INavigation _Nav) :
            base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);

        }

        public ObservableCollection<FaqModel> AllFaqList
        {
            get { return _AllFaqList; }
            set
            {
                if (_AllFaqList != value)
                {
                    _AllFaqList = value;
                    OnPropertyChanged("AllFaqList");
                }
            }
        }

        public ObservableCollection<FaqSubModel> TempFaqList
        {
            get { return _TempFaqList; }
            set
            {
                if (_TempFaqList != value)
                {
                    _TempFaqList = value;
                    OnPropertyChanged("TempFaqList");
                }
            }
        }

        public bool Showloading
        {
            get
            {
                return _Showloading;
            }
            set
            {
                if (_Showloading != value)
                {
                    _Showloading = value;
                    OnPropertyChanged("Showloading");
                }
            }
        }

        /// <summary>
        /// Chooses the Thai loading animation only when the stored language is exactly "Thai"; any
        /// other value gets the English one. It is read on each get, and no change notification is
        /// raised for it here.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    return "showloading_th.gif";
                }
                else
                {
                    return "showloading_en.gif";
                }
            }
        }

        public DelegateCommand BackCommand { get; }


        public async Task GetFAQList()
        {
            try
            {
                Showloading = true;

                // When offline, the API is never called; the user only gets an alert.
                if (CrossConnectivity.Current.IsConnected)
                {
                    // Task.Run keeps the API call off the UI thread.
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.GetFaqApi(async (resObj) =>
                            {

                                try
                                {
                                    // The callback can arrive on a background thread, so bound
                                    // properties are only changed on the main thread.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        try
                                        {
                                            // The `as` cast gives null for any other result type,
                                            // so Count throws and the catch below clears the
                                            // loading flag.
                                            var requestList = (resObj as ObservableCollection<FaqModel>);
                                            if (requestList.Count > 0)
                                            {
                                                // Copies the items into a new collection, so
                                                // AllFaqList is not the same collection instance
                                                // that the callback received.
                                                var sampleList = new ObservableCollection<FaqModel>(requestList);
                                                AllFaqList = sampleList;

                                                // The first category starts out as the selected one:
                                                // its header gets the highlight color and its Sub
                                                // entries fill TempFaqList.
                                                AllFaqList[0].HeaderBGColors = Color.FromHex("#150F96");

                                                TempFaqList = new ObservableCollection<FaqSubModel>(AllFaqList[0].Sub);
                                                Showloading = false;
                                            }
                                            else
                                            {
                                                // An empty result is treated like a failure.
                                                Showloading = false;
                                                Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Showloading = false;
                                            Debug.WriteLine($"Exception |{ex.Message}| \n\n{ex.StackTrace}");
                                        }
                                    });
                                }
                                catch (Exception ex)
                                {
                                    // This catch only covers scheduling the main-thread work,
                                    // because the lambda above runs later.
                                    Showloading = false;
                                    Debug.WriteLine($"Exception |{ex.Message}| \n\n{ex.StackTrace}");
                                }
                            },
                        (objj) =>
                        {

                            // The failure callback only hides the loading indicator and shows no
                            // message.
                            Showloading = false;
                        });
                        }


                    }).ConfigureAwait(false);



                }
                else
                {
                    Showloading = false;
                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception)
            {
                // Catches errors from the connectivity check and from the awaited background task.
                Showloading = false;
                Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        /// <summary>
        /// Goes back one page on the stored Navigation; the command parameter is ignored.
        /// </summary>
        async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

    }

}
