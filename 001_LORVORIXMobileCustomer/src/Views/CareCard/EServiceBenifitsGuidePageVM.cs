/*
 * Backs a guide page that fetches one PDF link from the e-services API and lets the user share it
 * or open it outside the app. GetEServices shows a loading dialog and, when a connection exists,
 * calls the API off the caller's thread. The API result is written to PdfFile on the main thread,
 * which raises PropertyChanged for bindings. The share and download commands both read PdfFile, so
 * they act on whatever value the last successful fetch left, or on null before one. The back
 * command pops the page from the navigation object passed to the constructor.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Models;
using Plugin.Connectivity;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    /// <summary>
    /// Plain property bag for one slide indicator; it raises no change notifications, so editing an
    /// item already in a list is not pushed to bindings.
    /// </summary>
    public class IndicatorImageModel
    {
        public bool IsCurrent { get; set; }
        public bool IsNotCurrent { get; set; }
        public string Id { get; set; }
        public string IndicatorImage { get; set; }
        public double ImageOpacity { get; set; }
        public bool IsIndicator { get; set; }
    }
    public class EServiceBenifitsGuidePageVM : BaseViewModel
    {

        /// <summary>
        /// The base constructor receives null; both collections are created here so bindings start
        /// with empty lists rather than null.
        /// </summary>
        public EServiceBenifitsGuidePageVM(INavigation _Nav) : base(null)
        {
            this.Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            ShareCommand = new DelegateCommand(ShareCommandCommandAsync);
            DownloadCommand = new DelegateCommand(DownloadCommandAsync);
            BannerImage = new ObservableCollection<BannerImageList>();
            IndicatorList = new ObservableCollection<IndicatorImageModel>();



        }

        #region Objects and Properties
        public DelegateCommand BackCommand { get; }

        public DelegateCommand DownloadCommand { get; }
        public DelegateCommand ShareCommand { get; }



        private ObservableCollection<BannerImageList> _BannerImage;
        public ObservableCollection<BannerImageList> BannerImage
        {
            get { return this._BannerImage; }
            set
            {
                // Notifies only when a different collection is assigned; adding or removing items
                // is reported by the ObservableCollection itself.
                if (this._BannerImage != value)
                {
                    this._BannerImage = value;
                    OnPropertyChanged("BannerImage");
                }
            }
        }

        private ObservableCollection<IndicatorImageModel> _IndicatorList;
        public ObservableCollection<IndicatorImageModel> IndicatorList
        {
            get { return this._IndicatorList; }
            set
            {
                if (this._IndicatorList != value)
                {
                    this._IndicatorList = value;
                    OnPropertyChanged("IndicatorList");
                }
            }
        }

        private double _slidePosition;
        public double SlidePosition
        {
            get { return this._slidePosition; }
            set
            {
                // Exact double comparison, so only a changed position raises SlidePosition.
                if (_slidePosition != value)
                {
                    this._slidePosition = value;
                    OnPropertyChanged("SlidePosition");
                }
            }
        }


        private string _PdfFile;
        public string PdfFile
        {
            get { return this._PdfFile; }
            set
            {
                if (this._PdfFile != value)
                {
                    this._PdfFile = value;
                    OnPropertyChanged("PdfFile");
                }
            }
        }
        #endregion


        #region API Functions
        /// <summary>
        /// Completes once the API call started inside Task.Run finishes; PdfFile is set later on
        /// the main thread, so callers cannot rely on it being set when this returns.
        /// </summary>
        public async Task GetEServices()
        {
            try
            {
                UserDialogs.Instance.ShowLoading();
                if (CrossConnectivity.Current.IsConnected)
                {
                    // ConfigureAwait(false) lets the continuation run off the UI thread, which is
                    // why the success callback marshals its UI work through
                    // BeginInvokeOnMainThread.
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                            await _businessCode.GetEServicesApi(async (resObj) =>
                            {
                                try
                                {
                                    // If resObj is not an EServiceResponseModel, the as cast
                                    // yields null and reading content throws; the catch below then
                                    // only hides the loading dialog.
                                    var requestList = (resObj as LORVORIX.MobileCustomer.Models.EServiceResponseModel).content;
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        // A null content object is treated as a failed call: hide
                                        // the loading dialog and show a generic alert instead of
                                        // setting PdfFile.
                                        if (requestList != null)
                                        {
                                            PdfFile = requestList.urlFile;
                                            UserDialogs.Instance.HideLoading();
                                        }
                                        else
                                        {
                                            UserDialogs.Instance.HideLoading();
                                            UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                                        }
                                    });
                                }
                                catch (Exception)
                                {
                                    UserDialog.HideLoading();
                                }
                            }, (objj) =>
                            {
                                // The failure callback only hides the loading dialog and shows no
                                // alert.
                                UserDialog.HideLoading();
                            });
                    }).ConfigureAwait(false);
                }
                else
                {
                    // Offline path: the loading dialog is hidden before the awaited alert, so the
                    // two are not shown together.
                    UserDialogs.Instance.Loading().Hide();
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }
        #endregion

        async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }
        void ShareCommandCommandAsync(object obj)
        {
            // Before a successful fetch this is null, and the share is passed a null Url.
            var url = PdfFile;

            CrossShare.Current.Share(new ShareMessage
            {
                Title = "Share",
                Url = url
            }, null);
        }
        async void DownloadCommandAsync(object obj)
        {
            var url = PdfFile;


            try
            {
                // A null or malformed PdfFile makes the Uri constructor throw; that exception and
                // any launch failure are caught and ignored, so the command then does nothing
                // visible.
                await LauncherExtension.Launcher(new Uri(url));
            }
            catch { }
        }
    }
}
