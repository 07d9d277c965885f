/*
 * View model for an attachment page: it holds a photo path and two image collections that raise
 * change notifications for data binding, and its back and continue commands pop the page through
 * the navigation object passed to the constructor. OpenGallery checks photo permission, requests
 * it if needed, then lets the user pick a photo and stores its file path. Continue differs from
 * back only in clearing a shared flag in Constants first.
 */
using System;
using LORVORIX.MobileCustomer.Common;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Helpers;
using Acr.UserDialogs;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    public class AttachmentPageVM : BaseViewModel
    {
        private string _AttachmentPhoto;
        private ObservableCollection<AttachmentImageList> _AttachmentPictureList;
        private ObservableCollection<NewAttachmentImageList> _NewIdAttachmentList;

        public AttachmentPageVM(INavigation _Nav) : base(null)
        {
            // Both commands pop pages through this navigation object.
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            ContinueCommand = new DelegateCommand(ExecuteContinueCommand);
        }

        #region Properties

        public string AttachmentPhoto
        {
            get
            {
                return _AttachmentPhoto;
            }
            set
            {
                // Setting the same path again raises no notification, so bindings refresh only on
                // a real change.
                if (_AttachmentPhoto != value)
                {
                    _AttachmentPhoto = value;
                    OnPropertyChanged("AttachmentPhoto");
                }
            }
        }

        public ObservableCollection<AttachmentImageList> AttachmentPictureList
        {
            get
            {
                return _AttachmentPictureList;
            }
            set
            {
                // The comparison is by reference; adding or removing items is reported by the
                // collection itself, not by this setter.
                if (_AttachmentPictureList != value)
                {
                    _AttachmentPictureList = value;
                    OnPropertyChanged("AttachmentPictureList");
                }
            }
        }

        public ObservableCollection<NewAttachmentImageList> NewIdAttachmentList
        {
            get
            {
                return _NewIdAttachmentList;
            }
            set
            {
                if (_NewIdAttachmentList != value)
                {
                    _NewIdAttachmentList = value;
                    OnPropertyChanged("NewIdAttachmentList");
                }
            }
        }

        public DelegateCommand BackCommand { get; }
        public DelegateCommand ContinueCommand { get; }
        public DelegateCommand OpenCameraCommand { get; }
        public DelegateCommand OpenGalleryCommand { get; }

        #endregion

        /// <summary>
        /// Whether permission is denied, picking is unsupported, the pick is cancelled or an
        /// exception is thrown, the loading dialog is hidden before returning.
        /// </summary>
        public async Task OpenGallery()
        {
            try
            {
                var status = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Photos);
                // Permission is requested only when not already granted, and the request result
                // replaces status so the check below sees the user's answer.
                if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                {
                    var results = await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync(Plugin.Permissions.Abstractions.Permission.Photos);
                    status = results[Plugin.Permissions.Abstractions.Permission.Photos];
                }

                // When permission is still not granted, picking is skipped and control falls
                // through to hiding the dialog.
                if (status == Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                {
                    if (!Plugin.Media.CrossMedia.Current.IsPickPhotoSupported)
                    {
                        UserDialogs.Instance.HideLoading();
                        return;
                    }
                    var file = await Plugin.Media.CrossMedia.Current.PickPhotoAsync(new Plugin.Media.Abstractions.PickMediaOptions
                    {
                        SaveMetaData = false
                    });

                    // A cancelled pick yields null and returns early, leaving AttachmentPhoto
                    // unchanged.
                    if (file == null)
                    {
                        UserDialogs.Instance.HideLoading();
                        return;
                    }

                    // Only the file path is kept, not the file stream returned by the picker.
                    AttachmentPhoto = file.Path;
                }
                UserDialogs.Instance.HideLoading();
            }
            catch (Exception )
            {
                UserDialogs.Instance.HideLoading();
            }
        }
        /// <summary>
        /// The handler is async void because DelegateCommand takes a void callback, so any
        /// exception from PopAsync is not returned to the caller.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        private async void ExecuteContinueCommand(object obj)
        {
            // The flag is cleared before popping, so anything that reads it after the page closes
            // sees false; the back command leaves it unchanged.
            Constants.IsNewAttatchment = false;
            await Navigation.PopAsync();
        }
    }
}
