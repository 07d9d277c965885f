/*
 * Backs a document download screen. The view model fetches the document list through the inherited
 * _businessCode, publishes it as AllDocumentList, and toggles Showloading around the request.
 * GetDocument checks connectivity first, runs the API call on a background task, and sends the
 * success result back to the main thread before the collection is replaced. The constructor stores
 * the navigation object, which BackCommand uses to pop the page. A separate page shows a given PDF
 * address and uses different viewer properties on Android than on other platforms.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Resources;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.DownloadDocument
{
    public class DocumentsList
    {
        public string Document { get; set; }
    }

    public class DownloadDocumentPageVM : BaseViewModel
    {
        public IEventTracker eventTracker;
        /// <summary>
        /// Passes null to the base constructor, so navigation comes only from _Nav. The event
        /// tracker is resolved as the global dependency instance.
        /// </summary>
        public DownloadDocumentPageVM(INavigation _Nav)
            : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            eventTracker = DependencyService.Get<IEventTracker>(DependencyFetchTarget.GlobalInstance);
        }
        #region Properties 
        private string _SelectedDocument;
        public string SelectedDocument
        {
            get { return _SelectedDocument; }
            set
            {
                // PropertyChanged is raised only when the value actually differs, so assigning the
                // same string again causes no UI update.
                if (_SelectedDocument != value)
                {
                    _SelectedDocument = value;
                    OnPropertyChanged("SelectedDocument");
                }
            }
        }

        private ObservableCollection<DocumentModel> _AllDocumentList;
        public ObservableCollection<DocumentModel> AllDocumentList
        {
            get { return _AllDocumentList; }
            set
            {
                if (_AllDocumentList != value)
                {
                    _AllDocumentList = value;
                    OnPropertyChanged("AllDocumentList");
                }
            }
        }

        private bool _Showloading;
        public bool Showloading
        {
            get { return _Showloading; }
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
        /// Picks the loading animation by language: the exact value "Thai" gives the Thai gif, and
        /// any other value, including null, gives the English one.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                if (Settings.GeneralSelectedLanguage == "Thai") { return "showloading_th.gif"; }
                else { return "showloading_en.gif"; }
            }
        }

        #endregion

        #region Command
        public DelegateCommand BackCommand { get; }
        #endregion

        #region Methods
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }
        #endregion

        #region Get Request API (Main)
        /// <summary>
        /// Showloading is set at the start and cleared when there is no network, when the error
        /// callback fires, when an exception is caught, or once a list arrives.
        /// </summary>
        public async Task GetDocument()
        {
            try
            {
                Showloading = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    // The API call runs on a thread-pool task. ConfigureAwait(false) means code
                    // after this await does not resume on the UI thread.
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.GetDocumentApi((resObj) =>
                            {
                                // The collection swap and the property changes are posted to the
                                // main thread because bound UI reacts to them.
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    try
                                    {
                                        var requestList = resObj as ObservableCollection<DocumentModel>;
                                        if (requestList != null)
                                        {
                                            // Copies the result into a new collection, so bindings
                                            // see a fresh instance and receive one AllDocumentList
                                            // change notification.
                                            AllDocumentList = new ObservableCollection<DocumentModel>(requestList);
                                            Showloading = false;
                                        }

                                    }
                                    catch (Exception)
                                    { Showloading = false; }


                                });
                            }, (objj) =>
                            {
                                // Error callback: it only clears the loading flag and shows the
                                // user no message.
                                Showloading = false;
                            });
                        }
                    }).ConfigureAwait(false);
                }

                else
                {
                    Showloading = false;

                    // This alert is awaited, so the method returns only after the user dismisses
                    // it.
                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                    return;
                }
            }
            catch (Exception)
            {
                Showloading = false;
                // This alert is not awaited. It appears for any exception thrown while checking
                // connectivity or starting the request.
                Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                return;
            }
        }

        #endregion
    }

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OpenPdfInWebview : ContentPage
    {
        /// <summary>
        /// On Android the address goes to Uri with IsPdf set to true; on other platforms it goes to
        /// Source. Either assignment runs on the main thread after InitializeComponent.
        /// </summary>
        public OpenPdfInWebview(string _pdf)
        {
            InitializeComponent();
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (Device.RuntimePlatform == "Android")
                {
                    pdf.Uri = _pdf;
                    pdf.IsPdf = true;
                }
                else { pdf.Source = _pdf; }
            });
        }
    }
}
