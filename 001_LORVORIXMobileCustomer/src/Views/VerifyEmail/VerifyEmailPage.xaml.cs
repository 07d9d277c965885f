/*
 * Backs an email-entry page: it creates its view model with the page's navigation, binds to it,
 * and reacts to each text change in the email field. Text ending in Thai characters loses its last
 * character and the user is asked to type in English. Any other non-empty text is copied into the
 * view model and the Continue button gets its coloured styling, while an empty field turns the
 * button grey.
 */
using System;
using LORVORIX.MobileCustomer.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.VerifyEmail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VerifyEmailPage : ContentPage
    {
        protected VerifyEmailPageVM verifyEmailPageVM;

        /// <summary>
        /// Not anchored at the start, so it matches whenever the text ends with a run of Thai
        /// characters, commas, periods, whitespace or hyphens.
        /// </summary>
        private const string _thaiText = @"[ก-๙,.\s-]+$";

        public VerifyEmailPage()
        {
            InitializeComponent();
            // The view model gets this page's Navigation; BindingContext is assigned afterwards.
            verifyEmailPageVM = new VerifyEmailPageVM(this.Navigation);

            this.On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);

            BindingContext = verifyEmailPageVM;
        }

        private async void TxtEmail_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (txtEmail.Text.Length > 0)
            {
                // "abcก" matches, and since it ends in neither '-' nor '.', the last character is
                // dropped and the alert shows. "abc." also matches but is left unchanged, so the
                // button styling is not updated either.
                if (System.Text.RegularExpressions.Regex.IsMatch(verifyEmailPageVM.Email, _thaiText, System.Text.RegularExpressions.RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250)))
                {
                    try
                    {
                        if (verifyEmailPageVM.Email[verifyEmailPageVM.Email.Length - 1] != '-' && verifyEmailPageVM.Email[verifyEmailPageVM.Email.Length - 1] != '.')
                        {
                            // Only the final character of the new text is removed; any exception
                            // here or in the index check above is silently ignored.
                            verifyEmailPageVM.Email = e.NewTextValue.Remove((e.NewTextValue.Length - 1));
                            await DisplayAlert("Alert", "Please enter text in english.", "OK");
                        }

                    }
                    catch (Exception)
                    {

                    }
                }
                else
                {
                    // Reached only when the text does not end in a matching run, such as "abc".
                    verifyEmailPageVM.Email = txtEmail.Text;
                    ContinueBtn.BackgroundColor = Color.FromHex("#150F96");
                    verifyEmailPageVM.ContinueBtnColorText = Color.FromHex("#FFFFFF");
                    verifyEmailPageVM.ContinueBtnArrow = "arrow.png";
                }
            }

            else if (txtEmail.Text.Length == 0)
            {
                verifyEmailPageVM.Email = txtEmail.Text;
                ContinueBtn.BackgroundColor = Color.FromHex("#D7D7D7");
                verifyEmailPageVM.ContinueBtnColorText = Color.FromHex("#AFAFAF");
                verifyEmailPageVM.ContinueBtnArrow = "lightGrayArrow.png";
            }
        }
    }
}
