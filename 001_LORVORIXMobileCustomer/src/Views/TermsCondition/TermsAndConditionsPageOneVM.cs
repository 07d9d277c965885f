/*
 * Drives the first terms-and-conditions page. The page's consent choice is held in Part1Flag, and
 * ValidatedFunc turns that choice into the Continue button's enabled flag, colours and arrow
 * image, while the two commands navigate away. IsPage travels with the flow: it picks the back
 * behaviour here and is handed to the second page on continue. The Part1Flag setter only raises a
 * change notification, so ValidatedFunc must be called after each consent change for the button to
 * follow it.
 */
using System;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Common;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.TermsCondition
{
    public partial class TermsAndConditionsPageOne : ContentPage
    {
        /// <summary>
        /// InitializeComponent builds the XAML-defined content of this partial page.
        /// </summary>
        public TermsAndConditionsPageOne()
        {
            InitializeComponent();
        }
    }

    public class TermsAndConditionsPageOneVM : BaseViewModel
    {
        private string _IsPage;
        public string IsPage
        {
            get
            {
                return _IsPage;
            }

            set
            {
                if (_IsPage != value)
                {
                    _IsPage = value;
                    OnPropertyChanged("IsPage");
                }
            }
        }

        private Models.ConsentState _Part1Flag;
        public Models.ConsentState Part1Flag
        {
            get
            {
                return _Part1Flag;
            }

            set
            {
                if (_Part1Flag != value)
                {
                    _Part1Flag = value;
                    OnPropertyChanged("Part1Flag");

                }
            }
        }

        private bool _ContinueBtnState;
        public bool ContinueBtnState
        {
            get
            {
                return _ContinueBtnState;
            }

            set
            {
                if (_ContinueBtnState != value)
                {
                    _ContinueBtnState = value;
                    OnPropertyChanged("ContinueBtnState");

                }
            }
        }

        /// <summary>
        /// These defaults match the declined branch of ValidatedFunc, so the button starts out
        /// grey, and ContinueBtnState starts false, before any validation runs.
        /// </summary>
        private Color _ContinueBtnColor = Color.FromHex("#D7D7D7");
        public Color ContinueBtnColor
        {
            get
            {
                return _ContinueBtnColor;
            }

            set
            {
                if (_ContinueBtnColor != value)
                {
                    _ContinueBtnColor = value;
                    OnPropertyChanged("ContinueBtnColor");

                }
            }
        }


        private Color _ContinueBtnColorText = Color.FromHex("#AFAFAF");
        public Color ContinueBtnColorText
        {
            get
            {
                return _ContinueBtnColorText;
            }

            set
            {
                if (_ContinueBtnColorText != value)
                {
                    _ContinueBtnColorText = value;
                    OnPropertyChanged("ContinueBtnColorText");

                }
            }
        }

        private string _ContinueBtnArrow = "lightGrayArrow.png";
        public string ContinueBtnArrow
        {
            get
            {
                return _ContinueBtnArrow;
            }

            set
            {
                if (_ContinueBtnArrow != value)
                {
                    _ContinueBtnArrow = value;
                    OnPropertyChanged("ContinueBtnArrow");

                }
            }
        }

        public DelegateCommand BackCommand { get; }
        public DelegateCommand ContinueCommand { get; }

        /// <summary>
        /// Both commands rely on the stored Navigation for PopAsync and PushAsync.
        /// </summary>
        public TermsAndConditionsPageOneVM(INavigation _Nav) : base(null)
        {
            this.Navigation = _Nav;

            this.BackCommand = new DelegateCommand(BackCommandAsync);
            this.ContinueCommand = new DelegateCommand(ContinueCommandAsync);

        }

        private async void BackCommandAsync(object obj)
        {
            // "Launch" sends the user to a new navigation stack rooted at the landing page,
            // replacing the main page instead of popping.
            if (IsPage.Equals("Launch"))
            {
                Application.Current.MainPage = new NavigationPage(new Landing.LandingPage());
            }
            else
            {
                await Navigation.PopAsync();
            }

        }

        private async void ContinueCommandAsync(object obj)
        {
            // All four must hold: accepted consent, the enabled flag, the exact active colour set
            // by ValidatedFunc, and FlagClick. Because the colour is checked too, continuing also
            // depends on the button's visual state matching an accepted validation.
            if (Part1Flag == Models.ConsentState.Accept && ContinueBtnState && ContinueBtnColor == Color.FromHex("#150F96") && FlagClick)
            {
                // FlagClick is cleared before the awaited push and set again after it, so a second
                // tap during navigation fails the guard and page two is not pushed twice.
                FlagClick = false;
                Constants.ConsentRegisterPart1 = Part1Flag;

                await Navigation.PushAsync(new TermsAndConditionsPageTwo(IsPage));
                // Written only after the push completes. Inside this branch Part1Flag was Accept,
                // so this stores "Y" unless the flag changed during the await.
                Settings.GeneralCurrentConsentRegisterPart1 = Part1Flag == Models.ConsentState.Accept ? "Y" : "N";
                FlagClick = true;
            }
        }

        /// <summary>
        /// Example: Accept gives an enabled button with #150F96 background, white text and
        /// arrow.png. Any other state, including the default, gives the disabled grey look.
        /// </summary>
        public async void ValidatedFunc()
        {
            if (Part1Flag == Models.ConsentState.Accept)
            {
                ContinueBtnState = true;
                ContinueBtnColor = Color.FromHex("#150F96");
                ContinueBtnColorText = Color.FromHex("#FFFFFF");
                ContinueBtnArrow = "arrow.png";
            }
            else
            {
                ContinueBtnState = false;
                ContinueBtnColor = Color.FromHex("#D7D7D7");
                ContinueBtnColorText = Color.FromHex("#AFAFAF");
                ContinueBtnArrow = "lightGrayArrow.png";

            }
        }

    }
}
