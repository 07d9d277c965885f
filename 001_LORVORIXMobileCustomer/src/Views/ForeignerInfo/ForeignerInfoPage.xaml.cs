/*
 * Collects a foreigner's passport and personal details, binding the page to a ForeignerInfoPageVM
 * that it creates with the page's Navigation. Text edits and date picks both lead to
 * ContinueBtnEnable, which enables the Continue button and swaps its bound colours and arrow image
 * only when passport number, names, date of birth and nationality are all filled. Tapping the
 * terms or privacy labels pushes a new popup each time.
 */
using System;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Popup;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.ForeignerInfo {
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class ForeignerInfoPage : ContentPage
    {
		protected ForeignerInfoPageVM foreignerInfoPageVM;
		#region View Related
		/// <summary>
		/// Holds the most recently opened popup; each tap replaces it with a new instance.
		/// </summary>
		TermsAndConditionPopPage _termsAndConditionPopPage;
		PrivacyPolicyPopup _privacyPolicyPopup;
		private bool FlagClick = true;
        private string IsPage = "ForeignerInfoPage";

        #endregion

        public ForeignerInfoPage()
		{
			InitializeComponent ();
			foreignerInfoPageVM = new ForeignerInfoPageVM (Navigation);
			BindingContext = foreignerInfoPageVM;

			On<iOS> ().SetUseSafeArea (true);

			// Any language other than Thai gets larger labels and a day-month-year hint in place
			// of the default text.
			if (Settings.GeneralSelectedLanguage != "Thai") {
				lbMale.FontSize = 22;
				lbMale.StyleId = "Bold";
				lbFemale.FontSize = 22;
				lbFemale.StyleId = "Bold";
				lbEmail.FontSize = 22;
				lbEmail.StyleId = "Bold";
				lbTel.FontSize = 22;
				lbTel.StyleId = "Bold";
				lbYearType.Text = "DD    MM    YYYY";
			}

			// Tapping the birthday grid opens the date picker by giving it focus.
			gdBirthday.GestureRecognizers.Add (new TapGestureRecognizer
			{
				Command = new Command(() => {
					if (FlagClick == true) {
							FlagClick = false;
							DDatePicker.Focus(); 
							FlagClick = true;
						}
				})
			});
		}

		async void AcceptTermsConditions_Tapped(object sender, System.EventArgs e)
		{
		}
		async void PrivacyPolicy_Tapped(object sender, System.EventArgs e)
		{ 
		}

		async void AcceptTermsConditionsLabel_Tapped(object sender, System.EventArgs e)
		{
			_termsAndConditionPopPage = new TermsAndConditionPopPage();
			await Navigation.PushPopupAsync(_termsAndConditionPopPage,true);
		}

        async void PrivacyPolicyLabel_Tapped(object sender, System.EventArgs e)
        {
			_privacyPolicyPopup = new PrivacyPolicyPopup();
			await Navigation.PushPopupAsync(_privacyPolicyPopup, true);
        }

		public void ContinueBtnEnable()
		{
			// Whitespace-only text counts as missing for every field except DOB, which only has to
			// be non-empty; OnAppearing fills DOB, so it is usually already present.
			if (!string.IsNullOrWhiteSpace(foreignerInfoPageVM.PassportNumber) && !string.IsNullOrWhiteSpace(foreignerInfoPageVM.FirstName) && !string.IsNullOrWhiteSpace(foreignerInfoPageVM.LastName) && !string.IsNullOrEmpty(foreignerInfoPageVM.DOB) && !string.IsNullOrWhiteSpace(foreignerInfoPageVM.Nationality))
			{

                ContinueBtn.IsEnabled = true;
				// Colours and the arrow image are set on the view model so bound controls update;
				// the grey branch below mirrors this for the disabled state.
				foreignerInfoPageVM.ContinueBtnColor = Color.FromHex("#150F96");
                foreignerInfoPageVM.ContinueBtnColorText = Color.FromHex("#FFFFFF");
				foreignerInfoPageVM.ContinueBtnArrow = "arrow.png";
			}
			else
			{
                ContinueBtn.IsEnabled = false;
                foreignerInfoPageVM.ContinueBtnColor = Color.FromHex("#D7D7D7");
                foreignerInfoPageVM.ContinueBtnColorText = Color.FromHex("#AFAFAF");
				foreignerInfoPageVM.ContinueBtnArrow ="lightGrayArrow.png";
			}
		}

		private void GrdDatePicker_Tapped(object sender, System.EventArgs e)
		{
			DDatePicker.Focus();
		}

		private void DDatePicker_DateSelected(object sender, DateChangedEventArgs e)
		{
			GrdDatePicker.IsVisible = true;
			DateTime date = (sender as CustomDatePicker).Date;

			// Day and month are shown without padding, so 5 March 2001 shows 5, 3 and 2001, while
			// DOB stores 05/03/2001.
			lbDate.Text = (date.Date.Day.ToString());
			lbMonth.Text = (date.Date.Month.ToString());
			lbYear.Text = (date.Date.Year.ToString());
			foreignerInfoPageVM.DateOfBirth = date.Date;
			foreignerInfoPageVM.Sepratedates = date.Date.Day.ToString();
			foreignerInfoPageVM.DOB = date.Date.ToString("dd/MM/yyyy");
			ContinueBtnEnable();
		}
		protected override void OnAppearing()
		{
			base.OnAppearing();
			DateTime date = DateTime.Today;
			// With no date picked yet, today's date is shown and stored as the default, so DOB is
			// not empty after the page appears; the button state is not re-checked here.
			if (DDatePicker.NullableDate == null)
			{
			lbDate.Text = (date.Date.Day.ToString());
			lbMonth.Text = (date.Date.Month.ToString());
			lbYear.Text = (date.Date.Year.ToString());
				foreignerInfoPageVM.DateOfBirth = date.Date;
				foreignerInfoPageVM.DOB = date.Date.ToString("dd/MM/yyyy");
			}
		}
		/// <summary>
		/// Any entry wired to this handler re-checks the required fields on each edit.
		/// </summary>
		private void AllEntry_TextChanged(object sender, TextChangedEventArgs e)
		{
			ContinueBtnEnable();
		}
	}

}
