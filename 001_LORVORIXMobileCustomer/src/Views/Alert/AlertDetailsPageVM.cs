/*
 * View model for an alert details page that holds a notification and the text shown for it: date,
 * title, message and an optional link. Each setter raises a property change only when the new
 * value differs, so bound views refresh without redundant events. The navigation given to the
 * constructor is kept and used by the back command to pop the current page. No code here copies
 * values from NotificationData into the text properties, so callers set each one separately.
 */
namespace LORVORIX.MobileCustomer.Views.Alert
{
    public class AlertDetailsPageVM : BaseViewModel
    {
        #region Variable
        private Models.NotificationModel _NotificationData;
        private bool _HaveLink;
        private string _UrlLink;
        /// <summary>
        /// CreatedDate, Title and Message start with fixed Thai text, so the page shows it until a
        /// caller assigns new values.
        /// </summary>
        private string _CreatedDate = "3 พฤษภาคม 2562 เวลา 09:00 น.";
        private string _Title = "คุณได้รับสิทธิ์รับ Starbucks e-Coupon มูลค่า 100 บาท";
        private string _Message = "คุณเหลืออีกแค่สเต็ปเดียว! \u00A0โหลด SafeLife App มาแล้ว คลิกลงทะเบียนต่อเลย!! รับทันที Starbucks e-Coupon 100 บาท ได้สิทธิ์ทั้งลูกค้าผู้ถือกรมธรรม์และผู้เยี่ยมชม";
        #endregion
        #region Constructor
        /// <summary>
        /// The base receives null and Navigation is set here instead, so Nav must be non-null for
        /// BackCommand to work.
        /// </summary>
        public AlertDetailsPageVM(Xamarin.Forms.INavigation Nav) : base(null)
        {
            this.Navigation = Nav;
            this.BackCommand = new Common.DelegateCommand(this.BackCommandAsync);
        }
        #endregion
        #region Property
        public Models.NotificationModel NotificationData
        {
            get
            {
                return _NotificationData;
            }
            set
            {
                // The model is compared by reference, so assigning the same instance again raises
                // no event.
                if (_NotificationData != value)
                {
                    _NotificationData = value;
                    this.OnPropertyChanged(nameof(NotificationData));
                }
            }
        }
        public string CreatedDate
        {
            get
            {
                return _CreatedDate;
            }
            set
            {
                // String inequality compares content, so assigning equal text raises no event.
                if (_CreatedDate != value)
                {
                    _CreatedDate = value;
                    this.OnPropertyChanged(nameof(CreatedDate));
                }
            }
        }

        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                if (_Title != value)
                {
                    _Title = value;
                    this.OnPropertyChanged(nameof(Title));
                }
            }
        }

        public string Message
        {
            get
            {
                return _Message;
            }
            set
            {
                if (_Message != value)
                {
                    _Message = value;
                    this.OnPropertyChanged(nameof(Message));
                }
            }
        }

        /// <summary>
        /// HaveLink and UrlLink are independent, and setting one never updates the other.
        /// </summary>
        public bool HaveLink
        {
            get
            {
                return _HaveLink;
            }
            set
            {
                if (_HaveLink != value)
                {
                    _HaveLink = value;
                    this.OnPropertyChanged(nameof(HaveLink));
                }
            }
        }

        public string UrlLink
        {
            get
            {
                return _UrlLink;
            }
            set
            {
                if (_UrlLink != value)
                {
                    _UrlLink = value;
                    this.OnPropertyChanged(nameof(UrlLink));
                }
            }
        }

        #endregion
        #region Command
        public Common.DelegateCommand BackCommand { get; }
        #endregion

        #region function

        /// <summary>
        /// The command parameter is ignored, and because the method is async void the caller cannot
        /// await the pop or catch its failure.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }
        #endregion
    }
}
