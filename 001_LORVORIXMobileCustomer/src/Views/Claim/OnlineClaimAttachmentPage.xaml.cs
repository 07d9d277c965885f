/*
 * Lets the user attach photos to one of six claim document categories, picked by the shared string
 * Constants.AttatchmentTyape, either by taking a picture or by choosing one from the gallery, and
 * remove them again with a cross tap. Each category is held twice. A static collection in
 * Constants outlives the page and is copied into the view model's ObservableCollection every time
 * the page appears. That view-model collection is what the list view LvAttachment shows.
 * CameraOpen and GalaryOpen take the same path on the UI thread: permission check, capture or
 * pick, read and resize through IMediaService, base64 encoding, a total-size check in CalFileSize,
 * then a per-category count cap before one item instance is added to both collections.
 * ImgCross_Tapped undoes an add by removing that instance from both collections, and switches to
 * the empty layout when none are left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interface;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ViewModels;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using Image = Xamarin.Forms.Image;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnlineClaimAttachmentPage : ContentPage
    {
        /// <summary>
        /// View model set as the page's BindingContext. Its six category collections are rebuilt
        /// from Constants in OnAppearing and are the collections LvAttachment displays. It is
        /// created once in the constructor and never replaced, so every handler below works on the
        /// same instance.
        /// </summary>
        protected OnlineClaimAttachmentPageVM onlineClaimAttachmentPageVM;
        public ClaimSubmissionPageTwoVM claimSubmissionPageTwoVM;

        /// <summary>
        /// The view model is built with this page's Navigation before BindingContext is assigned,
        /// so XAML bindings resolve against it from the start. SetUseSafeArea keeps the page
        /// content inside the iOS safe area.
        /// </summary>
        public OnlineClaimAttachmentPage()
        {
            InitializeComponent();
            onlineClaimAttachmentPageVM = new OnlineClaimAttachmentPageVM(Navigation);
            BindingContext = onlineClaimAttachmentPageVM;
            On<iOS>().SetUseSafeArea(true);
        }

        /// <summary>
        /// Async void UI handler. CameraOpen finishes as soon as its work is queued with
        /// Device.BeginInvokeOnMainThread, so this await does not wait for the photo to be taken or
        /// processed.
        /// </summary>
        async void Camera_Tapped(System.Object sender, System.EventArgs e)
        {
            
            await CameraOpen();
        }

        /// <summary>
        /// Gallery counterpart of Camera_Tapped. As with the camera, the awaited task completes
        /// once the picking work is queued on the main thread, not when the image has been added.
        /// </summary>
        async void Gallery_Tapped(System.Object sender, System.EventArgs e)
        {
            await GalaryOpen();
        }

        /// <summary>
        /// Runs each time the page becomes visible, so the view-model collections are rebuilt from
        /// the static Constants lists on every appearance rather than once in the constructor.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Each new ObservableCollection is a separate collection object holding the same item
            // references as its Constants list, so later Add and Remove calls must be made on both
            // to keep them in step. The ObservableCollection constructor throws
            // ArgumentNullException for a null source, so all six Constants lists must be non-null
            // before the page appears.
            onlineClaimAttachmentPageVM.BankaccoutPageList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(Constants.BankaccoutPageList);

            onlineClaimAttachmentPageVM.IDCardImageListPictureList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(Constants.iDCardImageListPictureList);
            
            onlineClaimAttachmentPageVM.MedicalCertificateList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(Constants.medicalList);
            
            onlineClaimAttachmentPageVM.ReceiptList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(Constants.recieptList);
            
            onlineClaimAttachmentPageVM.ClaimFormList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(Constants.claimFormList);
            
            onlineClaimAttachmentPageVM.OtherDocList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(Constants.otherDocList);

            // Chooses which category the single list view shows. The comparison is exact and
            // case-sensitive, and a value matching none of the six names leaves ItemsSource as it
            // was.
            if (Constants.AttatchmentTyape == "IdCard")
            {
                LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.IDCardImageListPictureList;
            }
            else if(Constants.AttatchmentTyape == "MedicalCertificate")
            {
                LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.MedicalCertificateList;
            }
            else if (Constants.AttatchmentTyape == "Receipt")
            {
                LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.ReceiptList;
            }
            else if (Constants.AttatchmentTyape == "ClaimForm")
            {
                LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.ClaimFormList;
            }
            else if (Constants.AttatchmentTyape == "OtherDocument")
            {
                LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.OtherDocList;
            }
            else if (Constants.AttatchmentTyape == "BankAccountPage")
            {
                LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.BankaccoutPageList;
            }

            // This only turns the attachment grid and the continue button on. An empty list hides
            // nothing here, so the hidden state comes from elsewhere, for example ImgCross_Tapped
            // after the last removal.
            if (LvAttachment.ItemsSource.Count() > 0)
            {
                GrdAttachment.IsVisible = true;
                BtnContinue.IsVisible = true;
            }
        }


        /// <summary>
        /// All work runs inside a main-thread callback because it toggles views and shows dialogs.
        /// The try/catch sits inside the lambda because an async lambda passed as an Action is
        /// async void, and its exceptions would not surface to this method.
        /// </summary>
        public async Task CameraOpen()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {

                    // The status is checked first, and the user is only prompted when it is not
                    // already granted, so someone who allowed camera access earlier sees no
                    // dialog. RequestPermissionsAsync returns a dictionary keyed by permission,
                    // indexed here with Camera to read the one result.
                    var status = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Camera);
                    if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                    {
                        status = (await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync(new[] { Plugin.Permissions.Abstractions.Permission.Camera }))[Plugin.Permissions.Abstractions.Permission.Camera];
                    }

                    // Any status other than Granted skips the capture and processing block
                    // entirely.
                    if (status == Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                    {
                        // A missing camera ends the attempt with an alert before the overlay is
                        // shown, so nothing needs hiding on this return.
                        if (!CrossMedia.Current.IsCameraAvailable)
                        {
                            Acr.UserDialogs.UserDialogs.Instance.Alert("No camera avaialble.", null, "OK");
                            return;
                        }
                        
                        // This shows the loading overlay during capture and processing. It must be
                        // hidden on every exit: cancel at line 287, and success at line 309. On an
                        // exception, the catch block hides it and shows an alert.
                        SecondGrd.IsVisible = true;
                        
                        // Asks for a full-size JPEG at quality 100 with no rotation and no saved
                        // metadata. The file goes into a Sample directory under a name built from
                        // Utils.GenerateCode, so repeated captures get distinct names whenever
                        // that code differs.
                        MediaFile file = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                        {
                            Directory = "Sample",
                            Name = "Attachment_" + Utils.GenerateCode().ToString() + ".jpg",
                            CompressionQuality = 100,
                            PhotoSize = Plugin.Media.Abstractions.PhotoSize.Full,
                            CustomPhotoSize = 100,
                            RotateImage = false,
                            SaveMetaData = false
                        });

                        // A null result means the user left the camera without taking a picture.
                        // The overlay has to be hidden here, because this return skips the later
                        // hide.
                        if (file == null)
                        {
                            SecondGrd.IsVisible = false;
                            return;
                        }

                        String _path = file.Path;
                        string _Name = string.Empty;

                        if (_path != null)
                        {
                            // The display name is the last '/'-separated segment of the path. For
                            // example, a path ending in /Sample/Attachment_42.jpg gives
                            // Attachment_42.jpg. Split always returns at least one element, so
                            // index _lenth - 1 is valid, and a path with no '/' is used whole.
                            var _file = _path.Split('/');
                            var _lenth = _file.Length;
                            _Name = _file[_lenth - 1];
                        }

                        // Also records the path in the shared Constants.ProfileImg. Nothing else
                        // on this page reads it.
                        Constants.ProfileImg = file.Path;

                        // Reads the captured file as bytes, then passes them through the platform
                        // IMediaService's CustomResizeImage. The resized bytes, not the original
                        // file, are what get base64-encoded, counted by CalFileSize and stored on
                        // the item.
                        byte[] result = await DependencyService.Get<IMediaService>().GetMediaInBytes(file.Path);

                        byte[] newimage = await DependencyService.Get<IMediaService>().CustomResizeImage(result);

                        // Base64 turns every 3 bytes into 4 characters, so the string is about a
                        // third larger than the data. That is why CalFileSize decodes back to
                        // bytes before summing.
                        var attatchmentBase64 = Convert.ToBase64String(newimage);

                        // Hidden before the category blocks, so the overlay is already gone when
                        // CalFileSize or the count cap raises an alert.
                        SecondGrd.IsVisible = false;

                        // Each of the six blocks tests Constants.AttatchmentTyape against a
                        // different name, so for one value only its own block runs. Every block
                        // does the size check first and the count cap second, so a file can be
                        // refused for size even when the list is already full.
                        if (Constants.AttatchmentTyape == "IdCard")
                        {
                            // CalFileSize shows its own oversize alert and returns false. In that
                            // case nothing is added and the list view is not rebound.
                            if (await CalFileSize(attatchmentBase64))
                            {
                                // The view-model list is null only when OnAppearing has not filled
                                // it. In that case the view-model and Constants lists are both
                                // created from a one-item List, as two separate collections
                                // sharing the same item.
                                if (onlineClaimAttachmentPageVM.IDCardImageListPictureList == null)
                                {
                                    List<OnlineClaimImageList> onlineClaimImageListsIDCardpicture = new List<OnlineClaimImageList>();

                                    OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                    onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                    onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;
                                    onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;
                                    onlineClaimImageListsIDCardpicture.Add(onlineClaimImageListsIDCardpictureitem);

                                    onlineClaimAttachmentPageVM.IDCardImageListPictureList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);
                                    Constants.iDCardImageListPictureList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);
                                }
                                else if (Constants.iDCardImageListPictureList.Count < 5)
                                {

                                    // The cap of five is read from the Constants copy, which holds
                                    // the same items as the view-model list while both are kept in
                                    // step. With four ID card images attached, Count is 4 and this
                                    // fifth one is accepted; a sixth gets the maximum-of-5 alert.
                                    OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                    onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                    onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;
                                    onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;

                                    // The same item instance goes into both collections.
                                    // ImgCross_Tapped relies on this: it removes the item by
                                    // reference from Constants and by index from the view model.
                                    onlineClaimAttachmentPageVM.IDCardImageListPictureList.Add(onlineClaimImageListsIDCardpictureitem);
                                    Constants.iDCardImageListPictureList.Add(onlineClaimImageListsIDCardpictureitem);
                                }
                                else
                                {
                                    // At the cap nothing is added, but the list view is still
                                    // rebound below, so the visible list stays as it was.
                                    Acr.UserDialogs.UserDialogs.Instance.Alert("You can attach a maximum of 5 files only.", "Alert", "Ok");
                                }
                                // Setting ItemsSource to null first forces the list view to
                                // rebuild even when the same collection instance is assigned
                                // again, since setting a bindable property to its current value
                                // raises no change. It also picks up a collection newly created in
                                // the null branch.
                                LvAttachment.ItemsSource = null;
                                LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.IDCardImageListPictureList;
                            }
                        }
                        // Same flow as the ID card block, applied to MedicalCertificateList and
                        // Constants.medicalList, with the same five-item cap.
                        if (Constants.AttatchmentTyape == "MedicalCertificate")
                        {
                            if (await CalFileSize(attatchmentBase64))
                            {
                                // As with ID cards, a null view-model list means both medical
                                // collections are started from a single-item List.
                                if (onlineClaimAttachmentPageVM.MedicalCertificateList == null)
                                {
                                    List<OnlineClaimImageList> onlineClaimImageListsIDCardpicture = new List<OnlineClaimImageList>();

                                    OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                    onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                    onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;
                                    onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;
                                    onlineClaimImageListsIDCardpicture.Add(onlineClaimImageListsIDCardpictureitem);

                                    onlineClaimAttachmentPageVM.MedicalCertificateList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);

                                    Constants.medicalList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);
                                }
                                else if (Constants.medicalList.Count < 5)
                                {
                                    // The cap counts Constants.medicalList, and then the one new
                                    // item is appended to both collections.
                                    OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                    onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                    onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;
                                    onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;

                                    onlineClaimAttachmentPageVM.MedicalCertificateList.Add(onlineClaimImageListsIDCardpictureitem);
                                    Constants.medicalList.Add(onlineClaimImageListsIDCardpictureitem);
                                }
                                else
                                {
                                    Acr.UserDialogs.UserDialogs.Instance.Alert("You can attach a maximum of 5 files only.", "Alert", "Ok");
                                }

                                // Rebinds to the medical list so the new or unchanged contents are
                                // redrawn.
                                LvAttachment.ItemsSource = null;
                                LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.MedicalCertificateList;
                            }
                        }
                        // Receipt images are stored in ReceiptList and Constants.recieptList,
                        // again with a cap of five.
                        if (Constants.AttatchmentTyape == "Receipt")
                        {
                            // The size check for a receipt sums all five non-bank categories, not
                            // only receipts, so ID cards, medical certificates, claim forms and
                            // other documents already attached all count toward the 15 MiB total.
                            if (await CalFileSize(attatchmentBase64))
                            {
                                if (onlineClaimAttachmentPageVM.ReceiptList == null)
                                {
                                    List<OnlineClaimImageList> onlineClaimImageListsIDCardpicture = new List<OnlineClaimImageList>();

                                    OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                    onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                    onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;
                                    onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;
                                    onlineClaimImageListsIDCardpicture.Add(onlineClaimImageListsIDCardpictureitem);

                                    // These are two distinct ObservableCollections built from the
                                    // same List, so a later add to one does not appear in the
                                    // other. That is why every add below is made twice.
                                    onlineClaimAttachmentPageVM.ReceiptList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);
                                    Constants.recieptList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);
                                }
                                else if(Constants.recieptList.Count < 5)
                                {
                                    // Appends to an existing receipt list while
                                    // Constants.recieptList holds fewer than five items.
                                    OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                    onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                    onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;
                                    onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;

                                    onlineClaimAttachmentPageVM.ReceiptList.Add(onlineClaimImageListsIDCardpictureitem);
                                    Constants.recieptList.Add(onlineClaimImageListsIDCardpictureitem);
                                }
                                else
                                {
                                    Acr.UserDialogs.UserDialogs.Instance.Alert("You can attach a maximum of 5 files only.", "Alert", "Ok");
                                }

                                // Rebinds to the receipt collection after any add or refusal.
                                LvAttachment.ItemsSource = null;
                                LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.ReceiptList;
                            }
                        }
                        // Claim-form images are held in ClaimFormList and Constants.claimFormList.
                        if (Constants.AttatchmentTyape == "ClaimForm")
                        {
                            // If the other four categories already hold 12 MiB of resized image
                            // bytes and this photo is 4 MiB, the 16 MiB total exceeds the 15 MiB
                            // limit, so the form is not added.
                            if (await CalFileSize(attatchmentBase64))
                            {
                                if (onlineClaimAttachmentPageVM.ClaimFormList == null)
                                {
                                    List<OnlineClaimImageList> onlineClaimImageListsIDCardpicture = new List<OnlineClaimImageList>();

                                    OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                    onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                    onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;
                                    onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;
                                    onlineClaimImageListsIDCardpicture.Add(onlineClaimImageListsIDCardpictureitem);

                                    onlineClaimAttachmentPageVM.ClaimFormList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);
                                    Constants.claimFormList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);
                                }
                                else if (Constants.claimFormList.Count < 5)
                                {
                                    // Accepts up to five claim-form images, counted from
                                    // Constants.claimFormList.
                                    OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                    onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                    onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;
                                    onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;

                                    onlineClaimAttachmentPageVM.ClaimFormList.Add(onlineClaimImageListsIDCardpictureitem);
                                    Constants.claimFormList.Add(onlineClaimImageListsIDCardpictureitem);
                                }
                                else
                                {
                                    Acr.UserDialogs.UserDialogs.Instance.Alert("You can attach a maximum of 5 files only.", "Alert", "Ok");
                                }

                                // Rebinds to the claim-form collection so the list view shows its
                                // current items.
                                LvAttachment.ItemsSource = null;
                                LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.ClaimFormList;
                            }
                        }
                        // Other documents, held in OtherDocList and Constants.otherDocList, are
                        // the last of the five categories sharing one size budget.
                        if (Constants.AttatchmentTyape == "OtherDocument")
                        {
                            if (await CalFileSize(attatchmentBase64))
                            {
                                if (onlineClaimAttachmentPageVM.OtherDocList == null)
                                {
                                    List<OnlineClaimImageList> onlineClaimImageListsIDCardpicture = new List<OnlineClaimImageList>();

                                    OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                    onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                    onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;
                                    onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;
                                    onlineClaimImageListsIDCardpicture.Add(onlineClaimImageListsIDCardpictureitem);

                                    onlineClaimAttachmentPageVM.OtherDocList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);
                                    Constants.otherDocList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);
                                }
                                else if (Constants.otherDocList.Count < 5)
                                {
                                    // Appends while Constants.otherDocList has fewer than five
                                    // entries; at five, the shared maximum-of-5 alert is shown
                                    // instead.
                                    OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                    onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                    onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;
                                    onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;

                                    onlineClaimAttachmentPageVM.OtherDocList.Add(onlineClaimImageListsIDCardpictureitem);
                                    Constants.otherDocList.Add(onlineClaimImageListsIDCardpictureitem);
                                }
                                else
                                {
                                    Acr.UserDialogs.UserDialogs.Instance.Alert("You can attach a maximum of 5 files only.", "Alert", "Ok");
                                }

                                // Rebinds to the other-documents collection.
                                LvAttachment.ItemsSource = null;
                                LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.OtherDocList;
                            }
                        }
                        // Bank-account images have their own size budget in CalFileSize, where
                        // only BankaccoutPageList is summed, and a cap of one item instead of
                        // five.
                        if (Constants.AttatchmentTyape == "BankAccountPage")
                        {
                            if (await CalFileSize(attatchmentBase64))
                            {
                                if (onlineClaimAttachmentPageVM.OtherDocList == null)
                                {
                                    List<OnlineClaimImageList> onlineClaimImageListsIDCardpicture = new List<OnlineClaimImageList>();

                                    OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                    onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                    onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;
                                    onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;
                                    onlineClaimImageListsIDCardpicture.Add(onlineClaimImageListsIDCardpictureitem);

                                    onlineClaimAttachmentPageVM.BankaccoutPageList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);
                                    Constants.BankaccoutPageList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);
                                }
                                else if (Constants.BankaccoutPageList.Count == 0 )
                                {
                                    // Only an empty Constants.BankaccoutPageList accepts a new
                                    // item, so at most one bank-account image is held. A second
                                    // attempt gets the one-file alert.
                                    OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                    onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                    onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                    onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;
                                    onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;

                                    onlineClaimAttachmentPageVM.BankaccoutPageList.Add(onlineClaimImageListsIDCardpictureitem);
                                    Constants.BankaccoutPageList.Add(onlineClaimImageListsIDCardpictureitem);
                                }
                                else
                                {
                                    Acr.UserDialogs.UserDialogs.Instance.Alert("You can attach 1 file only.", "Alert", "Ok");
                                }

                                // Rebinds to the bank-account collection.
                                LvAttachment.ItemsSource = null;
                                LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.BankaccoutPageList;
                            }
                        }
                        
                    }

                    // Reached by every path above that does not return, including a file refused
                    // for size or count. It switches the page to the layout for when attachments
                    // are present.
                    BtnContinue.IsVisible = true;
                    GrdNoAttachment.IsVisible = false;
                    GrdAttachment.IsVisible = true;
                    // Also dismisses any Acr.UserDialogs loading dialog that may be open.
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                }
                catch (Exception ex)
                {
                    // Any exception from permissions, capture, file reading, resizing, base64 work
                    // or the category updates ends up here. The overlay and any loading dialog are
                    // hidden and a generic alert is shown, so the page stays usable.
                    SecondGrd.IsVisible = false;
                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                    Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                }
            });
        }

        /// <summary>
        /// Gallery counterpart of CameraOpen. It uses the same main-thread lambda, permission
        /// pattern and category handling, but asks for the Photos permission and uses
        /// PickPhotoAsync, which sets no target directory or file name.
        /// </summary>
        public async Task GalaryOpen()
        {
            Device.BeginInvokeOnMainThread(async () =>
             {
                 try
                 {

                     // Checks Photos access first and prompts only when it is not yet granted,
                     // reading the single result from the returned dictionary.
                     var status = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Photos);
                     if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                     {
                         status = (await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync(new[] { Plugin.Permissions.Abstractions.Permission.Photos }))[Plugin.Permissions.Abstractions.Permission.Photos];
                     }

                     if (status == Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                     {
                         // When picking is not supported, the method returns silently, without the
                         // alert the camera path shows and before the overlay is shown.
                         if (!CrossMedia.Current.IsPickPhotoSupported)
                         {
                             return;
                         }
                         
                         // Shows the overlay for the time the picker is open and the image is
                         // processed. It is hidden again on cancel, after processing, and in the
                         // catch block.
                         SecondGrd.IsVisible = true;

                         // The picked image keeps the picker's own file path. The options ask for
                         // full size at quality 100 with no rotation or metadata.
                         MediaFile file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                         {
                             CompressionQuality = 100,
                             PhotoSize = PhotoSize.Full,
                             CustomPhotoSize = 100,
                             RotateImage = false,
                             SaveMetaData = false
                         }); ;

                         // Null means the picker was closed without a choice, so the overlay is
                         // hidden before returning.
                         if (file == null)
                         {
                             SecondGrd.IsVisible = false;
                             return;
                         }

                         String _path = file.Path;
                         string _Name = string.Empty;

                         if (_path != null)
                         {
                             // As in CameraOpen, the name is the text after the last '/', and a
                             // path without '/' is used whole.
                             var _file = _path.Split('/');
                             var _lenth = _file.Length;
                             _Name = _file[_lenth - 1];
                         }

                         Constants.ProfileImg = file.Path;

                         // Same read-then-resize pipeline as the camera path. Size limits apply to
                         // the resized bytes returned by CustomResizeImage.
                         byte[] result = await DependencyService.Get<IMediaService>().GetMediaInBytes(file.Path);


                         byte[] newimage = await DependencyService.Get<IMediaService>().CustomResizeImage(result);

                         var attatchmentBase64 = Convert.ToBase64String(newimage);

                         // The overlay is cleared before any size or count alert from the blocks
                         // below.
                         SecondGrd.IsVisible = false;

                         // ID card image from the gallery: size check against the shared
                         // five-category budget, then a cap of five.
                         if (Constants.AttatchmentTyape == "IdCard")
                         {
                             if (await CalFileSize(attatchmentBase64))
                             {
                                 // Starts both ID card collections from a one-item List when the
                                 // view-model list has not been created yet.
                                 if (onlineClaimAttachmentPageVM.IDCardImageListPictureList == null)
                                 {
                                     List<OnlineClaimImageList> onlineClaimImageListsIDCardpicture = new List<OnlineClaimImageList>();

                                     OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                     onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                     onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                     onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;
                                     onlineClaimImageListsIDCardpicture.Add(onlineClaimImageListsIDCardpictureitem);

                                     onlineClaimAttachmentPageVM.IDCardImageListPictureList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);

                                     Constants.iDCardImageListPictureList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);
                                 }
                                 else if (Constants.iDCardImageListPictureList.Count < 5)
                                 {
                                     OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                     onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                     onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                     onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;

                                     // The one item instance is added to both collections, which
                                     // keeps the by-reference and by-index removal in
                                     // ImgCross_Tapped working.
                                     onlineClaimAttachmentPageVM.IDCardImageListPictureList.Add(onlineClaimImageListsIDCardpictureitem);

                                     Constants.iDCardImageListPictureList.Add(onlineClaimImageListsIDCardpictureitem);
                                 }
                                 else
                                 {
                                     Acr.UserDialogs.UserDialogs.Instance.Alert("You can attach a maximum of 5 files only.", "Alert", "Ok");
                                 }
                                 // Rebinding through null makes the list view refresh even though
                                 // the collection instance is unchanged.
                                 LvAttachment.ItemsSource = null;
                                 LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.IDCardImageListPictureList;
                             }
                         }
                         // Medical certificate from the gallery, stored in MedicalCertificateList
                         // and Constants.medicalList.
                         if (Constants.AttatchmentTyape == "MedicalCertificate")
                         {
                             if (await CalFileSize(attatchmentBase64))
                             {
                                 if (onlineClaimAttachmentPageVM.MedicalCertificateList == null)
                                 {
                                     List<OnlineClaimImageList> onlineClaimImageListsIDCardpicture = new List<OnlineClaimImageList>();

                                     OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                     onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                     onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                     onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;
                                     onlineClaimImageListsIDCardpicture.Add(onlineClaimImageListsIDCardpictureitem);

                                     onlineClaimAttachmentPageVM.MedicalCertificateList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);

                                     Constants.medicalList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);
                                 }
                                 else if (Constants.medicalList.Count < 5)
                                 {
                                     // With fewer than five medical images in
                                     // Constants.medicalList, the new item is appended to both
                                     // lists.
                                     OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                     onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                     onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                     onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;
                                     onlineClaimAttachmentPageVM.MedicalCertificateList.Add(onlineClaimImageListsIDCardpictureitem);

                                     Constants.medicalList.Add(onlineClaimImageListsIDCardpictureitem);
                                 }
                                 else
                                 {
                                     Acr.UserDialogs.UserDialogs.Instance.Alert("You can attach a maximum of 5 files only.", "Alert", "Ok");
                                 }

                                 // Rebinds to the medical collection.
                                 LvAttachment.ItemsSource = null;
                                 LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.MedicalCertificateList;
                             }
                         }
                         // Gallery receipt, following the same size-then-count order as every
                         // other category.
                         if (Constants.AttatchmentTyape == "Receipt")
                         {
                             if (await CalFileSize(attatchmentBase64))
                             {
                                 // A null ReceiptList means both receipt collections are created
                                 // fresh with this single item.
                                 if (onlineClaimAttachmentPageVM.ReceiptList == null)
                                 {
                                     List<OnlineClaimImageList> onlineClaimImageListsIDCardpicture = new List<OnlineClaimImageList>();

                                     OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                     onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                     onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                     onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;
                                     onlineClaimImageListsIDCardpicture.Add(onlineClaimImageListsIDCardpictureitem);

                                     onlineClaimAttachmentPageVM.ReceiptList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);

                                     Constants.recieptList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);
                                 }
                                 else if (Constants.recieptList.Count < 5)
                                 {
                                     // Appends while Constants.recieptList has fewer than five
                                     // items.
                                     OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                     onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                     onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                     onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;

                                     onlineClaimAttachmentPageVM.ReceiptList.Add(onlineClaimImageListsIDCardpictureitem);

                                     Constants.recieptList.Add(onlineClaimImageListsIDCardpictureitem);
                                 }
                                 else
                                 {
                                     Acr.UserDialogs.UserDialogs.Instance.Alert("You can attach a maximum of 5 files only.", "Alert", "Ok");
                                 }

                                 // Rebinds to the receipt collection.
                                 LvAttachment.ItemsSource = null;
                                 LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.ReceiptList;
                             }
                         }
                         // Gallery claim form, added to ClaimFormList and Constants.claimFormList.
                         if (Constants.AttatchmentTyape == "ClaimForm")
                         {
                             // Refused when the decoded sizes of all five document categories plus
                             // this image exceed 15728640 bytes.
                             if (await CalFileSize(attatchmentBase64))
                             {
                                 if (onlineClaimAttachmentPageVM.ClaimFormList == null)
                                 {
                                     List<OnlineClaimImageList> onlineClaimImageListsIDCardpicture = new List<OnlineClaimImageList>();

                                     OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                     onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                     onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;
                                     onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;
                                     onlineClaimImageListsIDCardpicture.Add(onlineClaimImageListsIDCardpictureitem);

                                     onlineClaimAttachmentPageVM.ClaimFormList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);

                                     Constants.claimFormList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);
                                 }
                                 else if (Constants.claimFormList.Count < 5)
                                 {
                                     // Accepts a claim form while Constants.claimFormList holds
                                     // four or fewer items.
                                     OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                     onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                     onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;
                                     onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;

                                     onlineClaimAttachmentPageVM.ClaimFormList.Add(onlineClaimImageListsIDCardpictureitem);

                                     Constants.claimFormList.Add(onlineClaimImageListsIDCardpictureitem);
                                 }
                                 else
                                 {
                                     Acr.UserDialogs.UserDialogs.Instance.Alert("You can attach a maximum of 5 files only.", "Alert", "Ok");
                                 }

                                 // Rebinds to the claim-form collection.
                                 LvAttachment.ItemsSource = null;
                                 LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.ClaimFormList;
                             }
                         }
                         // Gallery image for other documents, the fifth category in the shared
                         // size budget.
                         if (Constants.AttatchmentTyape == "OtherDocument")
                         {
                             if (await CalFileSize(attatchmentBase64))
                             {
                                 if (onlineClaimAttachmentPageVM.OtherDocList == null)
                                 {
                                     List<OnlineClaimImageList> onlineClaimImageListsIDCardpicture = new List<OnlineClaimImageList>();

                                     OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                     onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                     onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;
                                     onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;
                                     onlineClaimImageListsIDCardpicture.Add(onlineClaimImageListsIDCardpictureitem);

                                     onlineClaimAttachmentPageVM.OtherDocList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);

                                     Constants.otherDocList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);
                                 }
                                 else if (Constants.otherDocList.Count < 5)
                                 {
                                     // Appends to both other-document collections while fewer than
                                     // five are attached.
                                     OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                     onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                     onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;
                                     onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;

                                     onlineClaimAttachmentPageVM.OtherDocList.Add(onlineClaimImageListsIDCardpictureitem);

                                     Constants.otherDocList.Add(onlineClaimImageListsIDCardpictureitem);
                                 }
                                 else
                                 {
                                     Acr.UserDialogs.UserDialogs.Instance.Alert("You can attach a maximum of 5 files only.", "Alert", "Ok");
                                 }

                                 // Rebinds to the other-documents collection.
                                 LvAttachment.ItemsSource = null;
                                 LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.OtherDocList;
                             }
                         }
                         // Bank-account image from the gallery: at most one, with a size budget of
                         // its own.
                         if (Constants.AttatchmentTyape == "BankAccountPage")
                         {
                             if (await CalFileSize(attatchmentBase64))
                             {
                                 // A null BankaccoutPageList means both bank-account collections
                                 // are created with this one item.
                                 if (onlineClaimAttachmentPageVM.BankaccoutPageList == null)
                                 {
                                     List<OnlineClaimImageList> onlineClaimImageListsIDCardpicture = new List<OnlineClaimImageList>();

                                     OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                     onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                     onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;
                                     onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;
                                     onlineClaimImageListsIDCardpicture.Add(onlineClaimImageListsIDCardpictureitem);

                                     onlineClaimAttachmentPageVM.BankaccoutPageList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);

                                     Constants.BankaccoutPageList = new System.Collections.ObjectModel.ObservableCollection<OnlineClaimImageList>(onlineClaimImageListsIDCardpicture);
                                 }
                                 else if (Constants.BankaccoutPageList.Count == 0)
                                 {
                                     // Accepts the image only when Constants.BankaccoutPageList is
                                     // empty.
                                     OnlineClaimImageList onlineClaimImageListsIDCardpictureitem = new OnlineClaimImageList();

                                     onlineClaimImageListsIDCardpictureitem.AttachImage = file.Path;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageName = _Name;
                                     onlineClaimImageListsIDCardpictureitem.IsCrossVisible = true;
                                     onlineClaimImageListsIDCardpictureitem.AttachImageBase64 = attatchmentBase64;
                                     onlineClaimImageListsIDCardpictureitem.WaterMarkTxt = AppResource.txtUseOnly;

                                     onlineClaimAttachmentPageVM.BankaccoutPageList.Add(onlineClaimImageListsIDCardpictureitem);

                                     Constants.BankaccoutPageList.Add(onlineClaimImageListsIDCardpictureitem);
                                 }
                                 else
                                 {
                                     Acr.UserDialogs.UserDialogs.Instance.Alert("You can attach 1 file only.", "Alert", "Ok");
                                 }

                                 // Rebinds to the bank-account collection.
                                 LvAttachment.ItemsSource = null;
                                 LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.BankaccoutPageList;
                             }
                         }
                     }

                     // Reached after any gallery pick that did not return early, and switches to
                     // the layout for when attachments are present.
                     BtnContinue.IsVisible = true;
                     GrdNoAttachment.IsVisible = false;
                     GrdAttachment.IsVisible = true;
                     Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                 }
                 catch (Exception ex)
                 {
                     // Same recovery as the camera path: the overlay and loading dialog are hidden
                     // and a generic alert is shown.
                     SecondGrd.IsVisible = false;
                     Acr.UserDialogs.UserDialogs.Instance.HideLoading();
                     Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                 }
             });
        }


        /// <summary>
        /// Returns whether adding newBase64File keeps the total at or under 15728640 bytes (15 ×
        /// 1024 × 1024, that is 15 MiB). When it would not, it shows an alert and returns false. It
        /// must be called before the new item is added, because the new file is counted separately
        /// here and would otherwise be counted twice.
        /// </summary>
        async Task<bool> CalFileSize(string newBase64File)
        {
            // Sums decoded byte lengths, starting from zero. It stays at zero for a category with
            // no attachments, so only the new file is measured.
            double FileSize = 0;
            bool chk = true;


            // The five document categories share one budget, so all five Constants lists are
            // summed whichever of them is current. BankAccountPage is measured against its own
            // list only. Every item must carry valid base64 in AttachImageBase64, or
            // FromBase64String throws, and that exception ends in the catch block of CameraOpen or
            // GalaryOpen.
            if (Constants.AttatchmentTyape == "IdCard" || Constants.AttatchmentTyape == "MedicalCertificate" || Constants.AttatchmentTyape == "Receipt" || Constants.AttatchmentTyape == "ClaimForm" || Constants.AttatchmentTyape == "OtherDocument")
            {
                foreach (var item in Constants.iDCardImageListPictureList)
                {
                    // Decoding recovers the real byte count. For example, a 4,000,000-character
                    // base64 string without padding decodes to 3,000,000 bytes.
                    FileSize = FileSize + Convert.FromBase64String(item.AttachImageBase64).Length;
                }

                // Medical certificates count toward the same budget as ID cards.
                foreach (var item in Constants.medicalList)
                {
                    FileSize = FileSize + Convert.FromBase64String(item.AttachImageBase64).Length;
                }

                // Receipts are added to the running total.
                foreach (var item in Constants.recieptList)
                {
                    FileSize = FileSize + Convert.FromBase64String(item.AttachImageBase64).Length;
                }

                // Claim forms are added to the running total.
                foreach (var item in Constants.claimFormList)
                {
                    FileSize = FileSize + Convert.FromBase64String(item.AttachImageBase64).Length;
                }
                // Other documents are the last category in the shared sum.
                foreach (var item in Constants.otherDocList)
                {
                    FileSize = FileSize + Convert.FromBase64String(item.AttachImageBase64).Length;
                }
            }
            else if (Constants.AttatchmentTyape == "BankAccountPage")
            {
                // Bank-account images are summed on their own. With the one-item cap, at most one
                // existing file is counted here.
                foreach (var item in Constants.BankaccoutPageList)
                {
                    FileSize = FileSize + Convert.FromBase64String(item.AttachImageBase64).Length;
                }
            }




            // The new file is always counted, and for a type value matching neither branch it is
            // the only thing counted.
            FileSize = FileSize + Convert.FromBase64String(newBase64File).Length;

            // The comparison is strictly greater, so a total of exactly 15728640 bytes is still
            // accepted. For example, 14 MiB already attached plus a 1.5 MiB new file gives 15.5
            // MiB, which is over the limit, so false is returned.
            if (FileSize > 15728640)
            {
                chk = false;
                // The alert is awaited, so the caller continues without adding the file only after
                // the user dismisses it.
                await Acr.UserDialogs.UserDialogs.Instance.AlertAsync(AppResource.txtUploadOverSize, AppResource.txtAlert, AppResource.txtOK);
            }
            return chk;
        }

        /// <summary>
        /// Tap handler on a row's cross image. The row's BindingContext is the OnlineClaimImageList
        /// item to delete, and removal goes through the category named by
        /// Constants.AttatchmentTyape, so the item must belong to that category's lists.
        /// </summary>
        void ImgCross_Tapped(System.Object sender, System.EventArgs e)
        {
            // The sender must be the Image whose BindingContext is the row item. For anything
            // else, `as` yields null and the next line would throw.
            var image = (sender as Image);
            OnlineClaimImageList item = image.BindingContext as OnlineClaimImageList;

            int imgage;

            if (Constants.AttatchmentTyape == "IdCard")
            {
                // Removes the item from the static list by reference first, then finds and removes
                // the same instance in the view-model list by index. If it is missing from the
                // view-model list, IndexOf returns -1 and RemoveAt throws
                // ArgumentOutOfRangeException, so both lists must hold the same instances, as the
                // add paths ensure.
                Constants.iDCardImageListPictureList.Remove(item);
                imgage = onlineClaimAttachmentPageVM.IDCardImageListPictureList.IndexOf(item);
                onlineClaimAttachmentPageVM.IDCardImageListPictureList.RemoveAt(imgage);

                // Rebinds after the removal so the deleted row disappears from the list view.
                LvAttachment.ItemsSource = null;
                LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.IDCardImageListPictureList;
            }
            else if (Constants.AttatchmentTyape == "MedicalCertificate")
            {
                // Medical certificate removal, done on Constants.medicalList and
                // MedicalCertificateList in the same two steps.
                Constants.medicalList.Remove(item);
                imgage = onlineClaimAttachmentPageVM.MedicalCertificateList.IndexOf(item);
                onlineClaimAttachmentPageVM.MedicalCertificateList.RemoveAt(imgage);

                LvAttachment.ItemsSource = null;
                LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.MedicalCertificateList;
            }
            else if (Constants.AttatchmentTyape == "Receipt")
            {
                // Receipt removal from Constants.recieptList and ReceiptList. Afterwards the freed
                // slot lets a new receipt pass the five-item cap again.
                Constants.recieptList.Remove(item);
                imgage = onlineClaimAttachmentPageVM.ReceiptList.IndexOf(item);
                onlineClaimAttachmentPageVM.ReceiptList.RemoveAt(imgage);

                LvAttachment.ItemsSource = null;
                LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.ReceiptList;
            }
            else if (Constants.AttatchmentTyape == "ClaimForm")
            {
                // Claim-form removal. It also lowers the shared size total that CalFileSize
                // computes for the next addition.
                Constants.claimFormList.Remove(item);
                imgage = onlineClaimAttachmentPageVM.ClaimFormList.IndexOf(item);
                onlineClaimAttachmentPageVM.ClaimFormList.RemoveAt(imgage);

                LvAttachment.ItemsSource = null;
                LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.ClaimFormList;
            }
            else if (Constants.AttatchmentTyape == "OtherDocument")
            {
                // Other-document removal from both collections, by reference and then by index.
                Constants.otherDocList.Remove(item);
                imgage = onlineClaimAttachmentPageVM.OtherDocList.IndexOf(item);
                onlineClaimAttachmentPageVM.OtherDocList.RemoveAt(imgage);

                LvAttachment.ItemsSource = null;
                LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.OtherDocList;
            }
            else if (Constants.AttatchmentTyape == "BankAccountPage")
            {
                // Removing the single bank-account image empties Constants.BankaccoutPageList, so
                // the next camera or gallery add passes its Count == 0 check again.
                Constants.BankaccoutPageList.Remove(item);
                imgage = onlineClaimAttachmentPageVM.BankaccoutPageList.IndexOf(item);
                onlineClaimAttachmentPageVM.BankaccoutPageList.RemoveAt(imgage);

                LvAttachment.ItemsSource = null;
                LvAttachment.ItemsSource = onlineClaimAttachmentPageVM.BankaccoutPageList;
            }


            // After the last item is removed, the page returns to its empty layout: the continue
            // button and attachment grid are hidden and the no-attachment grid is shown. While
            // items remain, visibility is left unchanged.
            if (LvAttachment.ItemsSource.Count() == 0)
            {
                BtnContinue.IsVisible = false;
                GrdNoAttachment.IsVisible = true;
                GrdAttachment.IsVisible = false;
            }
        }
    }
}
