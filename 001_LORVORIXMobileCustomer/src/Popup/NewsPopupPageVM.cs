/*
 * View model behind a news popup that exposes the popup's data and image as bindable properties,
 * and whose LinkPage turns the popup's Url into an action. A UrlType of 0 hands a non-blank Url to
 * the external launcher. Any other type is parsed as an app link whose first path segment picks a
 * page to push on the navigation passed to the constructor. Only a matching app link closes every
 * open popup afterwards.
 */
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Popup;
using LORVORIX.MobileCustomer.Resx;
using LORVORIX.MobileCustomer.ViewModels;
using LORVORIX.MobileCustomer.Views;
using LORVORIX.MobileCustomer.Views.GoodStory;
using LORVORIX.MobileCustomer.Views.Promotion;
using LORVORIX.MobileCustomer.Views.SearchHospital;
using DLToolkit.Forms.Controls;
using FFImageLoading;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Popup
{
    public class NewsPopupPageVM : BaseViewModel
    {
        public IEventTracker eventTracker;
        private NewsPopupModel _NewsPopupData;
        private ImageSource _PopupImage;

        /// <summary>
        /// The navigation passed in is kept for LinkPage's page pushes, and the event tracker is
        /// resolved from the DependencyService here.
        /// </summary>
        public NewsPopupPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            eventTracker = DependencyService.Get<IEventTracker>();
        }

        private async void ContinueCommandAsync(object obj)
        {
        }
        public DelegateCommand ContinueCommand
        {
            get;
        }

        /// <summary>
        /// Setters notify bindings only when the new value differs from the stored one, so
        /// assigning the same object again raises no PropertyChanged.
        /// </summary>
        public NewsPopupModel NewsPopupData
        {
            get { return _NewsPopupData; }
            set
            {
                if (_NewsPopupData != value)
                {
                    _NewsPopupData = value;
                    OnPropertyChanged("NewsPopupData");
                }
            }
        }

        public ImageSource PopupImage
        {
            get { return _PopupImage; }
            set
            {
                if (_PopupImage != value)
                {
                    _PopupImage = value;
                    OnPropertyChanged("PopupImage");
                }
            }
        }

        /// <summary>
        /// NewsPopupData must be set before this is called, since both branches read its UrlType
        /// and Url straight away.
        /// </summary>
        public async Task LinkPage()
        {
            if (NewsPopupData.UrlType == 0)
            {
                // A blank Url with UrlType 0 does nothing and leaves the popup open.
                if (!string.IsNullOrWhiteSpace(NewsPopupData.Url))
                {
                    await LauncherExtension.Launcher(NewsPopupData.Url);
                }
            }
            else
            {
                // Any UrlType other than 0 is treated as an in-app link; a null or relative
                // Url does nothing and the popup stays open.
                Uri popupUri;
                if (!Uri.TryCreate(NewsPopupData.Url, UriKind.Absolute, out popupUri))
                {
                    return;
                }

                if (popupUri.Scheme == "member-anywhere" && popupUri.Host.EndsWith("member-anywhere.example", StringComparison.OrdinalIgnoreCase) && popupUri.Segments != null && popupUri.Segments.Length == 3)
                {
                    // The trailing slash is stripped so "promotions/" compares as "promotions",
                    // and the switch lowercases it, so matching ignores case.
                    string urlType = popupUri.Segments[1].Replace("/", "");
                    string urlTypeValue = popupUri.Segments[2];

                    switch (urlType.ToLower())
                    {
                        case "wellness":
                            // The wellness page is pushed only when the value segment is
                            // non-blank, though NewFeed itself is built without it.
                            if (!string.IsNullOrWhiteSpace(urlTypeValue))
                            {
                                // Pushes are queued onto the main thread rather than awaited, so
                                // the popups may close before the new page appears.
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await Navigation.PushAsync(new NewFeed());
                                });
                            }
                            break;

                        case "hospitals":
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await Navigation.PushAsync(new SearchHospitalPage("LandingPage"));
                            });
                            break;

                        case "promotions":
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await Navigation.PushAsync(new PromotionPage());
                            });
                            break;

                        // An unrecognised type opens the whole link through the platform instead
                        // of pushing a page.
                        default:
                            Device.OpenUri(popupUri);
                            break;
                    }

                    // This runs after every case of a matching link, whether or not a page was
                    // pushed.
                    await PopupNavigation.Instance.PopAllAsync(true);
                }
            }
        }

    }
}
