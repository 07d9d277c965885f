/*
 * Code-behind for a Xamarin.Forms page with compiled XAML; the constructor builds the page from
 * its markup, and the class also keeps two phone-number patterns and one email pattern as strings.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.TestPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmergencyCall : ContentPage
    {

        /// <summary>
        /// Matches three digits, a dot, three digits, a dot and four digits, such as 555.123.4567.
        /// </summary>
        string regexPattern1 = @"^(\d{3}\.){2}\d{4}$";
        string regexPattern2 = @"^((\(\d{3}\) ?)|(\d{3}-))?\d{3}-\d{4}$";
        private const string _emailRegex = @"^[a-z][a-z|0-9|]*([_][a-z|0-9]+)*([.][a-z|0-9]+([_][a-z|0-9]+)*)?@[a-z][a-z|0-9|]*\.([a-z][a-z|0-9]*(\.[a-z][a-z|0-9]*)?)$";

        public EmergencyCall()
        {
            InitializeComponent();
        }

        private void Button_Clicked(object sender, EventArgs e)
        {

        }
    }
}
