/*
 * A claim-start page that collects the claim type (sickness or accident), the treatment type
 * (in-patient or out-patient), treatment dates and the insured member, and writes them onto the
 * shared DataManager.ClaimRequest. The constructor creates that request if there is none yet, so
 * the tap handlers can always write to it. The three date pickers are toggled through
 * SetAnimation, which hides the other two so that only one is shown at a time. Next_Clicked runs
 * the DataManager.SuhaUtils validation steps in a fixed order and pushes ClaimSubmissionPageTwo
 * only when its checks pass; otherwise it shows alerts and moves focus.
 */
using System;
using System.Collections.Generic;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Constants;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Dependencies;
using LORVORIX.MobileCustomer.Enums;
using LORVORIX.MobileCustomer.EventArgs;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces.ApiManagers;
using LORVORIX.MobileCustomer.Interfaces.Services;
using LORVORIX.MobileCustomer.Models.Request;
using LORVORIX.MobileCustomer.Views.Connect;
using LORVORIX.MobileCustomer.Views.IDCard;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimSubmissionPageOne : ContentPage
    {
        public ClaimSubmissionPageOne()
        {
            InitializeComponent();

            Title = TranslateExtension.Translate("LblClaimDoc");

            LblSickness.ParentColor = true;
            GrdDatePicker.IsVisible = false;
            GrdAdmissionPicker.IsVisible = false;
            GrdDeparturePicker.IsVisible = false;

            // An existing request is reused, so earlier choices are kept when the page is built
            // again; ClaimOfficerID and PolicyNo both take the same RequireUpdateDocumentNo value.
            if (DataManager.ClaimRequest == null)
            {
                DataManager.ClaimRequest = new ClaimMasterRequest();
                DataManager.ClaimRequest.ClaimOfficerID = DataManager.RequireUpdateDocumentNo;
                DataManager.ClaimRequest.PolicyNo = DataManager.RequireUpdateDocumentNo;
                DataManager.ClaimRequest.MemberShipNo = DataManager.CurrentUser.IDNo;
                DataManager.ClaimRequest.TreatmentOutpatientDate = DateTime.Now;
            }

            // Runs once per construction, before any of the SuhaUtils calls made in Next_Clicked.
            DataManager.SuhaUtils.CreateForm();
        }

        /// <summary>
        /// Stays null until BtnType_Tapped runs; Validation treats null as a missing claim type.
        /// </summary>
        string claimItemsChoice;
        /// <summary>
        /// After a type tap, symtom_1 and symtom_2 hold the translated accident and sickness texts,
        /// and symtom_3 holds the text of the option that was not chosen.
        /// </summary>
        string symtom_1;
        string symtom_2;
        string symtom_3;
        List<string> itemLastGroup = new List<string>();
        /// <summary>
        /// Reset in Next_Clicked; Validation appends one "1" for each failed check.
        /// </summary>
        string formValidation = String.Empty;
        List<string> formUpload = new List<string>();
        bool focusOnEntry = false;
        /// <summary>
        /// Read by Validation and set to true when a treatment type is tapped.
        /// </summary>
        bool verifyTreatType = true;

        private void ToolbarItem_Clicked(object sender, System.EventArgs e)
        {
        }

        private void Next_Clicked(object sender, System.EventArgs e)
        {
            // The order is kept: add validation, validate, save the form, then check the lists,
            // before FormUpload is read below.
            DataManager.SuhaUtils.AddFormValidation();
            DataManager.SuhaUtils.Validate();

            DataManager.SuhaUtils.SetSaveForm();
            DataManager.SuhaUtils.CheckListNotEmpty();

            // This local shadows the field of the same name and concatenates the upload entries;
            // it is empty when FormUpload has no entries.
            string formUpload = DataManager.SuhaUtils.FormUpload.Join("");
            // Cleared so that "1"s from an earlier failed attempt do not affect this comparison.
            formValidation = String.Empty;

            try
            {
                // Navigation needs formValidation to equal the joined itemLastGroup and at least
                // one upload entry; Validation's alerts run only on the other path.
                if (formValidation == itemLastGroup.Join("") && formUpload.Length > 0)
                {
                    Navigation.PushAsync(new ClaimSubmissionPageTwo());
                }
                else
                {
                    Validation();
                    FocusValidation();
                }
            }
            catch (Exception err)
            {

                // Any exception thrown inside the try falls back to the same alerts and focus
                // handling.
                Validation();
                FocusValidation();
            }
        }

        /// <summary>
        /// Each failed check shows its own alert, appends "1" and drops the first FormUpload entry
        /// if there is one; with both checks failing, formValidation becomes "11" and up to two
        /// entries are removed.
        /// </summary>
        private void Validation()
        {
            if (claimItemsChoice == null)
            {
                UserDialogs.Instance.Alert("Missing of choice accident or sickness.");
                formValidation += "1";
                if (DataManager.SuhaUtils.FormUpload.Count > 0)
                    DataManager.SuhaUtils.FormUpload.RemoveAt(0);
            }

            if (verifyTreatType == false)
            {
                UserDialogs.Instance.Alert("Please select Treatment Type.");
                formValidation += "1";
                if (DataManager.SuhaUtils.FormUpload.Count > 0)
                    DataManager.SuhaUtils.FormUpload.RemoveAt(0);
            }
        }

        private void FocusValidation()
        {
            DataManager.SuhaUtils.Focus();
        }

        private void InsuredSelected_Tapped(object sender, System.EventArgs e)
        {
            // Every tap builds a new selection page and subscribes to it; the chosen card comes
            // back through OnIDCardSelected.
            IDCardSelectPage idCardSelectPage = new IDCardSelectPage(0);
            idCardSelectPage.OnIDCardSelected += OnIDCardSelected;
            Navigation.PushAsync(idCardSelectPage);
        }

        private void OnIDCardSelected(object sender, IDCardSelectedEventArg e)
        {
            // The card is mapped to the request shape with the shared mapper and then copied field
            // by field. Its IDNo goes into InsuredMemberShipNo, while the MemberShipNo set from
            // the current user in the constructor is left as it is.
            var mapper = AutoMapperConfig.Mapper;
            var card = mapper.Map<IDCardMasterRequest>(e.IDCard);

            DataManager.ClaimRequest.InsuredMemberShipNo = card.IDNo;
            DataManager.ClaimRequest.NameShow = card.NameShow;
            DataManager.ClaimRequest.TitleShow = card.TitleShow;
            DataManager.ClaimRequest.FirstNameEn = card.FirstNameEn;
            DataManager.ClaimRequest.LastNameEn = card.LastNameEn;
            DataManager.ClaimRequest.NameDisplay = card.NameDisplay;
            DataManager.ClaimRequest.PendingFLAG = card.PendingFLAG;
            DataManager.ClaimRequest.IsOnlyOneLetter = card.IsOnlyOneLetter;
        }

        private void SecondGrd_SizeChanged(object sender, System.EventArgs e)
        {
            var grid = sender as Grid;
            // Heights from 10 to 200 inclusive narrow the spacing on both treatment grids; outside
            // that range the spacing is not changed.
            if (grid.Height <= 200 && grid.Height >= 10)
            {
                GrdTreatmentInPatient.ColumnSpacing = 5;
                GrdTreatmentOutPatient.ColumnSpacing = 5;
            }
        }

        /// <summary>
        /// The selected value is "Sickness" or "Accident" according to the tapped label, and is
        /// stored as ItemGroup. The switch compares it with those values, and each case then replaces
        /// DefaultText with the translated text.
        /// </summary>
        private void BtnType_Tapped(object sender, System.EventArgs e)
        {
            var frame = sender as Frame;
            var lb = frame.Content as CustomLabel;
            // A label that is neither option stores its DefaultText as ItemGroup, but the switch
            // below then matches no case, so no colours change.
            claimItemsChoice = lb == LblSickness ? "Sickness" : lb == LblAccident ? "Accident" : lb.DefaultText;
            DataManager.ClaimRequest.ItemGroup = claimItemsChoice;

            switch (claimItemsChoice)
            {
                case "Sickness":

                    BtnSickness.BackgroundColor = Color.FromHex("#2044BE");
                    LblSickness.TextColor = Color.White;
                    LblSickness.DefaultText = TranslateExtension.Translate("LblSickness");
                    symtom_2 = LblSickness.DefaultText;

                    BtnAccident.BackgroundColor = Color.White;
                    LblAccident.TextColor = Color.FromHex("#343434");
                    LblAccident.DefaultText = TranslateExtension.Translate("LblAccident");
                    symtom_1 = LblAccident.DefaultText;
                    // symtom_3 copies the unchosen accident text here; the Accident case copies
                    // the unchosen sickness text instead.
                    symtom_3 = symtom_1;

                    break;

                case "Accident":

                    BtnAccident.BackgroundColor = Color.FromHex("#2044BE");
                    LblAccident.TextColor = Color.White;
                    LblAccident.DefaultText = TranslateExtension.Translate("LblAccident");
                    symtom_1 = LblAccident.DefaultText;

                    BtnSickness.BackgroundColor = Color.White;
                    LblSickness.TextColor = Color.FromHex("#343434");
                    LblSickness.DefaultText = TranslateExtension.Translate("LblSickness");
                    symtom_2 = LblSickness.DefaultText;
                    symtom_3 = symtom_2;

                    break;
            }
        }

        private void BtnTreatmentPaidOutpatients_Tapped(object sender, System.EventArgs e)
        {
            var frame = sender as Frame;
            var lb = frame.Content as CustomLabel;
            // Defaults to out-patient; only the InPatient case sets it to false, so a label with
            // any other text leaves it true and changes nothing visible.
            DataManager.ClaimRequest.IsTreatmentOutpatient = true;

            verifyTreatType = true;

            switch (lb.DefaultText)
            {
                case "InPatient":

                    DataManager.ClaimRequest.IsTreatmentOutpatient = false;
                    // A height of exactly 1 marks the collapsed grid, so repeated InPatient taps
                    // expand the in-patient grid only once instead of toggling it back.
                    if (GrdTreatmentInPatient.Height == 1)
                        ToggleViewOutIn(GrdTreatmentOutPatient, GrdTreatmentInPatient);

                    BtnOutPatient.BackgroundColor = Color.White;
                    LblOutPatient.TextColor = Color.FromHex("#343434");

                    BtnInPatient.BackgroundColor = Color.FromHex("#2044BE");
                    LblInPatient.TextColor = Color.White;
                    break;

                case "OutPatient":

                    // ToggleViewOutIn picks its direction from the in-patient grid's height, so it
                    // shows the out-patient grid only when the in-patient grid is not at height 1.
                    ToggleViewOutIn(GrdTreatmentOutPatient, GrdTreatmentInPatient);

                    BtnOutPatient.BackgroundColor = Color.FromHex("#2044BE");
                    LblOutPatient.TextColor = Color.White;

                    BtnInPatient.BackgroundColor = Color.White;
                    LblInPatient.TextColor = Color.FromHex("#343434");
                    break;
            }
        }

        private void BtnDate_Tapped(object sender, System.EventArgs e)
        {
            var frame = sender as Frame;
            var stk = frame.Content as StackLayout;

            // Only a frame whose first child label has DefaultText "Date" reacts; other frames are
            // ignored.
            if ((stk.Children[0] as CustomLabel).DefaultText == "Date")
            {
                SetAnimation(DDatePicker, Dateadmission, DateDeparture);

                // SetAnimation has already toggled the picker, so visible here means it was just
                // opened; the shared label row and this picker's grid are then shown in opposite
                // states.
                if (DDatePicker.IsVisible)
                {
                    stkDatePickerLb.IsVisible = true;
                    GrdDatePicker.IsVisible = false;
                }
                else
                {
                    stkDatePickerLb.IsVisible = false;
                    GrdDatePicker.IsVisible = true;
                }

                // The other two pickers' grids are hidden, because all three handlers share
                // stkDatePickerLb.
                GrdAdmissionPicker.IsVisible = false;
                GrdDeparturePicker.IsVisible = false;
            }
        }

        private void BtnAdmission_Tapped(object sender, System.EventArgs e)
        {
            var frame = sender as Frame;
            var stk = frame.Content as StackLayout;

            if ((stk.Children[0] as CustomLabel).DefaultText == "Date")
            {
                // Same flow as BtnDate_Tapped, with the admission picker opened and the other two
                // hidden.
                SetAnimation(Dateadmission, DDatePicker, DateDeparture);

                if (Dateadmission.IsVisible)
                {
                    GrdAdmissionPicker.IsVisible = false;
                    stkDatePickerLb.IsVisible = true;
                }
                else
                {
                    GrdAdmissionPicker.IsVisible = true;
                    stkDatePickerLb.IsVisible = false;
                }

                GrdDatePicker.IsVisible = false;
                GrdDeparturePicker.IsVisible = false;
            }
        }

        private void BtnDeparture_Tapped(object sender, System.EventArgs e)
        {
            var frame = sender as Frame;
            var stk = frame.Content as StackLayout;

            if ((stk.Children[0] as CustomLabel).DefaultText == "Date")
            {
                // Same flow again, for the departure picker.
                SetAnimation(DateDeparture, DDatePicker, Dateadmission);

                if (DateDeparture.IsVisible)
                {
                    GrdDeparturePicker.IsVisible = false;
                    stkDatePickerLb.IsVisible = true;
                }
                else
                {
                    GrdDeparturePicker.IsVisible = true;
                    stkDatePickerLb.IsVisible = false;
                }

                GrdDatePicker.IsVisible = false;
                GrdAdmissionPicker.IsVisible = false;
            }
        }

        private void DDatePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            var datePicker = sender as CustomDatePicker;

            // The fixed en-US pattern lets the day and month be cut out by position; every en-US
            // abbreviated month name has three letters.
            string s = datePicker.Date.ToStringBy(DateFormatType.Custom, 
                                                  null,
                                                  "en-US", 
                                                  "MMM dd, yyyy");

            // The year is formatted separately, with the th-TH culture instead of en-US.
            string year = datePicker.Date.ToStringBy(DateFormatType.Custom,
                                                     null,
                                                     "th-TH",
                                                     "yyyy");

            // In a "MMM dd, yyyy" string, characters 4 and 5 are the two-digit day; parsing "05"
            // gives 5, which drops the leading zero, and the first three characters are the month
            // abbreviation.
            datesCut.DefaultText = int.Parse(s.Substring(4, 2)).ToString();
            monthsCut.DefaultText = s.Substring(0, 3);
            years.DefaultText = year;
        }

        /// <summary>
        /// Set animation opening panel
        /// </summary>
        /// <param name="pickerOpen"></param>
        /// <param name="pickerHide1"></param>
        /// <param name="pickerHide2"></param>
        private void SetAnimation(CustomDatePicker pickerOpen,
                                  CustomDatePicker pickerHide1,
                                  CustomDatePicker pickerHide2)
        {
            // Both branches give false, so the two other pickers always end up hidden before the
            // chosen one is toggled.
            pickerHide1.IsVisible = pickerHide1.IsVisible ? false : false;
            pickerHide2.IsVisible = pickerHide2.IsVisible ? false : false;

            // definition of animation
            if (!pickerOpen.IsVisible)
            {
                // The picker is made visible first so that the fade from opacity 0 can be seen.
                pickerOpen.IsVisible = true;
                OpenAnim(pickerOpen);
            }
            else
            {
                // The fade-out is started, and then IsVisible is set to false straight away
                // without waiting for it to finish.
                HideAnim(pickerOpen);
                pickerOpen.IsVisible = false;
            }
        }

        private void OpenAnim(CustomDatePicker pickerOpen)
        {
            var animOpacity = new Animation();
            // Each tick sets the "Normal" visual state and an opacity moving linearly from 0 to 1.
            animOpacity.WithConcurrent(t =>
            {
                Xamarin.Forms.VisualStateManager.GoToState(pickerOpen, "Normal");
                pickerOpen.Opacity = t;
            }, 0, 1, Easing.Linear);


            // Runs for 20 milliseconds under the handle "Opacity", which HideAnim also uses on the
            // same picker, so committing one aborts a running animation of the other.
            animOpacity.Commit(pickerOpen, "Opacity", length: 20, easing: Easing.Linear);
        }

        private void HideAnim(CustomDatePicker pickerOpen)
        {
            var animOpacity = new Animation();
            animOpacity.WithConcurrent(t =>
            {
                // While fading from 1 to 0, each tick sets the "VisualFocused" state.
                Xamarin.Forms.VisualStateManager.GoToState(pickerOpen, "VisualFocused");
                pickerOpen.Opacity = t;
            }, 1, 0, Easing.Linear);


            animOpacity.Commit(pickerOpen, "Opacity", length: 20, easing: Easing.Linear);
        }

        private void ToggleViewOutIn(Grid grdOut, Grid gridIn)
        {
            var outDouble = grdOut.Height;
            var inDouble = gridIn.Height;

            // An exact comparison with 1, the collapsed height. For example, an in-grid at 1 and
            // an out-grid at 45 animate to 45 and 1; any other in-grid height animates the reverse
            // way.
            switch (gridIn.Height)
            {
                case 1:
                    gridIn.Animate("sizerequest", c =>
                    {
                        gridIn.HeightRequest = c;
                    }, inDouble, 45, easing: Easing.Linear);
                    grdOut.Animate("hidesizer", c =>
                    {
                        grdOut.HeightRequest = c;
                    }, outDouble, 1, easing: Easing.Linear);
                    break;

                default:
                    gridIn.Animate("sizerequest", c =>
                    {
                        gridIn.HeightRequest = c;
                    }, inDouble, 1, easing: Easing.Linear);
                    grdOut.Animate("showsizer", c =>
                    {
                        grdOut.HeightRequest = c;
                    }, outDouble, 45, easing: Easing.Linear);
                    break;
            }
        }

        private DataTemplate CreateInsuredTemplate()
        {
            // Each item row is a grid holding a 45-high stack with the name label and a separator;
            // tapping the stack opens the card selection page.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };

                var stack = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = 45
                };

                var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                tap.Tapped += InsuredSelected_Tapped;
                stack.GestureRecognizers.Add(tap);

                var nameLabel = new CustomLabel
                {
                    StyleId = "Medium",
                    FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
                    FontSize = 22,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Margin = new Thickness(15, 0, 15, 0),
                    LineBreakMode = LineBreakMode.TailTruncation,
                    TextColor = Color.FromHex("#150F96"),
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // The label text is bound to the item's NameShow, and the row allows copying to
                // the clipboard.
                nameLabel.SetBinding(Label.TextProperty, "NameShow");
                nameLabel.SetValue(CustomLabel.IsCopyToClipBoardProperty, true);
                stack.Children.Add(nameLabel);

                var separator = new BoxView
                {
                    HeightRequest = 1,
                    BackgroundColor = Color.WhiteSmoke,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.End
                };

                // The two triggers hide the separator when IsLastIndex is "True" and show it when
                // it is "False", so the last row has no divider line.
                var lastTrigger = new DataTrigger(typeof(BoxView))
                {
                    Binding = new Binding("IsLastIndex"),
                    Value = "True"
                };
                lastTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
                separator.Triggers.Add(lastTrigger);

                var notLastTrigger = new DataTrigger(typeof(BoxView))
                {
                    Binding = new Binding("IsLastIndex"),
                    Value = "False"
                };
                notLastTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
                separator.Triggers.Add(notLastTrigger);

                stack.Children.Add(separator);
                grid.Children.Add(stack);

                return grid;
            });
        }
    }
}
