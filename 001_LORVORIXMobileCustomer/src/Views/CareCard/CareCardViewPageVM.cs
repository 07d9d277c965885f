/*
 * Holds the bindable state for a care card detail screen: a caller assigns a Card to
 * CareCardModelDetail, then awaits BindCardData, which copies the card's fields into
 * change-notifying properties the page binds to. The constructor wires the back and record
 * commands and picks a font reference from the selected language setting. The back command pops
 * the page through the INavigation passed in, forcing portrait on iOS first. The record command
 * captures the screen, with a storage permission check on Android and a byte capture handed to a
 * download service elsewhere.
 */
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interface;
using LORVORIX.MobileCustomer.Models;
using RestSharp;
using System;
using System.Runtime.InteropServices.ComTypes;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Collections.ObjectModel;

using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    /// <summary>
    /// Every property setter below compares the new value with the stored one and raises
    /// OnPropertyChanged with the property's name only when they differ. Assigning the same string,
    /// flag or ImageSource reference therefore sends no notification to bindings.
    /// </summary>
    public class CareCardViewPageVM : BaseViewModel
    {
        #region Properties

        /// <summary>
        /// Source card for BindCardData, which reads it without a null check, so it must be
        /// assigned before that call; a null value throws a NullReferenceException. The public
        /// field itself raises no change notification.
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
        /// Starts as an empty collection from the constructor. BindCardData replaces it with a new
        /// copied collection, except for BAU payer cards, where the empty one (or whatever was last
        /// bound) stays.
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
        /// Unlike CardsBenifitList this is not created in the constructor, so it stays null until
        /// BindCardData gets past the BAU payer check.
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
        /// Holds the selected language name itself, such as "Thai", not a font file; the
        /// constructor copies it from settings once.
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

        /// <summary>
        /// Font reference chosen once in the constructor; it does not follow later changes to the
        /// language setting.
        /// </summary>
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

        private InsureCardType _InsureCardTypeFlag;
        public InsureCardType InsureCardTypeFlag
        {
            get { return _InsureCardTypeFlag; }
            set
            {
                if (_InsureCardTypeFlag != value)
                {
                    _InsureCardTypeFlag = value;
                    OnPropertyChanged("InsureCardTypeFlag");
                }
            }
        }

        private CardType _CardTypeFlag;
        public CardType CardTypeFlag
        {
            get { return _CardTypeFlag; }
            set
            {
                if (_CardTypeFlag != value)
                {
                    _CardTypeFlag = value;
                    OnPropertyChanged("CardTypeFlag");
                }
            }
        }

        private ControlTemplate _ContentTemplate;
        public ControlTemplate ContentTemplate
        {
            get { return _ContentTemplate; }
            set
            {
                if (_ContentTemplate != value)
                {
                    _ContentTemplate = value;
                    OnPropertyChanged("ContentTemplate");
                }
            }
        }

        private bool _HasTemplate;
        public bool HasTemplate
        {
            get { return _HasTemplate; }
            set
            {
                if (_HasTemplate != value)
                {
                    _HasTemplate = value;
                    OnPropertyChanged("HasTemplate");
                }
            }
        }

        private BauSpecificType _BauSpecificType;

        public BauSpecificType BauSpecificType
        {
            get { return _BauSpecificType; }
            set
            {
                if (_BauSpecificType != value)
                {
                    _BauSpecificType = value;
                    OnPropertyChanged("BauSpecificType");
                }
            }
        }


        public string token = string.Empty;

        #endregion

        #region Command

        public DelegateCommand BackCommand { get; }
        public DelegateCommand RecordCommand { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Stores the navigation that BackCommandAsync pops. The commands are created here, so the
        /// page can bind them before any card is bound.
        /// </summary>
        public CareCardViewPageVM(INavigation _Nav) : base(null)
        {
            this.Navigation = _Nav;

            BackCommand = new DelegateCommand(BackCommandAsync);
            RecordCommand = new DelegateCommand(RecordCommandAsync);
            CardsBenifitList = new ObservableCollection<CardBenifitHead>();

            LanguageFont = Settings.GeneralSelectedLanguage;

            // The comparison is exact and case-sensitive: "Thai" selects the first font, while any
            // other value, including null or "thai", selects the second.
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
        /// Copies each scalar field, image and flag from CareCardModelDetail into the bound
        /// properties. It then copies the remark and benefit lists into new ObservableCollections,
        /// so later changes to the card's own lists do not appear on the page. Because new
        /// collections are assigned, bindings see one property change per list rather than
        /// item-by-item updates.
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
            CardTypeFlag = CareCardModelDetail.CardTypeFlag;
            CategoryFlag = CareCardModelDetail.CategoryFlag;
            InsureCardTypeFlag = CareCardModelDetail.InsureCardTypeFlag;
            HasTemplate = CareCardModelDetail.HasTemplate;
            BauSpecificType = CareCardModelDetail.BauSpecificType;

            // BAU payer cards stop here after the scalar fields are set, and both lists are left
            // as they were. On a first call this leaves RemarkList null and CardsBenifitList as
            // the constructor's empty collection. Any other combination, such as BAU with a
            // non-payer type, goes on to bind both lists.
            if (CareCardModelDetail.CategoryFlag == PolicyCategory.BAU && CareCardModelDetail.InsureCardTypeFlag == InsureCardType.Payer)
                return;

            // The ObservableCollection constructor throws ArgumentNullException when given null,
            // so both of the card's lists must be non-null here. The exception would surface
            // through the returned Task.
            RemarkList = new ObservableCollection<Remark>(CareCardModelDetail.RemarkList);
            CardsBenifitList = new ObservableCollection<CardBenifitHead>(CareCardModelDetail.CardsBenifitList);
        }

        #endregion

        #region Command handler

        /// <summary>
        /// On iOS the orientation is forced to portrait and 150 ms pass before the page is popped;
        /// on other platforms the pop happens at once. The handler is async void, so the command
        /// does not wait for it to finish.
        /// </summary>
        async void BackCommandAsync(object obj)
        {
            if (Device.OS == TargetPlatform.iOS)
            {
                DependencyService.Get<LORVORIX.MobileCustomer.Interfaces.ISetLandscapeMode>().ForcePortrait();
                await Task.Delay(150);
            }

            await Navigation.PopAsync();
        }

        /// <summary>
        /// Saves an image of the current screen. Android asks for storage permission, then uses the
        /// service's screenshot call followed by an alert. Other platforms capture the screen as
        /// bytes and pass them to the download service, with no alert shown here. An exception
        /// anywhere is caught, and the handler ends without a message.
        /// </summary>
        async void RecordCommandAsync(object obj)
        {
            try
            {
                if (Device.RuntimePlatform == "Android")
                {
                    // Permission is only requested when the current status is not already Granted,
                    // so a user who granted it earlier sees no prompt.
                    var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);
                    if (status != PermissionStatus.Granted)
                    {
                        var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Storage });
                        // The request returns a dictionary keyed by permission, and its Storage
                        // entry replaces the checked status for the branches below.
                        status = results[Permission.Storage];
                    }

                    // Three outcomes follow: Granted captures and confirms, and any status other
                    // than Granted or Unknown shows the denied alert. Unknown matches neither
                    // branch, so the handler ends with no capture and no message.
                    if (status == PermissionStatus.Granted)
                    {
                        var screenCaptureService = DependencyService.Get<IScreenCaptureService>();
                        screenCaptureService.CaptureScreenshotAsync();

                        await Application.Current.MainPage.DisplayAlert("Screenshot Successfully Saved", "",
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
                    // On the non-Android path, CaptureAsync returns the screen as a byte array,
                    // which is passed straight to the download service. No permission check or
                    // confirmation happens here.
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
