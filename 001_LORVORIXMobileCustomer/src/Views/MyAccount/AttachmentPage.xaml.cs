/*
 * Lets the user attach photos, taken with the camera or picked from the gallery, to one of two
 * shared attachment lists held in Constants. The flag Constants.IsNewAttatchment chooses which
 * list every handler reads and writes. Each photo is read through the IMediaService dependency,
 * resized and base64-encoded, then checked by CalFileSize against a combined 15 MiB limit over
 * both lists before it is added. Each list is capped at five items. The list view is rebound after
 * every add or removal, and removing the last item returns the page to its empty state.
 */
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interface;
using LORVORIX.MobileCustomer.Models;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using Image = Xamarin.Forms.Image;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttachmentPage : ContentPage
    {
		#region Propertise
		/// <summary>
		/// Holds the two attachment collections the page works on; the camera and gallery paths
		/// test them for null to decide whether to build a fresh collection or append to the shared
		/// one.
		/// </summary>
		protected AttachmentPageVM attachmentPageVM;
		/// <summary>
		/// Keeps the view model handed in by the caller of the constructor.
		/// </summary>
		public ChangeNameSurnameVM _ChangeNameSurnameVM;
		#endregion
		public AttachmentPage(ChangeNameSurnameVM changeNameSurnameVM)
        {
            InitializeComponent();
			attachmentPageVM = new AttachmentPageVM(Navigation);
			BindingContext = attachmentPageVM;
			_ChangeNameSurnameVM = changeNameSurnameVM;

			// Keeps content inside the iOS safe area; the call is iOS-specific and has no effect
			// on other platforms.
			On<iOS>().SetUseSafeArea(true);
		}

		/// <summary>
		/// Restores attachments from the shared static lists each time the page appears, so photos
		/// added on an earlier visit show again. Only a non-empty list switches to the attachment
		/// grid and shows the continue button; otherwise the XAML state stays as it is. Any
		/// exception is swallowed, leaving the page unchanged.
		/// </summary>
		protected override async void OnAppearing()
		{
			base.OnAppearing();

			try
			{
				if (Constants.IsNewAttatchment)
				{
					if (Constants.newAttachmentImageLists.Count != 0 && Constants.newAttachmentImageLists != null)
					{
						// Handing the view model the same collection instance means a later Add or
						// Remove through either reference is seen by both.
						attachmentPageVM.NewIdAttachmentList = Constants.newAttachmentImageLists;

						// Clearing ItemsSource first makes the list view rebuild even though the
						// same collection instance is assigned again.
						LvAttachment.ItemsSource = null;
						LvAttachment.ItemsSource = Constants.newAttachmentImageLists;

						BtnContinue.IsVisible = true;
						GrdNoAttachment.IsVisible = false;
						GrdAttachment.IsVisible = true;
					}
				}
				else
				{
					if (Constants.attachmentImageLists.Count != 0 && Constants.attachmentImageLists != null)
					{
						LvAttachment.ItemsSource = null;
						LvAttachment.ItemsSource = Constants.attachmentImageLists;

						attachmentPageVM.AttachmentPictureList = Constants.attachmentImageLists;

						BtnContinue.IsVisible = true;
						GrdNoAttachment.IsVisible = false;
						GrdAttachment.IsVisible = true;
					}
				}
			}
			catch (Exception)
			{ }
		}

		/// <summary>
		/// Queues the capture work on the UI thread and returns at once, so the Task it hands back
		/// is finished before the photo is taken and Camera_Tapped does not wait for the capture.
		/// An exception anywhere in the queued work hides the busy grid and the loading dialog
		/// instead of reaching the caller.
		/// </summary>
		public async Task CameraOpen()
        {
			Device.BeginInvokeOnMainThread(async () =>
			{
				try
				{
					var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Camera);
					if (status != PermissionStatus.Granted)
					{
						// RequestPermissionsAsync returns a dictionary keyed by permission, and
						// the camera entry replaces the earlier status. A refusal then skips
						// straight to the final visibility check without adding anything.
						status = (await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Camera }))[Permission.Camera];
					}
					if (status == PermissionStatus.Granted)
					{
						if (!CrossMedia.Current.IsCameraAvailable)
						{
							UserDialogs.Instance.Alert("No camera avaialble.", null, "OK");
							return;
						}
						// SecondGrd stays up while the photo is taken and processed. It is hidden
						// again on cancel, after encoding, or in the catch block.
						SecondGrd.IsVisible = true;
						var file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
						{
							Directory = "Sample",
							Name = "Profile_" + Utils.GenerateCode().ToString() + ".png",
							CompressionQuality = 100,
							PhotoSize = PhotoSize.Full,
							CustomPhotoSize = 100,
							RotateImage = false,
							SaveMetaData = false
						}); ;

						// A null file means the camera was closed without a photo.
						if (file == null)
						{
							SecondGrd.IsVisible = false;
							return;
						}

						var Filepath = file.Path;
						string _Name = string.Empty;
						if (Filepath != null)
						{
							// The display name is the last '/'-separated segment. For example,
							// "/data/Sample/Profile_42.png" gives "Profile_42.png", and a path
							// with no '/' is used whole.
							string[] words = Filepath.Split('/');
							var Wordslenght = words.Length;
							_Name = words[Wordslenght - 1];
						}


						// The captured path is also stored in the shared ProfileImg value.
						Constants.ProfileImg = Filepath;

						var mediaService = DependencyService.Get<IMediaService>();
						var imagebytes = await DependencyService.Get<IMediaService>().GetMediaInBytes(file.Path);
						// The resized bytes, not the original file, are what get encoded, stored
						// on the item and counted by CalFileSize.
						byte[] sizeImage = await mediaService.CustomResizeImage(imagebytes);

						string attatchmentBase64 = Convert.ToBase64String(sizeImage);

						SecondGrd.IsVisible = false;

						if (Constants.IsNewAttatchment)
						{
							// The size check runs before the list is touched. An oversized photo
							// is dropped after the alert, and the list view is not rebound.
							if(await CalFileSize(attatchmentBase64))
							{
								// A null view-model list means nothing has been attached in this
								// mode yet. A new ObservableCollection holding the one item is
								// then built and shared between Constants and the view model;
								// otherwise the photo is appended to the Constants list.
								if (attachmentPageVM.NewIdAttachmentList == null)
								{
									var newIDCardviewAttachmentImageLists = new System.Collections.Generic.List<NewAttachmentImageList>();
									var newIDCardviewAttachmentImageList = new NewAttachmentImageList();
									newIDCardviewAttachmentImageList.AttachImage = file.Path;
									newIDCardviewAttachmentImageList.AttachImageName = _Name;
									newIDCardviewAttachmentImageList.IsCrossVisible = true;
									newIDCardviewAttachmentImageList.AttachImageBase64 = attatchmentBase64;
									newIDCardviewAttachmentImageList.WaterMarkTxt = AppResource.txtUseOnly;

									newIDCardviewAttachmentImageLists.Add(newIDCardviewAttachmentImageList);

									Constants.newAttachmentImageLists = new System.Collections.ObjectModel.ObservableCollection<NewAttachmentImageList>(newIDCardviewAttachmentImageLists);
									attachmentPageVM.NewIdAttachmentList = Constants.newAttachmentImageLists;
								}
								else
								{
									// The cap counts the Constants list. With 4 items the photo is
									// added as the fifth; with 5 the sixth is refused with an
									// alert.
									if(Constants.newAttachmentImageLists.Count < 5) 
									{
										var newIDCardviewAttachmentImageList1 = new NewAttachmentImageList();
										newIDCardviewAttachmentImageList1.AttachImage = file.Path;
										newIDCardviewAttachmentImageList1.AttachImageName = _Name;
										newIDCardviewAttachmentImageList1.IsCrossVisible = true;
										newIDCardviewAttachmentImageList1.AttachImageBase64 = attatchmentBase64;
										newIDCardviewAttachmentImageList1.WaterMarkTxt = AppResource.txtUseOnly;

										Constants.newAttachmentImageLists.Add(newIDCardviewAttachmentImageList1);
									}
                                    else
                                    {
										UserDialogs.Instance.Alert("You can't attatch more than 5 attatchments.", "Alert", "Ok");
									}
								}

								LvAttachment.ItemsSource = null;
								LvAttachment.ItemsSource = Constants.newAttachmentImageLists;
							}
						}
						else
						{
							// Same steps as the branch above, but with AttachmentImageList items,
							// attachmentImageLists and AttachmentPictureList.
							if (await CalFileSize(attatchmentBase64))
							{
								if (attachmentPageVM.AttachmentPictureList == null)
								{
									var AttachmentImageLists = new System.Collections.Generic.List<AttachmentImageList>();
									var AttachmentImageList = new AttachmentImageList();
									AttachmentImageList.AttachImage = file.Path;
									AttachmentImageList.AttachImageName = _Name;
									AttachmentImageList.IsCrossVisible = true;
									AttachmentImageList.AttachImageBase64 = attatchmentBase64;
									AttachmentImageList.WaterMarkTxt = AppResource.txtUseOnly;

									AttachmentImageLists.Add(AttachmentImageList);

									Constants.attachmentImageLists = new System.Collections.ObjectModel.ObservableCollection<AttachmentImageList>(AttachmentImageLists);
									attachmentPageVM.AttachmentPictureList = Constants.attachmentImageLists;
								}
								else
								{
									if (Constants.attachmentImageLists.Count < 5)
									{
										var AttachmentImageList1 = new AttachmentImageList();
										AttachmentImageList1.AttachImage = file.Path;
										AttachmentImageList1.AttachImageName = _Name;
										AttachmentImageList1.IsCrossVisible = true;
										AttachmentImageList1.AttachImageBase64 = attatchmentBase64;
										AttachmentImageList1.WaterMarkTxt = AppResource.txtUseOnly;

										Constants.attachmentImageLists.Add(AttachmentImageList1);
									}
									else
									{
										UserDialogs.Instance.Alert("You can't attatch more than 5 attatchments.", "Alert", "Ok");
									}
								}

								LvAttachment.ItemsSource = null;
								LvAttachment.ItemsSource = Constants.attachmentImageLists;
							}
						}
					}

					// These run only when the list the page reads holds an attachment, so a refused
					// permission or a rejected size check with nothing added leaves the continue button
					// hidden.
					if ((Constants.IsNewAttatchment ? Constants.newAttachmentImageLists.Count : Constants.attachmentImageLists.Count) > 0)
					{
						BtnContinue.IsVisible = true;
						GrdNoAttachment.IsVisible = false;
						GrdAttachment.IsVisible = true;
					}

					UserDialogs.Instance.HideLoading();
				}
				catch (Exception)
				{
					SecondGrd.IsVisible = false;
					UserDialogs.Instance.HideLoading();
				}

			});
		}

		/// <summary>
		/// Mirrors CameraOpen, using the photo-library permission and PickPhotoAsync in place of
		/// the camera. The work is likewise queued on the UI thread, so the returned Task finishes
		/// before the pick.
		/// </summary>
		public async Task GalaryOpen()
        {
			Device.BeginInvokeOnMainThread(async () =>
			{
				{
					try
					{
						var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Photos);
						if (status != PermissionStatus.Granted)
						{
							status = (await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Photos }))[Permission.Photos];
						}
						if (status == PermissionStatus.Granted)
						{
							// Returns without a message when picking is unsupported; SecondGrd has
							// not been shown yet, so there is nothing to hide.
							if (!CrossMedia.Current.IsPickPhotoSupported)
							{
								return;
							}
							SecondGrd.IsVisible = true;
							var myPickSettings = new PickMediaOptions()
							{
								CompressionQuality = 100,
								PhotoSize = PhotoSize.Full,
								CustomPhotoSize = 100,
								RotateImage = false,
								SaveMetaData = false
							};
							var file = await CrossMedia.Current.PickPhotoAsync(myPickSettings);

							// A null file means the picker was dismissed without a choice.
							if (file == null)
							{
								SecondGrd.IsVisible = false;
								return;
							}

							var Filepath = file.Path;
							string _Name = string.Empty;
							if (Filepath != null)
							{
								string[] words = Filepath.Split('/');
								var Wordslenght = words.Length;
								_Name = words[Wordslenght - 1];
							}
							Constants.ProfileImg = Filepath;
							var mediaService = DependencyService.Get<IMediaService>();
							var imagebytes = await DependencyService.Get<IMediaService>().GetMediaInBytes(file.Path);
							byte[] sizeImage = await mediaService.CustomResizeImage(imagebytes);

							string attatchmentBase64 = Convert.ToBase64String(sizeImage);

							SecondGrd.IsVisible = false;

							// From here on, the branches match CameraOpen step for step, including
							// the five-item cap and the size check.
							if (Constants.IsNewAttatchment)
							{
								if (await CalFileSize(attatchmentBase64))
								{
									if (attachmentPageVM.NewIdAttachmentList == null)
									{
										var newIDCardviewAttachmentImageLists = new System.Collections.Generic.List<NewAttachmentImageList>();
										var newIDCardviewAttachmentImageList = new NewAttachmentImageList();
										newIDCardviewAttachmentImageList.AttachImage = file.Path;
										newIDCardviewAttachmentImageList.AttachImageName = _Name;
										newIDCardviewAttachmentImageList.IsCrossVisible = true;
										newIDCardviewAttachmentImageList.AttachImageBase64 = attatchmentBase64;
										newIDCardviewAttachmentImageList.WaterMarkTxt = AppResource.txtUseOnly;
										newIDCardviewAttachmentImageLists.Add(newIDCardviewAttachmentImageList);

										Constants.newAttachmentImageLists = new System.Collections.ObjectModel.ObservableCollection<NewAttachmentImageList>(newIDCardviewAttachmentImageLists);
										attachmentPageVM.NewIdAttachmentList = Constants.newAttachmentImageLists;
									}
									else
									{
										if (Constants.newAttachmentImageLists.Count < 5)
										{
											var newIDCardviewAttachmentImageList1 = new NewAttachmentImageList();
											newIDCardviewAttachmentImageList1.AttachImage = file.Path;
											newIDCardviewAttachmentImageList1.AttachImageName = _Name;
											newIDCardviewAttachmentImageList1.IsCrossVisible = true;
											newIDCardviewAttachmentImageList1.AttachImageBase64 = attatchmentBase64;
											newIDCardviewAttachmentImageList1.WaterMarkTxt = AppResource.txtUseOnly;

											Constants.newAttachmentImageLists.Add(newIDCardviewAttachmentImageList1);
										}
                                        else
                                        {
											UserDialogs.Instance.Alert("You can't attatch more than 5 attatchments.", "Alert", "Ok");
										}
									}

									LvAttachment.ItemsSource = null;
									LvAttachment.ItemsSource = Constants.newAttachmentImageLists;
								}
							}
							else
							{
								if (await CalFileSize(attatchmentBase64))
								{
									if (attachmentPageVM.AttachmentPictureList == null)
									{
										var AttachmentImageLists = new System.Collections.Generic.List<AttachmentImageList>();
										var AttachmentImageList = new AttachmentImageList();
										AttachmentImageList.AttachImage = file.Path;
										AttachmentImageList.AttachImageName = _Name;
										AttachmentImageList.IsCrossVisible = true;
										AttachmentImageList.AttachImageBase64 = attatchmentBase64;
										AttachmentImageList.WaterMarkTxt = AppResource.txtUseOnly;
										AttachmentImageLists.Add(AttachmentImageList);

										Constants.attachmentImageLists = new System.Collections.ObjectModel.ObservableCollection<AttachmentImageList>(AttachmentImageLists);
										attachmentPageVM.AttachmentPictureList = Constants.attachmentImageLists;
									}
									else
									{
										if (Constants.attachmentImageLists.Count < 5)
										{
											var AttachmentImageList1 = new AttachmentImageList();
											AttachmentImageList1.AttachImage = file.Path;
											AttachmentImageList1.AttachImageName = _Name;
											AttachmentImageList1.IsCrossVisible = true;
											AttachmentImageList1.AttachImageBase64 = attatchmentBase64;
											AttachmentImageList1.WaterMarkTxt = AppResource.txtUseOnly;

											Constants.attachmentImageLists.Add(AttachmentImageList1);
										}
                                        else
                                        {
											UserDialogs.Instance.Alert("You can't attatch more than 5 attatchments.", "Alert", "Ok");
										}
									}

									LvAttachment.ItemsSource = null;
									LvAttachment.ItemsSource = Constants.attachmentImageLists;
								}
							}
						}

						// Reads the active mode's shared list. A refused pick or an oversized
						// photo still shows the attachment grid if earlier attachments exist.
						if ((Constants.IsNewAttatchment ? Constants.newAttachmentImageLists.Count : Constants.attachmentImageLists.Count) > 0)
						{
							BtnContinue.IsVisible = true;
							GrdNoAttachment.IsVisible = false;
							GrdAttachment.IsVisible = true;
						}

						UserDialogs.Instance.HideLoading();
					}
					catch (Exception)
					{
						SecondGrd.IsVisible = false;
						UserDialogs.Instance.HideLoading();
					}
				}
			});

		}

		/// <summary>
		/// Tap handlers wired from XAML; event handlers must return void, hence async void around
		/// the awaited call.
		/// </summary>
		async void Camera_Tapped(object sender, EventArgs e)
        {
			await CameraOpen();
		}

		async void Gallery_Tapped(object sender, EventArgs e)
        {
			await GalaryOpen();
		}

		/// <summary>
		/// Adds up the decoded byte length of every item in both shared lists, whichever mode is
		/// active, plus the candidate. The limit 15728640 is 15 × 1024 × 1024 bytes, and only a
		/// total strictly above it fails. For example, 12 MiB already stored plus 4 MiB new makes
		/// 16 MiB, so the alert is awaited and false returned; a total of exactly 15 MiB passes.
		/// </summary>
		async Task<bool> CalFileSize(string newBase64File)
        {
			double fileTotalSize = 0;
			bool chk = true;

			foreach (var item in Constants.newAttachmentImageLists)
			{
				fileTotalSize += Convert.FromBase64String(item.AttachImageBase64).Length;
			}

			foreach (var item in Constants.attachmentImageLists)
			{
				fileTotalSize += Convert.FromBase64String(item.AttachImageBase64).Length;
			}

			fileTotalSize += Convert.FromBase64String(newBase64File).Length;

			if (fileTotalSize > 15728640)
			{
				chk = false;

				await UserDialogs.Instance.AlertAsync(AppResource.txtUploadOverSize, AppResource.txtAlert, AppResource.txtOK);
			}

			return chk;
		}

		/// <summary>
		/// The tapped cross Image carries its row item as BindingContext. The item is removed from
		/// both the view-model list and the Constants list, and the list view is then rebound to
		/// the view-model list.
		/// </summary>
		private void ImgCross_Tapped(object sender, EventArgs e)
		{
			if (Constants.IsNewAttatchment)
			{
				var item = (sender as Image).BindingContext as NewAttachmentImageList;

				var removeIndex = attachmentPageVM.NewIdAttachmentList.IndexOf(item);
				attachmentPageVM.NewIdAttachmentList.Remove(item);
				Constants.newAttachmentImageLists.Remove(item);

				LvAttachment.ItemsSource = null;
				LvAttachment.ItemsSource = attachmentPageVM.NewIdAttachmentList;
			}
			else
			{
				var item = (sender as Image).BindingContext as AttachmentImageList;

				var removeIndex = attachmentPageVM.AttachmentPictureList.IndexOf(item);
				attachmentPageVM.AttachmentPictureList.Remove(item);
				Constants.attachmentImageLists.Remove(item);

				LvAttachment.ItemsSource = null;
				LvAttachment.ItemsSource = attachmentPageVM.AttachmentPictureList;
			}

			// Once the last item is gone, the page goes back to the empty state, reversing what
			// OnAppearing and the add paths switch on.
			if (LvAttachment.ItemsSource.Count() == 0)
			{
				BtnContinue.IsVisible = false;
				GrdNoAttachment.IsVisible = true;
				GrdAttachment.IsVisible = false;
			}
		}
	}
}
