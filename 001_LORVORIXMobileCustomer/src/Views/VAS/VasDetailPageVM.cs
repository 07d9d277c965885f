/*
 * Holds the state and commands for a VAS detail page. Bindable properties hold the service record,
 * its attachments, title, detail text and a contact number, and the loading and has-file flags.
 * Three commands drive the page: back pops it, download pushes an EServiceBenifitsGuidePage for
 * the selected file's URL, and contact opens the phone dialer with the stored number. Each command
 * checks and toggles the shared FlagClick flag, so a second tap is ignored while the first is
 * still running. GetAdditionalServicesAsync raises the loading indicator and checks connectivity
 * before its background work.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.CareCard;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.VAS
{
    public class VasDetailPageVM : BaseViewModel
    {
        /// <summary>
        /// Navigation is stored before the commands are built, because the back and download
        /// handlers push or pop through it.
        /// </summary>
        public VasDetailPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(ExecuteBackCommandAsync);
            DownloadCommand = new DelegateCommand(ExecuteDownloadCommandAsync);
            ContactCommand = new DelegateCommand(ExecuteContactCommandAsync);
        }

        VasReponseModel _ServiceData;
        /// <summary>
        /// Like the other settable properties below, the setter compares against the backing field
        /// first, so assigning the same value again raises no PropertyChanged event.
        /// </summary>
        public VasReponseModel ServiceData
        {
            set
            {
                if (_ServiceData != value)
                {
                    _ServiceData = value;
                    OnPropertyChanged("ServiceData");
                }
            }
            get
            {
                return _ServiceData;
            }
        }

        ObservableCollection<FilesAttachmentModel> _ImageShowCollection;
        public ObservableCollection<FilesAttachmentModel> ImageShowCollection
        {
            set
            {
                if (_ImageShowCollection != value)
                {
                    _ImageShowCollection = value;
                    OnPropertyChanged("ImageShowCollection");
                }
            }
            get
            {
                return _ImageShowCollection;
            }
        }

        FilesAttachmentModel _FileShow;
        public FilesAttachmentModel FileShow
        {
            set
            {
                if (_FileShow != value)
                {
                    _FileShow = value;
                    OnPropertyChanged("FileShow");
                }
            }
            get
            {
                return _FileShow;
            }
        }

        string _TitleShow;
        public string TitleShow
        {
            set
            {
                if (_TitleShow != value)
                {
                    _TitleShow = value;
                    OnPropertyChanged("TitleShow");
                }
            }
            get
            {
                return _TitleShow;
            }
        }
        string _DetailShow;
        public string DetailShow
        {
            set
            {
                if (_DetailShow != value)
                {
                    _DetailShow = value;
                    OnPropertyChanged("DetailShow");
                }
            }
            get
            {
                return _DetailShow;
            }
        }

        string _Contact;
        public string Contact
        {
            set
            {
                if (_Contact != value)
                {
                    _Contact = value;
                    OnPropertyChanged("Contact");
                }
            }
            get
            {
                return _Contact;
            }
        }

        bool _Showloading;
        public bool Showloading
        {
            set
            {
                if (_Showloading != value)
                {
                    _Showloading = value;
                    OnPropertyChanged("Showloading");
                }
            }
            get
            {
                return _Showloading;
            }
        }
        /// <summary>
        /// This value is computed on each read and has no setter, so it never raises a change
        /// notification. Any language setting other than "Thai" falls back to the English
        /// animation.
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
        bool _HasFile;
        public bool HasFile
        {
            set
            {
                if (_HasFile != value)
                {
                    _HasFile = value;
                    OnPropertyChanged("HasFile");
                }
            }
            get
            {
                return _HasFile;
            }
        }
        #region DelegateComannd
        public DelegateCommand BackCommand { get; }
        public DelegateCommand DownloadCommand { get; }
        public DelegateCommand ContactCommand { get; }

        /// <summary>
        /// FlagClick is cleared before the await and set again afterwards, so taps that arrive
        /// while the pop is still pending find it false and do nothing.
        /// </summary>
        private async void ExecuteBackCommandAsync(object obj)
        {
            if (FlagClick)
            {
                FlagClick = false;
                await Navigation.PopAsync(false);
                FlagClick = true;
            }
        }
        private async void ExecuteDownloadCommandAsync(object obj)
        {
            if (FlagClick)
            {
                FlagClick = false;
                // FileShow is read when the command is tapped, so it must be assigned before this
                // command runs.
                await Navigation.PushAsync(new EServiceBenifitsGuidePage(FileShow.Url));
                FlagClick = true;
            }
        }
        private async void ExecuteContactCommandAsync(object obj)
        {
            if (FlagClick)
            {
                FlagClick = false;
                // A null Contact, or text that cannot form a Uri, throws inside this block and
                // lands in the catch, which shows an alert. FlagClick is restored on both paths.
                try
                {
                    // Hyphens are stripped so the dialer gets a plain number. For example,
                    // "02-123-4567" becomes the Uri "tel:021234567".
                    var ContactPhone = Contact.Replace("-", "");
                    LauncherExtension.Launcher(new Uri($"tel:{ContactPhone}"));
                }
                catch
                {
                    await UserDialogs.Instance.AlertAsync("Something went wrong please try again.", "Alert", "OK");
                }
                FlagClick = true;
            }
        }
        #endregion


        public async Task GetAdditionalServicesAsync()
        {
            try
            {
                Showloading = true;

                // The background work runs only when a connection is reported. With no connection
                // the user gets an alert, and Showloading is left as set above.
                if (CrossConnectivity.Current.IsConnected)
                {
                    // The body runs on a thread-pool thread and clears Showloading only when
                    // _businessCode is non-null. Because of ConfigureAwait(false), anything after
                    // this await may resume off the UI thread.
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            Showloading = false;
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception)
            {
                // Any exception from the connectivity check, the background work or the alert ends
                // here. It is reported with a non-awaited alert instead of propagating to the
                // caller.
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }

        }
    }
}
