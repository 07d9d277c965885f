/*
 * View model for a promotion detail page: it holds bindable state for the page (image, detail
 * model, image list, slide position, topic, description and a loading flag) and a back command
 * that leaves the page. Each setter stores a value and raises a change notification only when the
 * new value differs from the stored one. The loading image name is worked out from the language
 * setting each time it is read.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using GalaSoft.MvvmLight.Messaging;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Promotion
{
    /// <summary>
    /// Plain data holder for one indicator; IsCurrent and IsNotCurrent are separate properties, so
    /// a caller must set both.
    /// </summary>
    public class IndicatorModel
    {
        public bool IsCurrent { get; set; }
        public bool IsNotCurrent { get; set; }
        public string Id { get; set; }
    }
    public class PromotionDetailPageVM : BaseViewModel
    {
        #region Field
        private string _PromotionImage;
        private PromotionModel _PromotionDetail;
        private ObservableCollection<PromotionImage> _PromotionDetailList;
        double _slidePosition;
        private string _Topic;
        private string _Description;
        private bool _Showloading;
        #endregion
        #region Constructor
        /// <summary>
        /// The navigation passed in is what BackCommandAsync pops from. BackCommand is built here
        /// once and has no setter, so bindings always see the same command object.
        /// </summary>
        public PromotionDetailPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
        }
        #endregion
        #region Properties
        public string PromotionImage
        {
            get { return _PromotionImage; }
            set
            {
                if (_PromotionImage != value)
                {
                    _PromotionImage = value;
                    OnPropertyChanged(nameof(PromotionImage));
                }
            }
        }
        public PromotionModel PromotionDetail
        {
            get { return _PromotionDetail; }
            set
            {
                if (_PromotionDetail != value)
                {
                    _PromotionDetail = value;
                    OnPropertyChanged(nameof(PromotionDetail));
                }
            }
        }
        public ObservableCollection<PromotionImage> PromotionDetailList
        {
            get { return _PromotionDetailList; }
            set
            {
                // The check compares collection references, so assigning a new collection
                // notifies, while adding items to the current one does not raise this event.
                if (_PromotionDetailList != value)
                {
                    _PromotionDetailList = value;
                    OnPropertyChanged(nameof(PromotionDetailList));
                }
            }
        }
        public double SlidePosition
        {
            get { return _slidePosition; }
            set
            {
                // Exact double comparison; since NaN never equals itself, assigning NaN raises a
                // notification every time.
                if (_slidePosition != value)
                {
                    _slidePosition = value;
                    OnPropertyChanged(nameof(SlidePosition));
                }
            }
        }
        public string Topic
        {
            get { return _Topic; }
            set
            {
                if (_Topic != value)
                {
                    _Topic = value;
                    OnPropertyChanged(nameof(Topic));
                }
            }
        }
        public string Description
        {
            get { return _Description; }
            set
            {
                if (_Description != value)
                {
                    _Description = value;
                    OnPropertyChanged(nameof(Description));
                }
            }
        }
        public bool Showloading
        {
            get { return _Showloading; }
            set
            {
                if (_Showloading != value)
                {
                    _Showloading = value;
                    OnPropertyChanged(nameof(Showloading));
                }
            }
        }

        /// <summary>
        /// Computed on every read with no setter and no change event, so a later language change is
        /// not pushed to bound views. Only the exact value "Thai" picks the Thai image; anything
        /// else, null included, picks English.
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

        #endregion
        #region Method
        public async Task GetPromotions()
        {
            
        }

        /// <summary>
        /// The command parameter is ignored. Passing false pops the page without animation.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync(false);
        }
        #endregion
    }
}
