/*
 * Holds the bindable state for a zoomed care card screen, with the same flow as the detail view
 * model. A caller assigns a Card to CareCardModelDetail and awaits BindCardData, which copies the
 * card into change-notifying properties, including both lists in every case. The constructor wires
 * back and record commands and chooses a font reference from the language setting. The back
 * command pops the page first and only then forces portrait on iOS. The record command saves a
 * screen capture, checking storage permission on Android.
 */
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ViewModels;
using RestSharp;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Collections.ObjectModel;

using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using LORVORIX.MobileCustomer.Interface;
using Xamarin.Auth;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    /// <summary>
    /// Each setter raises OnPropertyChanged with its own property name only when the stored value
    /// changes. The names passed as strings must match the property names for bindings to refresh.
    /// </summary>
    public class CareCardZoomPageVM : BaseViewModel
    {
        #region Properties

        /// <summary>
        /// Must be set before BindCardData, which dereferences it on its first line; this field
        /// carries no change notification.
        /// </summary>
        public Card CareCardModelDetail;

        private string _TitleTxt;
        public string TitleTxt
        {
            get { return _TitleTxt; }
            set
            {
                if (_TitleTxt != value)
                {
                    _TitleTxt = value;
                    OnPropertyChanged("TitleTxt");
                }
            }
        }

        private ImageSource _CareCardImg;
        public ImageSource CareCardImg
        {
            get { return _CareCardImg; }
            set
            {
                if (_CareCardImg != value)
                {
                    _CareCardImg = value;
                    OnPropertyChanged("CareCardImg");
                }
            }
        }
        private ImageSource _FrontCardImg;
        public ImageSource FrontCardImg
        {
            get { return _FrontCardImg; }
            set
            {
                if (_FrontCardImg != value)
                {
                    _FrontCardImg = value;
                    OnPropertyChanged("FrontCardImg");
                }
            }
        }
        private ImageSource _BackCardImg;
        public ImageSource BackCardImg
        {
            get { return _BackCardImg; }
            set
            {
                if (_BackCardImg != value)
                {
                    _BackCardImg = value;
                    OnPropertyChanged("BackCardImg");
                }
            }
        }

        private string _MemberFullName;
        public string MemberFullName
        {
            get { return _MemberFullName; }
            set
            {
                if (_MemberFullName != value)
                {
                    _MemberFullName = value;
                    OnPropertyChanged("MemberFullName");
                }
            }
        }

        private string _Subsriber;
        public string Subsriber
        {
            get { return _Subsriber; }
            set
            {
                if (_Subsriber != value)
                {
                    _Subsriber = value;
                    OnPropertyChanged("Subsriber");
                }
            }
        }

        private string _PolicyNo;
        public string PolicyNo
        {
            get { return _PolicyNo; }
            set
            {
                if (_PolicyNo != value)
                {
                    _PolicyNo = value;
                    OnPropertyChanged("PolicyNo");
                }
            }
        }

        private string _MemberNo;
        public string MemberNo
        {
            get { return _MemberNo; }
            set
            {
                if (_MemberNo != value)
                {
                    _MemberNo = value;
                    OnPropertyChanged("MemberNo");
                }
            }
        }

        private string _EffectiveDate;
        public string EffectiveDate
        {
            get { return _EffectiveDate; }
            set
            {
                if (_EffectiveDate != value)
                {
                    _EffectiveDate = value;
                    OnPropertyChanged("EffectiveDate");
                }
            }
        }

        private string _ExpiryDate;
        public string ExpiryDate
        {
            get { return _ExpiryDate; }
            set
            {
                if (_ExpiryDate != value)
                {
                    _ExpiryDate = value;
                    OnPropertyChanged("ExpiryDate");
                }
            }
        }

        private string _Remark;
        public string Remark
        {
            get { return _Remark; }
            set
            {
                if (_Remark != value)
                {
                    _Remark = value;
                    OnPropertyChanged("Remark");
                }
            }
        }

        /// <summary>
        /// Created empty in the constructor and replaced by a new copied collection on every
        /// BindCardData call.
        /// </summary>
        private ObservableCollection<CardBenifitHead> _CardsBenifitList;
        public ObservableCollection<CardBenifitHead> CardsBenifitList
        {
            get { return _CardsBenifitList; }
            set
            {
                if (_CardsBenifitList != value)
                {
                    _CardsBenifitList = value;
                    OnPropertyChanged("CardsBenifitList");
                }
            }
        }

        string _PlanId;
        public string PlanId
        {
            get { return _PlanId; }
            set
            {
                if (_PlanId != value)
                {
                    _PlanId = value;
                    OnPropertyChanged("PlanId");
                }
            }
        }


        /// <summary>
        /// Null until BindCardData runs, since the constructor does not create it.
        /// </summary>
        private ObservableCollection<Remark> _RemarkList;
        public ObservableCollection<Remark> RemarkList
        {
            get { return _RemarkList; }
            set
            {
                if (_RemarkList != value)
                {
                    _RemarkList = value;
                    OnPropertyChanged("RemarkList");
                }
            }
        }

        private string _MemberCardType;
        public string MemberCardType
        {
            get { return _MemberCardType; }
            set
            {
                if (_MemberCardType != value)
                {
                    _MemberCardType = value;
                    OnPropertyChanged("MemberCardType");
                }
            }
        }
        /// <summary>
        /// Filled from the card's CardTypeFlag, but this view model exposes it under the name
        /// CardType, so page bindings use CardType here.
        /// </summary>
        private CardType _CardType;
        public CardType CardType
        {
            get { return _CardType; }
            set
            {
                if (_CardType != value)
                {
                    _CardType = value;
                    OnPropertyChanged("CardType");
                }
            }
        }
        private PolicyCategory _CategoryFlag;
        public PolicyCategory CategoryFlag
        {
            get { return _CategoryFlag; }
            set
            {
                if (_CategoryFlag != value)
                {
                    _CategoryFlag = value;
                    OnPropertyChanged("CategoryFlag");
                }
            }
        }

        /// <summary>
        /// Holds the selected language name copied from settings, not a font file.
        /// </summary>
        private string _LanguageFont;
        public string LanguageFont
        {
            get { return _LanguageFont; }
            set
            {
                if (_LanguageFont != value)
                {
                    _LanguageFont = value;
                    OnPropertyChanged("LanguageFont");
                }
            }
        }

        private string _AndroidLanguageFont;
        public string AndroidLanguageFont
        {
            get { return _AndroidLanguageFont; }
            set
            {
                if (_AndroidLanguageFont != value)
                {
                    _AndroidLanguageFont = value;
                    OnPropertyChanged("AndroidLanguageFont");
                }
            }
        }

        public string token = string.Empty;

        #endregion

        #region Command

        public DelegateCommand BackCommand { get; }
        public DelegateCommand RecordCommand { get; }

        #endregion

        #region ConstructorView

        /// <summary>
        /// Keeps the passed navigation for BackCommandAsync. It also sets up the commands, an empty
        /// benefit list and the fonts before any card is bound.
        /// </summary>
        public CareCardZoomPageVM(INavigation _Nav) : base(null)
        {
            this.Navigation = _Nav;

            BackCommand = new DelegateCommand(BackCommandAsync);
            RecordCommand = new DelegateCommand(RecordCommandAsync);
            CardsBenifitList = new ObservableCollection<CardBenifitHead>();

            LanguageFont = Settings.GeneralSelectedLanguage;

            // Only the exact value "Thai" picks the first font reference; every other value, null
            // included, picks the second. The choice is fixed for the life of this instance.
            if (Settings.GeneralSelectedLanguage == "Thai")
            {
                AndroidLanguageFont = "DBHelvethaicaXBdv3.2.ttf#DBHelvethaicaXBdv3.2";
            }
            else
            {
                AndroidLanguageFont = "Gotham-Medium.ttf#Gotham-Medium";
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// Copies the card's text fields, images, card type and category into the bound properties,
        /// then always rebuilds RemarkList and CardsBenifitList as new collections copied from the
        /// card. Unlike the detail view model, there is no early return for BAU payer cards. The
        /// insurer card type, template and BAU fields are not copied.
        /// </summary>
        public async Task BindCardData()
        {
            TitleTxt = CareCardModelDetail.PolicyNo;
            MemberFullName = CareCardModelDetail.MemberFullName;
            Subsriber = CareCardModelDetail.Subsriber;
            PolicyNo = CareCardModelDetail.PolicyNo;
            MemberNo = CareCardModelDetail.MemberNo;
            EffectiveDate = CareCardModelDetail.EffectiveDate;
            ExpiryDate = CareCardModelDetail.ExpiryDate;
            PlanId = CareCardModelDetail.PlanId;
            Remark = CareCardModelDetail.Remark;
            CareCardImg = CareCardModelDetail.CareCardImg;
            FrontCardImg = (ImageSource)CareCardModelDetail.FrontCardShow;
            BackCardImg = (ImageSource)CareCardModelDetail.BackCardShow;
            CardType = CareCardModelDetail.CardTypeFlag;
            CategoryFlag = CareCardModelDetail.CategoryFlag;
            // Both copies need non-null lists on the card, because the ObservableCollection
            // constructor throws ArgumentNullException on null. That exception faults the returned
            // Task after the scalar properties have already been set.
            RemarkList = new ObservableCollection<Remark>(CareCardModelDetail.RemarkList);
            CardsBenifitList = new ObservableCollection<CardBenifitHead>(CareCardModelDetail.CardsBenifitList);
        }

        #endregion

        #region Command handler

        /// <summary>
        /// Pops the page first and then, on iOS, forces portrait with no delay in between. The
        /// rotation is requested only after the pop has completed.
        /// </summary>
        async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
            if (Device.OS == TargetPlatform.iOS)
            {
                DependencyService.Get<LORVORIX.MobileCustomer.Interfaces.ISetLandscapeMode>().ForcePortrait();
            }
        }

        /// <summary>
        /// Saves the current screen. On Android this follows a storage permission check and ends
        /// with an alert that names a location under Internal Storage. Elsewhere it captures bytes
        /// and passes them to the download service. Exceptions are caught, and the handler ends
        /// silently.
        /// </summary>
        async void RecordCommandAsync(object obj)
        {
            try
            {
                if (Device.RuntimePlatform == "Android")
                {
                    // Requests the permission only when the check does not already report Granted,
                    // then takes the Storage entry from the result as the new status.
                    var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);
                    if (status != PermissionStatus.Granted)
                    {
                        var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Storage });
                        status = results[Permission.Storage];
                    }

                    // Granted captures and confirms, and a status other than Granted or Unknown
                    // shows the denied alert. Unknown falls through both branches, so nothing is
                    // captured and no alert appears.
                    if (status == PermissionStatus.Granted)
                    {
                        var screenCaptureService = DependencyService.Get<IScreenCaptureService>();
                        screenCaptureService.CaptureScreenshotAsync();

                        await Application.Current.MainPage.DisplayAlert("Screenshot Successfully Saved",
                            "Please find  at location Internal Storage/DCIM/Screenshots ",
                            "OK");

                        return;
                    }
                    else if (status != PermissionStatus.Unknown)
                    {
                        await Application.Current.MainPage.DisplayAlert("Stroge Permission Denied",
                            "Can not continue, try again.", "OK");
                        return;
                    }
                }
                else
                {

                    // Other platforms skip the permission check: CaptureAsync yields the image
                    // bytes, which go directly to the download service without a confirmation
                    // here.
                    var screenCaptureService = DependencyService.Get<IScreenCaptureService>();
                    byte[] imgData = await screenCaptureService.CaptureAsync();

                    var downloadService = DependencyService.Get<IDownloadService>();
                    downloadService.DownloadImage(imgData);


                }

            }
            catch (Exception)
            {

            }
        }

        #endregion
    }
}
