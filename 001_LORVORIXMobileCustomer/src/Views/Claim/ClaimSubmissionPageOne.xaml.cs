/*
 * Runs the first step of a claim form. The user picks an insured member, outpatient or inpatient
 * care, accident or sickness, the treatment dates and an amount. Each handler updates the view
 * model for display and also writes the choice into the shared static Constants.ClaimMemberNo and
 * Constants.ObjClaimRequestModel. ContinueBtnEnable runs after each change and reads the choices
 * back from the highlight colour of the type buttons, the date labels and the amount. Inpatient
 * dates are kept in order: whenever departure is not strictly after admission, it is moved to the
 * day after admission.
 */
using System.Globalization;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimSubmissionPageOne : ContentPage
    {
        /// <summary>
        /// The same instance is the page's BindingContext, so property changes on it are what the
        /// XAML shows, and every handler reads or writes it.
        /// </summary>
        protected ClaimSubmissionPageOneVM claimSubmissionPageOneVM;
        /// <summary>
        /// Null until a patient-type button is tapped, then "OutPatient" or "InPatient".
        /// OnAppearing uses it to decide which default date may write treatmentDate.
        /// </summary>
        public string PatientType;
        public ClaimSubmissionPageOne()
        {
            InitializeComponent();
            claimSubmissionPageOneVM = new ClaimSubmissionPageOneVM(Navigation);
            BindingContext = claimSubmissionPageOneVM;
            On<iOS>().SetUseSafeArea(true);
            // This is set on the Application, not the page, so the Resize soft-input mode applies
            // to every Android page once this constructor has run.
            Xamarin.Forms.Application.Current.On<Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);

            // Preselects the member held in Settings, so a claim starts out for that member. Only
            // the names and member number are filled in; the model's other properties keep their
            // defaults.
            claimSubmissionPageOneVM.PolicyRelationshipSelected = new MemberInquiryForClaimResponseModel()
            {
                MemberFirstNameTh = Settings.GeneralFirstName,
                MemberLastNameTh = Settings.GeneralLastName,
                MemberFirstNameEn = Settings.GeneralEnglishName,
                MemberLastNameEn = Settings.GeneralSureNameEnglish,
                MemberNo = Settings.GeneralMemberNo

            };

            // Puts the preselected member number into the shared claim state;
            // InsuredSelected_Tapped keeps it in step when another member is picked.
            Constants.ClaimMemberNo = claimSubmissionPageOneVM.PolicyRelationshipSelected.MemberNo;
        }
        /// <summary>
        /// Runs on every appearance, including when the user comes back to the page. So the member
        /// list is fetched only when it is missing, and each date default is applied only while its
        /// picker has no value.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // A null list and an empty list both lead to a fetch; the nested check keeps Any from
            // being called on null.
            if (claimSubmissionPageOneVM.PolicyRelationshipCollection == null)
            {
                await claimSubmissionPageOneVM.GetMemberReleted();
            }
            else
            {
                if (!claimSubmissionPageOneVM.PolicyRelationshipCollection.Any())
                {
                    await claimSubmissionPageOneVM.GetMemberReleted();
                }
            }

            DateTime dateToday = DateTime.Today;
            if (!DDatePicker.NullableDate.HasValue)
            {
                dates.Text = dateToday.Date.Day.ToString();
                months.Text = dateToday.Date.Month.ToString();
                years.Text = dateToday.Date.Year.ToString();
                claimSubmissionPageOneVM.OPDate = dateToday.Date;
                // PatientType is still null on the first appearance, so this default and the
                // admission default below both write today into treatmentDate. Once inpatient is
                // chosen, this one stops writing it.
                if (PatientType != "InPatient")
                    Constants.ObjClaimRequestModel.treatmentDate = dateToday;
            }
            if (!Dateadmission.NullableDate.HasValue)
            {
                datesAdmission.Text = dateToday.Date.Day.ToString();
                monthsAdmission.Text = dateToday.Date.Month.ToString();
                yearsAdmission.Text = dateToday.Date.Year.ToString();
                claimSubmissionPageOneVM.IPADate = dateToday.Date;
                // The admission default writes treatmentDate unless outpatient care is selected,
                // in which case the outpatient date is kept.
                if (PatientType != "OutPatient")
                    Constants.ObjClaimRequestModel.treatmentDate = dateToday;
            }
            if (!DateDeparture.NullableDate.HasValue)
            {
                // Built from DateTime.Now, so dischargeDate keeps the current time of day while
                // IPDDate is cut to midnight. The next day keeps departure strictly after the
                // default admission of today.
                var tomorrow = DateTime.Now.AddDays(1);

                datesDeparture.Text = tomorrow.Date.Day.ToString();
                monthsDeparture.Text = tomorrow.Date.Month.ToString();
                yearsDeparture.Text = tomorrow.Date.Year.ToString();
                claimSubmissionPageOneVM.IPDDate = tomorrow.Date;
                Constants.ObjClaimRequestModel.dischargeDate = tomorrow;
                DateDeparture.Date = tomorrow;
            }
            // Restyles the continue button now that the defaults are in place.
            await ContinueBtnEnable();

        }
        /// <summary>
        /// Opens or closes the member drop-down list.
        /// </summary>
        private void Insured_Tapped(object sender, EventArgs e)
        {
            if (claimSubmissionPageOneVM.IsShowPolicyList == true)
            {
                claimSubmissionPageOneVM.IsShowPolicyList = false;
            }

            else
            {
                claimSubmissionPageOneVM.IsShowPolicyList = true;
            }
        }
        /// <summary>
        /// Handles a tap on a member row; the row's StackLayout carries its member as
        /// BindingContext. A row without a member is ignored.
        /// </summary>
        private async void InsuredSelected_Tapped(object sender, EventArgs e)
        {

            // A direct cast, so this handler is only valid when wired to StackLayout rows.
            var stack = (StackLayout)sender;
            var planItemModel = stack.BindingContext as MemberInquiryForClaimResponseModel;
            if (planItemModel == null)
            {
                return;
            }
            // Tapping the member already selected only closes the list; a different member becomes
            // the selection first.
            if (planItemModel == claimSubmissionPageOneVM.PolicyRelationshipSelected)
            {
                claimSubmissionPageOneVM.IsShowPolicyList = false;
            }
            else
            {
                claimSubmissionPageOneVM.PolicyRelationshipSelected = planItemModel;
                claimSubmissionPageOneVM.IsShowPolicyList = false;
            }
            // Runs in both cases, so the shared member number always matches the row just tapped.
            Constants.ClaimMemberNo = planItemModel.MemberNo;


        }
        private async void BtnOutPatient_Tapped(object sender, EventArgs e)
        {
            // #150F96 marks the active choice, and ContinueBtnEnable tests for exactly this
            // colour, so the two must change together.
            BtnOutPatient.BackgroundColor = Color.FromHex("#150F96");
            BtnInPatient.BackgroundColor = Color.FromHex("#FAFBFC");
            LblOutPatient.TextColor = Color.FromHex("#FFFFFF");
            LblInPatient.TextColor = Color.FromHex("#150F96");
            GrdTreatmentOutPatient.IsVisible = true;
            GrdTreatmentInPatient.IsVisible = false;
            claimSubmissionPageOneVM.IsPageType = "OutPatient";
            PatientType = "OutPatient";
            // claimType 2 marks outpatient in the shared request; the inpatient handler sets 1.
            Constants.ObjClaimRequestModel.claimType = 2;

            await ContinueBtnEnable();
            // Switching type clears the amount to "0", which ContinueBtnEnable treats as no
            // amount. The second call therefore leaves the grey style until an amount is entered
            // again.
            claimSubmissionPageOneVM.Amount = "0";
            await ContinueBtnEnable();
        }
        private async void BtnInPatient_Tapped(object sender, EventArgs e)
        {
            BtnInPatient.BackgroundColor = Color.FromHex("#150F96");
            BtnOutPatient.BackgroundColor = Color.FromHex("#FAFBFC");
            LblInPatient.TextColor = Color.FromHex("#FFFFFF");
            LblOutPatient.TextColor = Color.FromHex("#150F96");
            GrdTreatmentOutPatient.IsVisible = false;
            GrdTreatmentInPatient.IsVisible = true;
            claimSubmissionPageOneVM.IsPageType = "InPatient";
            PatientType = "InPatient";
            // Inpatient is claimType 1. The amount is cleared before the single restyle, to the
            // same effect as on the outpatient side.
            Constants.ObjClaimRequestModel.claimType = 1;
            claimSubmissionPageOneVM.Amount = "0";

            await ContinueBtnEnable();

        }
        private async void BtnAccident_Tapped(object sender, EventArgs e)
        {
            BtnAccident.BackgroundColor = Color.FromHex("#150F96");
            BtnSickness.BackgroundColor = Color.FromHex("#FAFBFC");
            LblAccident.TextColor = Color.FromHex("#FFFFFF");
            LblSickness.TextColor = Color.FromHex("#150F96");

            // claimCategory 2 is accident and 1 is sickness. On this page, only the button colours
            // record which one is active.
            Constants.ObjClaimRequestModel.claimCategory = 2;

            await ContinueBtnEnable();
        }
        private async void BtnSickness_Tapped(object sender, EventArgs e)
        {
            BtnSickness.BackgroundColor = Color.FromHex("#150F96");
            BtnAccident.BackgroundColor = Color.FromHex("#FAFBFC");
            LblSickness.TextColor = Color.FromHex("#FFFFFF");
            LblAccident.TextColor = Color.FromHex("#150F96");

            Constants.ObjClaimRequestModel.claimCategory = 1;

            await ContinueBtnEnable();
        }

        private async void GrdDatePicker_Tapped(object sender, EventArgs e)
        {
            // Makes the hidden picker visible and focuses it so its date dialog opens, queued on
            // the main thread. The admission and departure handlers below follow the same pattern.
            Device.BeginInvokeOnMainThread(() =>
            {
                DDatePicker.IsVisible = true;
                DDatePicker.Focus();

            });

        }
        private async void Dateadmission_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Dateadmission.IsVisible = true;
                Dateadmission.Focus();
            });



        }
        private async void Departure_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                DateDeparture.IsVisible = true;
                DateDeparture.Focus();
            });


        }
        /// <summary>
        /// Turns the amount text into the view model's Amount on every change, then restyles the
        /// continue button.
        /// </summary>
        private async void TxtAmount_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtAmount.Text))
            {
                // NumberStyles.Any also accepts signs, thousands separators, currency symbols and
                // exponents, so "1,000" is stored as "1000".
                if (decimal.TryParse(txtAmount.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal result))
                {
                    // A trailing dot is kept as typed so the user can go on entering decimals;
                    // otherwise the amount is stored as the parsed number, so "012" becomes "12".
                    // The parsed number is written back with the same invariant culture.
                    if (txtAmount.Text.Last() != '.')
                        claimSubmissionPageOneVM.Amount = result.ToString(CultureInfo.InvariantCulture);
                    else
                        claimSubmissionPageOneVM.Amount = txtAmount.Text;
                }
                else
                {
                    // not contained numbers-decimal
                    if (txtAmount.Text.Length > 0)
                    {
                        // Text that does not parse loses its last character, taken from the new
                        // text, so "12a" becomes "12". Only one character is removed per change.
                        claimSubmissionPageOneVM.Amount = e.NewTextValue.Remove(e.NewTextValue.Length - 1, 1);
                    }
                }
            }
            else
            {
                // A cleared field maps to "0", the value ContinueBtnEnable reads as no amount.
                claimSubmissionPageOneVM.Amount = "0";
            }
            await ContinueBtnEnable();
        }
        /// <summary>
        /// Chooses the continue button's style from the page's current state. Patient type and
        /// category come from the buttons' background colours, dates from the day labels, and the
        /// amount from the view model. Only the exact string "0" counts as no amount. It contains
        /// no await, so it completes synchronously, and callers await it only to keep order.
        /// </summary>
        private async Task ContinueBtnEnable()
        {
            // Outpatient needs a category, a treatment day label and an amount.
            if (BtnOutPatient.BackgroundColor == Color.FromHex("#150F96")
                && (BtnAccident.BackgroundColor == Color.FromHex("#150F96") || BtnSickness.BackgroundColor == Color.FromHex("#150F96"))
                && !string.IsNullOrEmpty(dates.Text) && claimSubmissionPageOneVM.Amount != "0")
            {
                claimSubmissionPageOneVM.ContinueBtnColor = Color.FromHex("#150F96");
                claimSubmissionPageOneVM.ContinueBtnColorText = Color.FromHex("#FFFFFF");
                claimSubmissionPageOneVM.ContinueBtnArrow = "arrow.png";

            }
            else if (BtnInPatient.BackgroundColor == Color.FromHex("#150F96")
                && (BtnAccident.BackgroundColor == Color.FromHex("#150F96") || BtnSickness.BackgroundColor == Color.FromHex("#150F96"))
                && !string.IsNullOrEmpty(datesAdmission.Text) && !string.IsNullOrEmpty(datesDeparture.Text) && claimSubmissionPageOneVM.Amount != "0")
            {
                claimSubmissionPageOneVM.ContinueBtnColor = Color.FromHex("#150F96");
                claimSubmissionPageOneVM.ContinueBtnColorText = Color.FromHex("#FFFFFF");
                claimSubmissionPageOneVM.ContinueBtnArrow = "arrow.png";

            }
            else
            {
                // Every other state, including no patient type chosen yet, gets the grey style.
                // Only colours and the arrow image change here.
                claimSubmissionPageOneVM.ContinueBtnColor = Color.FromHex("#D7D7D7");
                claimSubmissionPageOneVM.ContinueBtnColorText = Color.FromHex("#AFAFAF");
                claimSubmissionPageOneVM.ContinueBtnArrow = "lightGrayArrow.png";
            }
        }
        /// <summary>
        /// Applies a date confirmed in the outpatient picker: it hides the picker, reveals the day,
        /// month and year labels and their separators, and stores the date.
        /// </summary>
        private async void DDatePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            GrdDatePicker.IsVisible = true;
            dates.IsVisible = true;
            datesCut.IsVisible = true;
            months.IsVisible = true;
            monthsCut.IsVisible = true;
            years.IsVisible = true;
            DDatePicker.IsVisible = false;
            DateTime d = (sender as CustomDatePicker).Date;
            DateTime tod = DateTime.Today;
            // For a pick of today, the labels come from DateTime.Today, which gives the same day,
            // month and year as d. Either way, Day, Month and Year are Gregorian and have no
            // leading zero, so the fifth shows as "5".
            if (tod.Date == d.Date)
            {
                dates.Text = tod.Date.Day.ToString();
                months.Text = tod.Date.Month.ToString();
                years.Text = tod.Date.Year.ToString();
                claimSubmissionPageOneVM.OPDate = tod.Date;

            }
            else
            {
                dates.Text = d.Date.Day.ToString();
                months.Text = d.Date.Month.ToString();
                years.Text = d.Date.Year.ToString();
                claimSubmissionPageOneVM.OPDate = d.Date;
            }

            // treatmentDate gets d exactly as the picker returns it, not the view model's midnight
            // copy.
            Constants.ObjClaimRequestModel.treatmentDate = d;
            await ContinueBtnEnable();

        }
        /// <summary>
        /// Same steps as the outpatient handler, for the admission picker, followed by a check that
        /// keeps departure in order.
        /// </summary>
        private async void Dateadmission_DateSelected(object sender, DateChangedEventArgs e)
        {
            GrdAdmissionPicker.IsVisible = true;
            datesAdmission.IsVisible = true;
            datesAdmissionCut.IsVisible = true;
            monthsAdmission.IsVisible = true;
            monthsAdmissionCut.IsVisible = true;
            yearsAdmission.IsVisible = true;
            Dateadmission.IsVisible = false;
            DateTime d = (sender as CustomDatePicker).Date;
            DateTime tod = DateTime.Today;

            if (tod.Date == d.Date)
            {
                datesAdmission.Text = tod.Date.Day.ToString();
                monthsAdmission.Text = tod.Date.Month.ToString();
                yearsAdmission.Text = tod.Date.Year.ToString();
                claimSubmissionPageOneVM.IPADate = tod.Date;

            }
            else
            {
                datesAdmission.Text = d.Date.Day.ToString();
                monthsAdmission.Text = d.Date.Month.ToString();
                yearsAdmission.Text = d.Date.Year.ToString();
                claimSubmissionPageOneVM.IPADate = d.Date;
            }



            // Departure must stay strictly after admission. If admission moves to the 10th while
            // departure is on the 10th or earlier, departure becomes the 11th.
            if (claimSubmissionPageOneVM.IPDDate <= claimSubmissionPageOneVM.IPADate)
            {
                ResetDepartureAfterAdmission();
            }

            // The admission date is also written as the claim's treatmentDate, whatever
            // PatientType is.
            Constants.ObjClaimRequestModel.treatmentDate = d;
            await ContinueBtnEnable();

        }
        /// <summary>
        /// Applies a confirmed departure date only if it is strictly after admission. Otherwise it
        /// resets departure to the day after admission and warns the user.
        /// </summary>
        private async void DateDeparture_DateSelected(object sender, DateChangedEventArgs e)
        {
            GrdDeparturePicker.IsVisible = true;
            datesDeparture.IsVisible = true;
            datesDepartureCut.IsVisible = true;
            monthsDeparture.IsVisible = true;
            monthsDepartureCut.IsVisible = true;
            yearsDeparture.IsVisible = true;
            DateDeparture.IsVisible = false;
            DateTime d = (sender as CustomDatePicker).Date;
            DateTime tod = DateTime.Today;

            // The picker value is stored first so the comparison below uses it; both branches then
            // overwrite it.
            claimSubmissionPageOneVM.IPDDate = DateDeparture.Date;
            // A strict comparison, so a departure on the same day as admission is rejected.
            if (claimSubmissionPageOneVM.IPADate < claimSubmissionPageOneVM.IPDDate)
            {
                if (tod.Date == d.Date)
                {
                    datesDeparture.Text = tod.Date.Day.ToString();
                    monthsDeparture.Text = tod.Date.Month.ToString();
                    yearsDeparture.Text = tod.Date.Year.ToString();
                    claimSubmissionPageOneVM.IPDDate = tod.Date;

                }
                else
                {
                    datesDeparture.Text = d.Date.Day.ToString();
                    monthsDeparture.Text = d.Date.Month.ToString();
                    yearsDeparture.Text = d.Date.Year.ToString();
                    claimSubmissionPageOneVM.IPDDate = d.Date;


                }
                Constants.ObjClaimRequestModel.dischargeDate = d;


            }
            else
            {
                // Same steps as ResetDepartureAfterAdmission. The picker itself is moved too, so
                // it next opens on the corrected date.
                var dayAfterAdmission = claimSubmissionPageOneVM.IPADate.AddDays(1);
                datesDeparture.Text = dayAfterAdmission.Date.Day.ToString();
                monthsDeparture.Text = dayAfterAdmission.Date.Month.ToString();
                yearsDeparture.Text = dayAfterAdmission.Date.Year.ToString();
                claimSubmissionPageOneVM.IPDDate = dayAfterAdmission.Date;
                Constants.ObjClaimRequestModel.dischargeDate = claimSubmissionPageOneVM.IPDDate;
                DateDeparture.Date = claimSubmissionPageOneVM.IPDDate;
                // The alert is awaited, so the restyle below runs only after the user dismisses
                // it.
                await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("Please check the dates. Departure date can't be before admission date", "Alert", "Okay", default);
            }
            await ContinueBtnEnable();

        }
        /// <summary>
        /// Applies whatever date the picker holds when it loses focus, so the labels and
        /// treatmentDate follow the picker even if no DateSelected event was raised. Unlike the
        /// DateSelected handler, it reveals only the grid, not the individual labels.
        /// </summary>
        private async void DDatePicker_Unfocused(object sender, FocusEventArgs e)
        {
            GrdDatePicker.IsVisible = true;
            DDatePicker.IsVisible = false;
            DateTime d = (sender as CustomDatePicker).Date;
            DateTime now = DateTime.Now;

            // Compares against the date part of DateTime.Now, which is the same day as
            // DateTime.Today.
            if (now.Date == d.Date)
            {
                dates.Text = now.Date.Day.ToString();
                months.Text = now.Date.Month.ToString();
                years.Text = now.Date.Year.ToString();
                claimSubmissionPageOneVM.OPDate = now.Date;

            }
            else
            {
                dates.Text = d.Date.Day.ToString();
                months.Text = d.Date.Month.ToString();
                years.Text = d.Date.Year.ToString();
                claimSubmissionPageOneVM.OPDate = d.Date;
            }

            Constants.ObjClaimRequestModel.treatmentDate = d;
            await ContinueBtnEnable();

        }
        /// <summary>
        /// Focus-loss counterpart of Dateadmission_DateSelected, with the same ordering check on
        /// departure and the same write to treatmentDate.
        /// </summary>
        private async void Dateadmission_Unfocused(object sender, FocusEventArgs e)
        {
            GrdAdmissionPicker.IsVisible = true;
            Dateadmission.IsVisible = false;
            DateTime d = (sender as CustomDatePicker).Date;
            DateTime now = DateTime.Now;

            if (now.Date == d.Date)
            {
                datesAdmission.Text = now.Date.Day.ToString();
                monthsAdmission.Text = now.Date.Month.ToString();
                yearsAdmission.Text = now.Date.Year.ToString();
                claimSubmissionPageOneVM.IPADate = now.Date;

            }
            else
            {
                datesAdmission.Text = d.Date.Day.ToString();
                monthsAdmission.Text = d.Date.Month.ToString();
                yearsAdmission.Text = d.Date.Year.ToString();
                claimSubmissionPageOneVM.IPADate = d.Date;
            }



            if (claimSubmissionPageOneVM.IPDDate <= claimSubmissionPageOneVM.IPADate)
            {
                ResetDepartureAfterAdmission();
            }

            Constants.ObjClaimRequestModel.treatmentDate = d;
            await ContinueBtnEnable();

        }
        /// <summary>
        /// Focus-loss counterpart of DateDeparture_DateSelected. It uses the shared reset helper
        /// instead of the inline copy, with the same effect.
        /// </summary>
        private async void DateDeparture_Unfocused(object sender, FocusEventArgs e)
        {
            GrdDeparturePicker.IsVisible = true;
            DateDeparture.IsVisible = false;
            DateTime d = (sender as CustomDatePicker).Date;
            DateTime now = DateTime.Now;

            claimSubmissionPageOneVM.IPDDate = DateDeparture.Date;
            // Same strict rule as on date selection; an invalid date is reset to the day after
            // admission before the alert is shown.
            if (claimSubmissionPageOneVM.IPADate < claimSubmissionPageOneVM.IPDDate)
            {
                if (now.Date == d.Date)
                {
                    datesDeparture.Text = now.Date.Day.ToString();
                    monthsDeparture.Text = now.Date.Month.ToString();
                    yearsDeparture.Text = now.Date.Year.ToString();
                    claimSubmissionPageOneVM.IPDDate = now.Date;

                }
                else
                {
                    datesDeparture.Text = d.Date.Day.ToString();
                    monthsDeparture.Text = d.Date.Month.ToString();
                    yearsDeparture.Text = d.Date.Year.ToString();
                    claimSubmissionPageOneVM.IPDDate = d.Date;


                }
                // Only a valid departure reaches dischargeDate here; the reset path writes the
                // corrected date instead.
                Constants.ObjClaimRequestModel.dischargeDate = d;

            }
            else
            {
                ResetDepartureAfterAdmission();
                await Acr.UserDialogs.UserDialogs.Instance.AlertAsync("Please check the dates. Departure date can't be before admission date", "Alert", "Okay", default);
            }
            await ContinueBtnEnable();

        }
        /// <summary>
        /// Moves departure to the day after admission everywhere it is held: the three labels,
        /// IPDDate, the shared dischargeDate and the picker. This keeps later comparisons and the
        /// next picker opening in agreement. IPADate must already be set. AddDays rolls over month
        /// ends, so an admission on the 31st of a 31-day month gives a departure on the 1st.
        /// </summary>
        private void ResetDepartureAfterAdmission()
        {
            var dayAfterAdmission = claimSubmissionPageOneVM.IPADate.AddDays(1);
            datesDeparture.Text = dayAfterAdmission.Date.Day.ToString();
            monthsDeparture.Text = dayAfterAdmission.Date.Month.ToString();
            yearsDeparture.Text = dayAfterAdmission.Date.Year.ToString();
            claimSubmissionPageOneVM.IPDDate = dayAfterAdmission.Date;
            Constants.ObjClaimRequestModel.dischargeDate = claimSubmissionPageOneVM.IPDDate;
            DateDeparture.Date = claimSubmissionPageOneVM.IPDDate;
        }
    }
}
