/*
 * Drives the telemedicine screens: it loads the virtual app sections, builds tappable tiles for
 * hospital and network medicine apps, and runs a two-page terms-and-consent flow. On the consent
 * pages, ValidatedFunc turns PageType and the consent flags into the Continue button's enabled
 * state, colors and arrow. ContinueCommandAsync checks the same conditions again, including the
 * button color, before it moves from page one to page two, or, from page two, sends consent and
 * rewrites the stack so Services replaces the terms pages. Each network method checks connectivity
 * and runs the business-code call inside Task.Run. Callbacks move work to the main thread with
 * Device.BeginInvokeOnMainThread before they touch bound properties or navigation. Settings is the
 * shared state that picks the language and the registered or unregistered path, and it receives
 * the accept results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.BusinessCode;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using Plugin.Connectivity;
using Xamarin.Forms;
using Constants = LORVORIX.MobileCustomer.Helpers.Constants;

namespace LORVORIX.MobileCustomer.Views.Telemed
{
    public class TelemedVM : BaseViewModel
    {
        /// <summary>
        /// Selects which consent page the shared logic serves. ValidatedFunc and
        /// ContinueCommandAsync call PageType.Equals with "PageOne" and "PageTwo", so a null value
        /// throws there, and any other string makes both do nothing.
        /// </summary>
        private string _PageType;
        public string PageType
        {
            set
            {
                if (_PageType != value)
                {
                    _PageType = value;
                    OnPropertyChanged(nameof(PageType));
                }
            }
            get
            {
                return _PageType;
            }
        }

        /// <summary>
        /// Raised by SendConsentAsync while the consent request runs. It is set back to false after
        /// the request task, in the success and failure callbacks, when offline, and in the catch
        /// path.
        /// </summary>
        private bool _Showloading;
        public bool Showloading
        {
            set
            {
                if (_Showloading != value)
                {
                    _Showloading = value;
                    OnPropertyChanged(nameof(Showloading));
                }
            }
            get
            {
                return _Showloading;
            }
        }

        /// <summary>
        /// Chooses the loading GIF by language: exactly "Thai" gives the Thai file, and any other
        /// value, null included, gives the English one. No change notification is raised for it, so
        /// a language switch shows only when the binding reads it again.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                if (Settings.GeneralSelectedLanguage == "Thai")
                    return "showloading_th.gif";
                else
                    return "showloading_en.gif";
            }
        }


        /// <summary>
        /// Replaced as a whole by GetTelemedApps. The setter compares references, so assigning the
        /// same list instance, or editing the list in place, raises no PropertyChanged.
        /// </summary>
        private List<VirtualSectionList> _virtualAppList;
        public List<VirtualSectionList> virtualAppList
        {
            set
            {
                if (_virtualAppList != value)
                {
                    _virtualAppList = value;
                    OnPropertyChanged(nameof(virtualAppList));
                }
            }
            get
            {
                return _virtualAppList;
            }
        }

        /// <summary>
        /// SortingHospitalApp and GetGridHospitalApp iterate this list directly, so it has to be
        /// assigned before either is called.
        /// </summary>
        private List<TelemedApp> _hospitalAppList;
        public List<TelemedApp> hospitalAppList
        {
            set
            {
                if (_hospitalAppList != value)
                {
                    _hospitalAppList = value;
                    OnPropertyChanged(nameof(hospitalAppList));
                }
            }
            get
            {
                return _hospitalAppList;
            }
        }

        /// <summary>
        /// Read by SortingNetworkMedicineApp and GetGridNetworkApp with no null check, just as
        /// hospitalAppList is.
        /// </summary>
        private List<TelemedApp> _networkMedicineList;
        public List<TelemedApp> networkMedicineList
        {
            set
            {
                if (_networkMedicineList != value)
                {
                    _networkMedicineList = value;
                    OnPropertyChanged(nameof(networkMedicineList));
                }
            }
            get
            {
                return _networkMedicineList;
            }
        }

        /// <summary>
        /// The page-one consent choice. When PageType is "PageOne", both ValidatedFunc and
        /// ContinueCommandAsync test it for Accept.
        /// </summary>
        private ConsentState _Part1Flag;
        public ConsentState Part1Flag
        {
            set
            {
                if (_Part1Flag != value)
                {
                    _Part1Flag = value;
                    OnPropertyChanged(nameof(Part1Flag));
                }
            }
            get
            {
                return _Part1Flag;
            }
        }

        /// <summary>
        /// The page-two consent choice. On page two, part one is read from
        /// Constants.ConsentTelemedPart1, not from Part1Flag, so that value must already hold the
        /// page-one result.
        /// </summary>
        private ConsentState _Part2Flag;
        public ConsentState Part2Flag
        {
            set
            {
                if (_Part2Flag != value)
                {
                    _Part2Flag = value;
                    OnPropertyChanged(nameof(Part2Flag));
                }
            }
            get
            {
                return _Part2Flag;
            }
        }

        /// <summary>
        /// ContinueBtnState, ContinueBtnColor, ContinueBtnColorText and ContinueBtnArrow are set
        /// together by ValidatedFunc. ContinueCommandAsync requires both ContinueBtnState and the
        /// color "#150F96", so changing one of them alone keeps Continue from acting.
        /// </summary>
        private bool _ContinueBtnState;
        public bool ContinueBtnState
        {
            set
            {
                if (_ContinueBtnState != value)
                {
                    _ContinueBtnState = value;
                    OnPropertyChanged(nameof(ContinueBtnState));
                }
            }
            get
            {
                return _ContinueBtnState;
            }
        }

        /// <summary>
        /// The starting gray, together with the text color and arrow below, matches the disabled
        /// set that ValidatedFunc writes, so the button starts out disabled before validation runs.
        /// </summary>
        private Color _ContinueBtnColor = Color.FromHex("#D7D7D7");
        public Color ContinueBtnColor
        {
            set
            {
                if (_ContinueBtnColor != value)
                {
                    _ContinueBtnColor = value;
                    OnPropertyChanged(nameof(ContinueBtnColor));
                }
            }
            get
            {
                return _ContinueBtnColor;
            }
        }

        private Color _ContinueBtnColorText = Color.FromHex("#AFAFAF");
        public Color ContinueBtnColorText
        {
            set
            {
                if (_ContinueBtnColorText != value)
                {
                    _ContinueBtnColorText = value;
                    OnPropertyChanged(nameof(ContinueBtnColorText));
                }
            }
            get
            {
                return _ContinueBtnColorText;
            }
        }

        private string _ContinueBtnArrow = "lightGrayArrow.png";
        public string ContinueBtnArrow
        {
            set
            {
                if (_ContinueBtnArrow != value)
                {
                    _ContinueBtnArrow = value;
                    OnPropertyChanged(nameof(ContinueBtnArrow));
                }
            }
            get
            {
                return _ContinueBtnArrow;
            }
        }

        public DelegateCommand BackCommand { private set; get; }
        public DelegateCommand BackToMainCommand { private set; get; }
        /// <summary>
        /// ApplicationTapCommand is attached to the hospital tiles and ApplicationTapCommand2 to
        /// the network tiles built in the GetGrid methods. Each tile passes its item's link as the
        /// parameter.
        /// </summary>
        public Command ApplicationTapCommand { private set; get; }
        public Command ApplicationTapCommand2 { private set; get; }
        public Command GoToApplicationTapCommand { private set; get; }
        public DelegateCommand AcceptTermsConditionsCommand { private set; get; }
        public DelegateCommand ContinueCommand { private set; get; }

        /// <summary>
        /// Passes null to the base constructor. All navigation in this class goes through the
        /// supplied INavigation. The tap commands are Command&lt;string&gt; because the tiles and
        /// launcher pass a string link.
        /// </summary>
        public TelemedVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;

            BackCommand = new DelegateCommand(BackCommandAsync);
            BackToMainCommand = new DelegateCommand(BackToMainCommandAsync);
            AcceptTermsConditionsCommand = new DelegateCommand(AcceptTermsConditionsCommandAsync);
            ApplicationTapCommand = new Command<string>(ApplicationTapCommandAsync);
            ApplicationTapCommand2 = new Command<string>(ApplicationTapCommandAsync2);
            GoToApplicationTapCommand = new Command<string>(GoToApplicationTapCommandAsync);
            ContinueCommand = new DelegateCommand(ContinueCommandAsync);
        }

        /// <summary>
        /// Fills display fields on each item in place and keeps the list's order. pictureForShow
        /// falls back to telemedDrService.png when picture is null, empty or whitespace.
        /// textForShow takes the Thai or English name by language. transformation gets a
        /// RoundedTransformation(130). There is no await, so the task is already finished when the
        /// method returns.
        /// </summary>
        public async Task SortingHospitalApp()
        {
            foreach (var item in this.hospitalAppList)
            {
                item.pictureForShow = string.IsNullOrWhiteSpace(item.picture) ? "telemedDrService.png" : item.picture;
                item.textForShow = Settings.GeneralSelectedLanguage == "Thai" ? item.nameInThai : item.nameInEnglish;
                item.transformation = new List<FFImageLoading.Work.ITransformation>
                {
                    new FFImageLoading.Transformations.RoundedTransformation(130)
                };
            }
        }

        /// <summary>
        /// Same per-item preparation as SortingHospitalApp, applied to networkMedicineList.
        /// </summary>
        public async Task SortingNetworkMedicineApp()
        {
            foreach (var item in this.networkMedicineList)
            {
                item.pictureForShow = string.IsNullOrWhiteSpace(item.picture) ? "telemedDrService.png" : item.picture;
                item.textForShow = Settings.GeneralSelectedLanguage == "Thai" ? item.nameInThai : item.nameInEnglish;
                item.transformation = new List<FFImageLoading.Work.ITransformation>
                {
                    new FFImageLoading.Transformations.RoundedTransformation(130)
                };
            }
        }
        
        /// <summary>
        /// Builds one Grid per hospital app, in list order: image in row 0, wrapped name label in
        /// row 1, and a tap recognizer. Image and text are taken straight from picture and the name
        /// fields, so this does not depend on SortingHospitalApp having run. For example, two items
        /// give two grids, and tapping the second sends that item's link to ApplicationTapCommand.
        /// </summary>
        public List<Grid> GetGridHospitalApp()
        {
            List<Grid> gridList = new List<Grid>();
            foreach (var item in hospitalAppList)
            {
                var image = new FFImageLoading.Forms.CachedImage
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 95,
                    HeightRequest = 95,
                    Source = string.IsNullOrWhiteSpace(item.picture) ? "telemedDrService.png" : item.picture,
                    Transformations = new List<FFImageLoading.Work.ITransformation>
                    {
                        new FFImageLoading.Transformations.RoundedTransformation(130)
                    }
                };

                // Two Auto rows let the height follow the 95-unit image and however many lines the
                // label wraps to. RowSpacing 3 separates them.
                Grid tmpGrid = new Grid { RowSpacing = 3, WidthRequest = 100 };
                tmpGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                tmpGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var txt = new CustomLabel
                {
                    Text = Settings.GeneralSelectedLanguage == "Thai" ? item.nameInThai : item.nameInEnglish,
                    StyleId = "Regular",
                    FontFamily = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2",
                    FontSize = 18,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    TextColor = Color.FromHex("#4B4E53"),
                    LineBreakMode = LineBreakMode.WordWrap
                };

                // The link is captured when the tile is built, so a later change to item.link does
                // not reach an existing tile.
                tmpGrid.GestureRecognizers.Add(new TapGestureRecognizer { Command = ApplicationTapCommand, CommandParameter = item.link });
                // Adding without a position puts the image at column 0, row 0. Children.Add(view,
                // left, top) then places the label at column 0, row 1.
                tmpGrid.Children.Add(image);
                tmpGrid.Children.Add(txt, 0, 1);

                gridList.Add(tmpGrid);
            }

            return gridList;
        }
        
        /// <summary>
        /// Same tile layout as GetGridHospitalApp, built from networkMedicineList and wired to
        /// ApplicationTapCommand2, so the two tile sets can be handled separately.
        /// </summary>
        public List<Grid> GetGridNetworkApp()
        {
            List<Grid> gridList = new List<Grid>();

            foreach (var item in networkMedicineList)
            {
                var image = new FFImageLoading.Forms.CachedImage
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 95,
                    HeightRequest = 95,
                    Source = string.IsNullOrWhiteSpace(item.picture)? "telemedDrService.png" : item.picture,
                    Transformations = new List<FFImageLoading.Work.ITransformation>
                    {
                        new FFImageLoading.Transformations.RoundedTransformation(130)
                    }
                };

                Grid tmpGrid = new Grid { RowSpacing = 3, WidthRequest = 100 };
                tmpGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                tmpGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var txt = new CustomLabel
                {
                    Text = Settings.GeneralSelectedLanguage =="Thai" ? item.nameInThai : item.nameInEnglish,
                    StyleId = "Regular",
                    FontFamily = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2",
                    FontSize = 18,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    TextColor = Color.FromHex("#4B4E53"),
                    LineBreakMode = LineBreakMode.WordWrap
                };
                tmpGrid.GestureRecognizers.Add(new TapGestureRecognizer { Command = ApplicationTapCommand2, CommandParameter = item.link });
                tmpGrid.Children.Add(image);
                tmpGrid.Children.Add(txt, 0, 1);

                gridList.Add(tmpGrid);
            }

            return gridList;
        }

        private async void ApplicationTapCommandAsync(string param)
        {
        }

        private async void ApplicationTapCommandAsync2(string param)
        {
        }



        /// <summary>
        /// Pushes a GoToAppPage for the chosen app and its section. Being async void, it gives the
        /// caller nothing to await.
        /// </summary>
        public async void ApplicationTap(VirtualAppList vapp, VirtualSectionList vsec)
        {
            await Navigation.PushAsync(new GoToAppPage(vapp, vsec));
        }

        /// <summary>
        /// Both this command handler and GoToAppTap forward the string unchanged to
        /// LauncherExtension.Launcher.
        /// </summary>
        private async void GoToApplicationTapCommandAsync(string param)
        {
            await Helpers.LauncherExtension.Launcher(param);
        }

        public async void GoToAppTap(string param)
        {
            await Helpers.LauncherExtension.Launcher(param);
        }

        private async void AcceptTermsConditionsCommandAsync(object obj)
        {
        }

        /// <summary>
        /// FlagClick blocks a second tap from running while one is in progress. It is cleared on
        /// entry and restored after the navigation awaits complete.
        /// </summary>
        private async void ContinueCommandAsync(object obj)
        {
            if (FlagClick)
            {
                FlagClick = false;

                // Page one moves forward only when its consent is Accept and the button shows the
                // enabled state and color. Otherwise the tap does nothing beyond clearing
                // DeeplinkFlag.
                if (PageType.Equals("PageOne") && Part1Flag == ConsentState.Accept && ContinueBtnState && ContinueBtnColor == Color.FromHex("#150F96"))
                {
                    await Navigation.PushAsync(new TermsConditionPageTwo());
                }
                else if (PageType.Equals("PageTwo") && Constants.ConsentTelemedPart1 == ConsentState.Accept && Part2Flag == ConsentState.Accept && ContinueBtnState && ContinueBtnColor == Color.FromHex("#150F96"))
                {
                    // A registered user has a non-empty GeneralUserId and a non-whitespace
                    // GeneralAccessUserId. That user goes through GetUserInfo, which sends consent
                    // with the profile's ID card and passport numbers. Everyone else sends consent
                    // with both left empty.
                    if ((!string.IsNullOrEmpty(Settings.GeneralUserId)) && (!string.IsNullOrWhiteSpace(Settings.GeneralAccessUserId)))
                    {
                        await GetUserInfo();
                    }
                    else
                    {
                        await SendConsentAsync(string.Empty, string.Empty);
                    }


                    // Replaces the page below the current one with Services, then pops the current
                    // page. For example, [Home, P1, P2] becomes [Home, P2], then [Home, Services,
                    // P2], then [Home, Services]. The stack needs at least two pages, or indexing
                    // Count - 2 throws.
                    Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                    Navigation.InsertPageBefore(new Services(), Navigation.NavigationStack.Last());
                    await Navigation.PopAsync();
                }

                // Cleared on every tap that passes the FlagClick guard, whether or not a branch
                // matched.
                Constants.DeeplinkFlag = false;

                FlagClick = true;
            }
        }

        /// <summary>
        /// Call after any consent flag changes, so the Continue button reflects it. Each page maps
        /// its condition to either the blue enabled set or the gray disabled set. For example, with
        /// PageType "PageTwo", ConsentTelemedPart1 Accept and Part2Flag not Accept, the gray set
        /// with lightGrayArrow.png is applied.
        /// </summary>
        public async void ValidatedFunc()
        {
            if (PageType.Equals("PageOne"))
            {
                if (Part1Flag == ConsentState.Accept)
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
            else if (PageType.Equals("PageTwo"))
            {
                if (Constants.ConsentTelemedPart1 == ConsentState.Accept && Part2Flag == ConsentState.Accept && Part2Flag == ConsentState.Accept)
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

        /// <summary>
        /// BackCommandAsync, BackToPreviousPage and BackToMainCommandAsync each pop exactly one
        /// page. The "main" variant does not pop to the root.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        public async void BackToPreviousPage()
        {
            await Navigation.PopAsync();
        }

        private async void BackToMainCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        /// <summary>
        /// When offline it shows an alert and makes no call. Online, the request runs inside
        /// Task.Run. The success callback casts the result to VirtualAppReponse and assigns
        /// virtualAppList on the main thread only when the response has at least one entry, so an
        /// empty response keeps the previous list. The failure callback does nothing, and a null
        /// _businessCode skips the call silently.
        /// </summary>
        public async Task GetTelemedApps()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                            await _businessCode.GetTelemedVirtualAppApi(
                            objj =>
                           {
                               try
                               {
                                   var result = objj as VirtualAppReponse;
                                   Device.BeginInvokeOnMainThread(async () =>
                                   {
                                       if (result != null && result.content.Count > 0)
                                       {
                                           virtualAppList = result.content;                                           
                                       }
                                   });
                               }
                               catch (Exception ex)
                               {

                               }
                           },
                            objj =>
                            {
                            });
                    }).ConfigureAwait(false);
                }
                else
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
            }
            catch (Exception ex)
            {
                // Shown for exceptions that reach this outer try. An exception thrown inside the
                // success callback's try is caught and dropped there.
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        /// <summary>
        /// userTemp is null when GeneralUserId is empty; otherwise it is GeneralAccessUserId. The
        /// request therefore always carries the device ID, and a user ID only for a registered
        /// user.
        /// </summary>
        public async Task AcceptTelemedTerms(string deviceIdentifier)
        {
            var userTemp = string.IsNullOrEmpty(Settings.GeneralUserId) ? null : Settings.GeneralAccessUserId;

            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                            await _businessCode.AcceptTelemedTermsApi(
                                new TelemedAcceptTermsReq
                                {
                                    deviceID = deviceIdentifier,
                                    userID = userTemp,
                                },
                            objj =>
                            {
                                try
                                {
                                    var result = objj as TelemedAcceptTermsResponse;
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (result != null)
                                        {
                                            // The accepted marker depends only on GeneralUserId
                                            // here, while SendConsentAsync requires both user IDs
                                            // for "Accepted".
                                            if (!string.IsNullOrEmpty(Settings.GeneralUserId))
                                            {
                                                Settings.TelemedTermsAccepted = "Accepted";
                                            }
                                            else
                                            {
                                                Settings.TelemedTermsAccepted = "AcceptedWithNoRegister";
                                            }

                                            // Same stack rewrite as on the consent page: the page
                                            // under the current one becomes Services, then the
                                            // current page is popped.
                                            Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                                            Navigation.InsertPageBefore(new Services(), Navigation.NavigationStack.Last());
                                            await Navigation.PopAsync();
                                        }
                                    });
                                }
                                catch (Exception ex)
                                {
                                }
                            },
                            async objj =>
                            {
                                // On failure, Services is pushed on top and the terms pages stay
                                // beneath it.
                                await Navigation.PushAsync(new Services());
                            });
                    }).ConfigureAwait(false);
                }
                else
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
        }

        /// <summary>
        /// Unlike the other calls, being offline here does nothing and shows no alert. On success
        /// it forwards the profile's idCardNo and passportNo to SendConsentAsync on the main
        /// thread. On failure it alerts on the main thread. Exceptions are dropped.
        /// </summary>
        public async Task GetUserInfo()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                            await _businessCode.GetUserInfoApi(
                            objj =>
                            {
                                try
                                {
                                    var res = objj as UserInfoResponseModel;
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        if (res != null)
                                        {
                                            await SendConsentAsync(res.idCardNo, res.passportNo);
                                        }
                                        }
                                    );
                                }
                                catch (Exception ex)
                                {

                                }
                            },
                            objj =>
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                                });
                            });
                    }).ConfigureAwait(false);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds the consent request from Settings. UserID is parsed from GeneralAccessUserId when
        /// it is non-whitespace; text that is not a GUID makes new Guid throw, which ends in the
        /// catch that hides loading. Otherwise a fresh random Guid is sent. GeneralPolicyStatus
        /// must be non-null, since Equals is called on it. When it equals "True", only MemberNo is
        /// filled. Otherwise MemberNo is empty and the ID card, passport, mobile and email are
        /// sent, with a whitespace ID card or passport becoming "".
        /// </summary>
        public async Task SendConsentAsync(string idCard, string passport)
        {
            try
            {
                Showloading = true;

                if (CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                            await _businessCode.SaveConsentApi(
                            new ConsentRequestModel
                            {
                                UserID = !string.IsNullOrWhiteSpace(Settings.GeneralAccessUserId) ? new Guid(Settings.GeneralAccessUserId) : Guid.NewGuid(),
                                UserStatusType = string.IsNullOrEmpty(Settings.GeneralUserId) ? default(UserStatus) : Settings.GeneralPolicyStatus.Equals("True") ? UserStatus.Member : UserStatus.Prospect,
                                MemberNo = Settings.GeneralPolicyStatus.Equals("True") ? Settings.GeneralMemberNo : string.Empty,
                                IdCardNo = Settings.GeneralPolicyStatus.Equals("True") ? string.Empty : !string.IsNullOrWhiteSpace(idCard) ? idCard : string.Empty,
                                PassportNo = Settings.GeneralPolicyStatus.Equals("True") ? string.Empty : !string.IsNullOrWhiteSpace(passport) ? passport : string.Empty,
                                MobileNo = Settings.GeneralPolicyStatus.Equals("True") ? string.Empty : Settings.GeneralMobileNo,
                                Email = Settings.GeneralPolicyStatus.Equals("True") ? string.Empty : Settings.GeneralEmailAddress,
                                ConsentList = new List<ConsentDataModel>
                               {
                                   new ConsentDataModel
                                   {
                                       // Both parts are always sent as accepted, with version
                                       // "Telemed_1" and flag "Y", whatever Part1Flag and
                                       // Part2Flag hold. The page-two Continue path only calls
                                       // this after checking that both are Accept.
                                       ConsentVersion = "Telemed_1",
                                       Part = 1,
                                       AcceptFlag = "Y"
                                   },
                                   new ConsentDataModel
                                   {
                                       ConsentVersion = "Telemed_1",
                                       Part = 2,
                                       AcceptFlag = "Y"
                                   }
                               }
                            },
                            objj =>
                            {
                                try
                                {
                                    var response = objj as ConsentResponseModel;
                                    // Hides loading on the main thread. For a registered user with
                                    // both IDs present, it stores "Accepted" along with part flags
                                    // and a version that mirror what was sent. Any other user is
                                    // marked "AcceptedWithNoRegister".
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        Showloading = false;
                                        if (response != null)
                                        {
                                            if (!string.IsNullOrWhiteSpace(Settings.GeneralAccessUserId) && (!string.IsNullOrEmpty(Settings.GeneralUserId)))
                                            {
                                                Settings.TelemedTermsAccepted = "Accepted";
                                                Settings.GeneralCurrentConsentTelemedPart1 = "Y";
                                                Settings.GeneralCurrentConsentTelemedPart2 = "Y";
                                                Settings.GeneralCurrentConsentTelemedVersion = "Telemed_1";
                                            }
                                            else
                                            {
                                                Settings.TelemedTermsAccepted = "AcceptedWithNoRegister";
                                            }
                                        }
                                    });
                                }
                                catch (Exception ex)
                                {
                                    Showloading = false;
                                }
                            },
                            async objj =>
                            {
                                // A failed save only hides the loading indicator. No message is
                                // shown and no Settings value changes.
                                Showloading = false;
                            });
                    }).ConfigureAwait(false);

                    // Clears loading once the request task finishes, separately from the
                    // callbacks, so the indicator is hidden even when _businessCode is null and no
                    // callback runs.
                    Showloading = false;
                }
                else
                {
                    Showloading = false;
                }
            }
            catch (Exception)
            {
                Showloading = false;
            }
        }
    }
}
