/*
 * Lets the user attach photos, taken with the camera or picked from the gallery, to one entry of
 * the shared message list in Helpers.Constants.ClaimStatusImageList. The constructor records which
 * entry the page edits, and OnAppearing copies the shared list into the view model and binds that
 * entry's attachments to LvAttachment. The camera and gallery paths each check permission, fetch
 * the image, resize it through IMediaService and base64-encode it. They then test the combined
 * size with CalFileSize and append the image unless the entry already holds five. After each add
 * or removal the view model's list is copied back into the shared static list as a new
 * ObservableCollection.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace LORVORIX.MobileCustomer.Views.Claim {
	public partial class ClaimStatusAttachmentPage : ContentPage {
		/// <summary>
		/// Holds MessageList and IndexOfList; IndexOfList picks the Message whose AttactmentList
		/// this page shows and edits.
		/// </summary>
		protected ClaimStatusAttachmentVM claimStatusAttachmentVM;

		/// <summary>
		/// _index is not checked here; OnAppearing uses it as an index into MessageList, so it must
		/// be a valid position in ClaimStatusImageList by then.
		/// </summary>
		public ClaimStatusAttachmentPage (int _index) {
			InitializeComponent ();
			claimStatusAttachmentVM = new ClaimStatusAttachmentVM (Navigation);
			BindingContext = claimStatusAttachmentVM;
			claimStatusAttachmentVM.IndexOfList = _index;
			// Keeps the page content inside the iOS safe area.
			On<iOS>().SetUseSafeArea(true);
		}

		/// <summary>
		/// CameraOpen only queues its work on the main thread and returns, so this await completes
		/// before the photo is taken.
		/// </summary>
		private async void Camera_Tapped (object sender, EventArgs e) {
			await CameraOpen();
		}

		private async void Gallery_Tapped (object sender, EventArgs e) {
			await GalaryOpen();
		}

		protected override void OnAppearing () {
			base.OnAppearing();
			// Rebuilt from the shared static list on every appearance. The ObservableCollection
			// constructor copies references, so the Message objects are shared by both
			// collections.
			claimStatusAttachmentVM.MessageList = new ObservableCollection<Models.Message> (Helpers.Constants.ClaimStatusImageList);
			LvAttachment.ItemsSource = claimStatusAttachmentVM.MessageList [claimStatusAttachmentVM.IndexOfList].AttactmentList;

			// With no attachments, the grids and button keep whatever visibility they already
			// have.
			if (LvAttachment.ItemsSource.Count () > 0) {
				GrdAttachment.IsVisible = true;
				BtnContinue.IsVisible = true;
			}

		}

		public async Task CameraOpen () {
			// Runs on the main thread because it toggles UI elements. Exceptions are handled by
			// the lambda's own try/catch, since they cannot reach a caller that awaits CameraOpen.
			Device.BeginInvokeOnMainThread (async () => {
				try {
					// Despite its name, this variable holds the camera permission status. A
					// request is made only when the status is not already Granted, and the result
					// dictionary is then read for Camera.
					var locationPermissionStatus = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync (Plugin.Permissions.Abstractions.Permission.Camera);
					if (locationPermissionStatus != Plugin.Permissions.Abstractions.PermissionStatus.Granted) {
						var locationPermissionResults = await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync (Plugin.Permissions.Abstractions.Permission.Camera);
						locationPermissionStatus = locationPermissionResults[Plugin.Permissions.Abstractions.Permission.Camera];
					}
					// When permission is still not granted this block is skipped, but the grid and
					// button changes after it still run.
					if (locationPermissionStatus == Plugin.Permissions.Abstractions.PermissionStatus.Granted) {
						if (!Plugin.Media.CrossMedia.Current.IsCameraAvailable) {
							Acr.UserDialogs.UserDialogs.Instance.Alert ("No camera avaialble.", null, "OK");
							return;
						}

						// SecondGrd stays visible while the photo is captured and processed. It is
						// hidden on cancel, after encoding, or on an exception.
						SecondGrd.IsVisible = true;
					var file = await Plugin.Media.CrossMedia.Current.TakePhotoAsync (new Plugin.Media.Abstractions.StoreCameraMediaOptions {
						Directory = "Sample",
							Name = "Attachment_" + Helpers.Utils.GenerateCode() + ".jpg",
							CompressionQuality = 100,
							PhotoSize = Plugin.Media.Abstractions.PhotoSize.Full,
							CustomPhotoSize = 100,
							RotateImage = false,
							SaveMetaData = false,

					});
					// A null file means no photo was returned; the method exits before changing
					// the attachment grids.
					if (file == null) {
						SecondGrd.IsVisible = false;
						return;
					}

					string path = file.Path;
					string _Name = string.Empty;
					if (path != null) {
						// Keeps the text after the last '/'. For example,
						// ".../Sample/Attachment_X.jpg" gives "Attachment_X.jpg", and a path with
						// no '/' gives the whole path.
						string[] words = path.Split ('/');
						_Name = words[words.Length - 1];
					}

					Helpers.Constants.ProfileImg = file.Path;

					byte[] values = null;
					Interface.IMediaService mediaService = DependencyService.Get<Interface.IMediaService>();
					// Only the resized bytes are encoded and stored; the raw bytes read here are
					// not kept.
					byte[] unresizeImage = await DependencyService.Get<Interface.IMediaService>().GetMediaInBytes(file.Path);
                    values = await mediaService.CustomResizeImage(unresizeImage);

					string attatchmentBase64 = Convert.ToBase64String(values);
					SecondGrd.IsVisible = false;

					// When CalFileSize returns false, nothing is added and its over-size alert has
					// already been shown.
					if (await CalFileSize(attatchmentBase64)) {
						// The first attachment for this entry creates a new collection that holds
						// just this item.
						if (claimStatusAttachmentVM.MessageList[claimStatusAttachmentVM.IndexOfList].AttactmentList == null) {
							var attachments = new System.Collections.Generic.List<Models.ClaimStatusDocImageList>();

							var itm = new Models.ClaimStatusDocImageList {
								AttachImage = file.Path,
									AttachImageName = _Name,
									IsCrossVisible = true,
									AttachImageBase64 = attatchmentBase64,
                                WaterMarkTxt = AppResource.txtUseOnly,
                                Index = claimStatusAttachmentVM.IndexOfList
							};
							attachments.Add(itm);
							claimStatusAttachmentVM.MessageList[claimStatusAttachmentVM.IndexOfList].isHasFile = true;
							claimStatusAttachmentVM.MessageList[claimStatusAttachmentVM.IndexOfList].AttactmentList = new ObservableCollection<Models.ClaimStatusDocImageList>(attachments);
							// Copies the view model's list back into the shared static list so it
							// keeps the new attachment.
							Helpers.Constants.ClaimStatusImageList = new ObservableCollection<Models.Message> (claimStatusAttachmentVM.MessageList);
						} else {
							// The limit is read from the shared static list. With four stored, a
							// fifth is added; with five, the alert is shown and nothing is added.
							if ((Helpers.Constants.ClaimStatusImageList[claimStatusAttachmentVM.IndexOfList].AttactmentList.Count < 5)) {
								var itm = new Models.ClaimStatusDocImageList {
									AttachImage = file.Path,
										AttachImageName = _Name,
										IsCrossVisible = true,
										AttachImageBase64 = attatchmentBase64,
                                    WaterMarkTxt = AppResource.txtUseOnly,
                                    Index = claimStatusAttachmentVM.IndexOfList
								};

								claimStatusAttachmentVM.MessageList[claimStatusAttachmentVM.IndexOfList].isHasFile = true;

								claimStatusAttachmentVM.MessageList[claimStatusAttachmentVM.IndexOfList].AttactmentList.Add(itm);
								Helpers.Constants.ClaimStatusImageList = new ObservableCollection<Models.Message> (claimStatusAttachmentVM.MessageList);
							} else {
								Acr.UserDialogs.UserDialogs.Instance.Alert ("You can attach a maximum of 5 files only.", "Alert", "Ok");
							}
						}

						// Clearing ItemsSource and then reassigning it makes the list view rebind
						// and show the current items.
						LvAttachment.ItemsSource = null;
						LvAttachment.ItemsSource = claimStatusAttachmentVM.MessageList [claimStatusAttachmentVM.IndexOfList].AttactmentList;
					}
					}
					// These lines run even when the size check or the five-item limit rejected the
					// photo.
					BtnContinue.IsVisible = true;
					GrdNoAttachment.IsVisible = false;
					GrdAttachment.IsVisible = true;
					Acr.UserDialogs.UserDialogs.Instance.HideLoading();
				} catch (Exception f) {
					SecondGrd.IsVisible = false;
					Acr.UserDialogs.UserDialogs.Instance.HideLoading();
					Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
				}

			});

		}

		/// <summary>
		/// Follows the same flow as CameraOpen, but uses Photos permission and PickPhotoAsync
		/// instead of the camera.
		/// </summary>
		public async Task GalaryOpen () {
			Device.BeginInvokeOnMainThread (async () => {
				try {

					var locationPermissionStatus = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync (Plugin.Permissions.Abstractions.Permission.Photos);
					if (locationPermissionStatus != Plugin.Permissions.Abstractions.PermissionStatus.Granted) {
						var locationPermissionResults = await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync (Plugin.Permissions.Abstractions.Permission.Photos);
						locationPermissionStatus = locationPermissionResults[Plugin.Permissions.Abstractions.Permission.Photos];
					}
					if (locationPermissionStatus == Plugin.Permissions.Abstractions.PermissionStatus.Granted) {
						// If picking is unsupported, the method returns without any alert.
						if (!Plugin.Media.CrossMedia.Current.IsPickPhotoSupported)
							return;
						SecondGrd.IsVisible = true;

					var file = await Plugin.Media.CrossMedia.Current.PickPhotoAsync (new Plugin.Media.Abstractions.PickMediaOptions {
						CompressionQuality = 100,
							PhotoSize = Plugin.Media.Abstractions.PhotoSize.Full,
							CustomPhotoSize = 100,
							RotateImage = false,
							SaveMetaData = false
                    
					});
					// A null file means no photo was picked; the progress grid is hidden and
					// nothing changes.
					if (file == null) {
						SecondGrd.IsVisible = false;
						return;
					}

					string path = file.Path;
					string _Name = string.Empty;
					if (path != null) {
						string[] words = path.Split ('/');
						_Name = words[words.Length - 1];
					}

					Helpers.Constants.ProfileImg = file.Path;

					byte[] values = null;

					Interface.IMediaService mediaService = DependencyService.Get<Interface.IMediaService>();
					byte[] unresizeImage = await DependencyService.Get<Interface.IMediaService>().GetMediaInBytes(file.Path);
					values = await mediaService.CustomResizeImage(unresizeImage);


					string attatchmentBase64 = Convert.ToBase64String(values);
					SecondGrd.IsVisible = false;

					// The same total-size check as the camera path applies.
					if (await CalFileSize(attatchmentBase64)) {
						if (claimStatusAttachmentVM.MessageList[claimStatusAttachmentVM.IndexOfList].AttactmentList == null) {
							var attachments = new System.Collections.Generic.List<Models.ClaimStatusDocImageList>();

							var itm = new Models.ClaimStatusDocImageList {
								AttachImage = file.Path,
									AttachImageName = _Name,
									IsCrossVisible = true,
									AttachImageBase64 = attatchmentBase64,
                                WaterMarkTxt = AppResource.txtUseOnly,
                                Index = claimStatusAttachmentVM.IndexOfList

							};
							attachments.Add(itm);
							claimStatusAttachmentVM.MessageList[claimStatusAttachmentVM.IndexOfList].isHasFile = true;
							claimStatusAttachmentVM.MessageList[claimStatusAttachmentVM.IndexOfList].AttactmentList = new ObservableCollection<Models.ClaimStatusDocImageList>(attachments);
							Helpers.Constants.ClaimStatusImageList = new ObservableCollection<Models.Message> (claimStatusAttachmentVM.MessageList);
						} else {
							// The same five-per-entry limit applies, read from the shared static
							// list.
							if ((Helpers.Constants.ClaimStatusImageList[claimStatusAttachmentVM.IndexOfList].AttactmentList.Count < 5)) {
								var itm = new Models.ClaimStatusDocImageList {
									AttachImage = file.Path,
										AttachImageName = _Name,
										IsCrossVisible = true,
										AttachImageBase64 = attatchmentBase64,
                                    WaterMarkTxt = AppResource.txtUseOnly,
                                    Index = claimStatusAttachmentVM.IndexOfList
								};
								claimStatusAttachmentVM.MessageList[claimStatusAttachmentVM.IndexOfList].isHasFile = true;
								claimStatusAttachmentVM.MessageList[claimStatusAttachmentVM.IndexOfList].AttactmentList.Add(itm);
								Helpers.Constants.ClaimStatusImageList = new ObservableCollection<Models.Message> (claimStatusAttachmentVM.MessageList);
							} else {
								Acr.UserDialogs.UserDialogs.Instance.Alert ("You can attach a maximum of 5 files only.", "Alert", "Ok");
							}
						}

						// Forces the list view to rebind after the add.
						LvAttachment.ItemsSource = null;
						LvAttachment.ItemsSource = claimStatusAttachmentVM.MessageList [claimStatusAttachmentVM.IndexOfList].AttactmentList;
					}
					}
					BtnContinue.IsVisible = true;
					GrdNoAttachment.IsVisible = false;
					GrdAttachment.IsVisible = true;
					Acr.UserDialogs.UserDialogs.Instance.HideLoading();
				} catch (Exception ex) {
					SecondGrd.IsVisible = false;
					Acr.UserDialogs.UserDialogs.Instance.HideLoading();
					Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
				}

			});

		}

		/// <summary>
		/// The sender is the cross Image, and its BindingContext is the attachment item; IndexOf
		/// finds that item in the current entry's list before it is removed.
		/// </summary>
		private void ImgCross_Tapped (object sender, EventArgs e) {
			var img = sender as Image;
			var bc = img.BindingContext as Models.ClaimStatusDocImageList;
			var index = claimStatusAttachmentVM.MessageList[claimStatusAttachmentVM.IndexOfList].AttactmentList.IndexOf(bc);
			claimStatusAttachmentVM.MessageList[claimStatusAttachmentVM.IndexOfList].AttactmentList.RemoveAt(index);
			// Writes the removal back to the shared static list before rebinding.
			Helpers.Constants.ClaimStatusImageList = new ObservableCollection<Models.Message>(claimStatusAttachmentVM.MessageList);
			LvAttachment.ItemsSource = null;
			LvAttachment.ItemsSource = claimStatusAttachmentVM.MessageList [claimStatusAttachmentVM.IndexOfList].AttactmentList;
			// When the last attachment is removed, isHasFile is cleared and written back again.
			// The page then returns to its empty state with Continue hidden.
			if (LvAttachment.ItemsSource.Count () == 0) {
				claimStatusAttachmentVM.MessageList[claimStatusAttachmentVM.IndexOfList].isHasFile = false;
				Helpers.Constants.ClaimStatusImageList = new ObservableCollection<Models.Message> (claimStatusAttachmentVM.MessageList);
				BtnContinue.IsVisible = false;
				GrdNoAttachment.IsVisible = true;
				GrdAttachment.IsVisible = false;
			}
		}
		/// <summary>
		/// Sums the decoded byte lengths of every stored attachment across all entries, plus the
		/// new image, and returns false over 15728640 bytes (15 × 1024 × 1024). For example,
		/// 10,000,000 stored bytes plus a new 6,000,000 gives 16,000,000, so the result is false.
		/// </summary>
		private async Task<bool> CalFileSize(string newBase64File){

			double totalFileSize =0;
			bool chk = true;
			// A null or empty shared list contributes nothing, so only the new image is counted.
			if (Helpers.Constants.ClaimStatusImageList != null &&  Helpers.Constants.ClaimStatusImageList.Any()){
				foreach (Models.Message messageitem in Helpers.Constants.ClaimStatusImageList){
					// An item whose AttactmentList is null has no photos yet and adds nothing to
					// the total.
					if (messageitem.AttactmentList == null)
						continue;
					foreach(Models.ClaimStatusDocImageList AttachImage in messageitem.AttactmentList){
						// Decoding counts real bytes rather than base64 characters, which run
						// about 4/3 of the byte count.
						totalFileSize += Convert.FromBase64String (AttachImage.AttachImageBase64).Length;
					}
				}
			}
			// The new image is not yet in any list, so it is added to the total separately.
			totalFileSize += Convert.FromBase64String (newBase64File).Length;
				if (totalFileSize > 15728640) {
				chk = false;
                    // The alert is awaited, so false is returned only after the user dismisses it.
                    await Acr.UserDialogs.UserDialogs.Instance.AlertAsync(AppResource.txtUploadOverSize, AppResource.txtAlert, AppResource.txtOK);
			}
			return chk;
		}

	}
}
