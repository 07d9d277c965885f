/*
 * Drives a registration form page that collects a first name, last name and email into a
 * RegisterInfoPageVM, which is created with the page's Navigation and set as the binding context.
 * The constructor sets the Continue button's initial styling from a flag and relabels the name
 * fields for foreign users. OnAppearing reloads names from Constants.NewUserRegitration for the
 * "ForeignerInfo" page type. Each TextChanged handler checks the bound value against a character
 * pattern chosen by Constants.Nationality, drops the last character and alerts on a mismatch, then
 * asks the view model to recompute the Continue button colour.
 */
using System;
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using System.Text.RegularExpressions;

namespace LORVORIX.MobileCustomer.Views.NoPolicy
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterInfoPage : ContentPage
    {
        private const string _emailRegex = @"^[a-z][a-z|0-9|]*([_][a-z|0-9]+)*([.][a-z|0-9]+([_][a-z|0-9]+)*)?@[a-z][a-z|0-9|]*\.([a-z][a-z|0-9]*(\.[a-z][a-z|0-9]*)?)$";
        /// <summary>
        /// Anchored at both ends, so every character must be a Latin letter, digit, space or one of
        /// the listed symbols; both cases are already listed, so IgnoreCase changes nothing.
        /// </summary>
        private const string _englishText = @"^[a-zA-Z0-9$@$!%*?&#^\-_. +]+$";
        /// <summary>
        /// Anchored only at the end, so a match needs just a trailing run of Thai characters,
        /// commas, dots, whitespace or hyphens: "abcก" matches, "กขa" does not.
        /// </summary>
        private const string _thaiText = @"[ก-๙,.\s-]+$";

        protected RegisterInfoPageVM registerInfoPageVM;

        /// <summary>
        /// IsCheck picks the initial Continue button styling and image; pagetype is kept on the
        /// view model for OnAppearing to test.
        /// </summary>
        public RegisterInfoPage(bool IsCheck,string pagetype)
        {
            InitializeComponent();
          
            registerInfoPageVM = new RegisterInfoPageVM(Navigation);
            BindingContext = registerInfoPageVM;
            registerInfoPageVM.PageType = pagetype;

            On<iOS>().SetUseSafeArea(true);

            // The two branches set opposite check and uncheck visibility and different colour and
            // arrow image values for the Continue button.
            if (IsCheck)
            {
                registerInfoPageVM.IsCheckVisible = true;
                registerInfoPageVM.IsUncheckVisible = false;
                registerInfoPageVM.ContinueBtnColor = "#150F96";
                registerInfoPageVM.ContinueBtnColorText = Color.FromHex("#FFFFFF");
                registerInfoPageVM.ContinueBtnArrow = "arrow.png";
            }
            else {
                registerInfoPageVM.IsCheckVisible = false;
                registerInfoPageVM.IsUncheckVisible = true;
                registerInfoPageVM.ContinueBtnColor = "#D7D7D7";
                registerInfoPageVM.ContinueBtnColorText = Color.FromHex("#AFAFAF");
                registerInfoPageVM.ContinueBtnArrow = "lightGrayArrow.png";
            }

            //Foreginer
            if (Constants.Nationality == "Foreigner")
            {
                lbNameTh.Text = AppResource.txtForeignName;
                lbSurNameTh.Text = AppResource.txtForeignSurName;
            }
            
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The optional label is hidden only when both conditions hold; any other nationality
            // or policy value shows it.
            if (Constants.Nationality == "Foreigner" && Constants.Policy == "NotYetHavePolicy")
            {
                lblOptional.IsVisible = false;
            }
            else {
                lblOptional.IsVisible = true;
            }

            // OnAppearing runs each time the page is shown, so returning to this page overwrites
            // any names typed here with the stored English names.
            if (registerInfoPageVM.PageType == "ForeignerInfo")
            {
                registerInfoPageVM.FirstName = Constants.NewUserRegitration.firstNameEN;
                registerInfoPageVM.LastName = Constants.NewUserRegitration.lastNameEN;
            }


        }

        /// <summary>
        /// Tapping the field's surrounding area moves focus into its entry; the two handlers below
        /// do the same for last name and email.
        /// </summary>
        void FirstName_Tapped(object sender, EventArgs e)
        {
            EFirstName.Focus();
        }

        void LastName_Tapped(object sender, EventArgs e)
        {
            ELastName.Focus();
        }


        void GrdEmail_Tapped(object sender, EventArgs e)
        {
            EEmail.Focus();
        }


        async void EFirstName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (Constants.Nationality == "Foreigner")
            {
                // Trace: "Ann1" passes; "Annก" fails, so the last character is removed, giving
                // "Ann", and an alert asks for English.
                if (!Regex.IsMatch(registerInfoPageVM.FirstName, _englishText, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250)))
                {
                    try
                    {
                        // Assumes the rejected character is the last one typed. Empty or null text
                        // makes Remove throw, and the empty catch leaves the value unchanged and
                        // skips the alert.
                        registerInfoPageVM.FirstName = e.NewTextValue.Remove(e.NewTextValue.Length - 1);

                        await DisplayAlert(AppResource.txtAlert, AppResource.txtCheckEng, AppResource.txtOK);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else {
                // Trace: "กข1" fails because its trailing "1" is not in the Thai class, so it
                // becomes "กข".
                if (!Regex.IsMatch(registerInfoPageVM.FirstName, _thaiText, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250)))
                {
                    try
                    {
                        registerInfoPageVM.FirstName = e.NewTextValue.Remove(e.NewTextValue.Length - 1);

                        await DisplayAlert(AppResource.txtAlert, AppResource.txtCheckThai, AppResource.txtOK);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // Runs after every change, rejected or not, so the button colour always reflects the
            // value left in the view model.
            registerInfoPageVM.ContinueBtnColor = registerInfoPageVM.ValidateSubmit();
        }

        /// <summary>
        /// Same checks and trimming as the first-name handler, applied to LastName.
        /// </summary>
        async void ELastName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (Constants.Nationality == "Foreigner")
            {
                if (!Regex.IsMatch(registerInfoPageVM.LastName, _englishText, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250)))
                {
                    try
                    {
                        registerInfoPageVM.LastName = e.NewTextValue.Remove(e.NewTextValue.Length - 1);

                        await DisplayAlert(AppResource.txtAlert, AppResource.txtCheckEng, AppResource.txtOK);
                    }
                    catch (Exception)
                    {
                    }
                }

            }
            else
            {
                if (!Regex.IsMatch(registerInfoPageVM.LastName, _thaiText, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250)))
                {
                    try
                    {
                        registerInfoPageVM.LastName = e.NewTextValue.Remove(e.NewTextValue.Length - 1);

                        await DisplayAlert(AppResource.txtAlert, AppResource.txtCheckThai, AppResource.txtOK);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            registerInfoPageVM.ContinueBtnColor = registerInfoPageVM.ValidateSubmit();
        }

        async void EEmail_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The email is trimmed when it matches the Thai pattern, which is the opposite test
            // from the name handlers.
            if (Regex.IsMatch(registerInfoPageVM.Email, _thaiText, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250)))
            {
                try
                {
                    // The Thai pattern's class also holds '.' and '-', so an ordinary address like
                    // "a." would match; these endings are let through and are not trimmed.
                    if (EEmail.Text[EEmail.Text.Length - 1] != '-' && EEmail.Text[EEmail.Text.Length - 1] != '.')
                    {
                        registerInfoPageVM.Email = e.NewTextValue.Remove(e.NewTextValue.Length - 1);

                        await DisplayAlert(AppResource.txtAlert, AppResource.txtCheckEng, AppResource.txtOK);
                    }
                }
                catch (Exception)
                {
                }

            }


            // Revalidation runs even when the email check did not match.
            registerInfoPageVM.ContinueBtnColor = registerInfoPageVM.ValidateSubmit();
        }
    }
}
