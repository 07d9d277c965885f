using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// The app's entry; the platform renderer picks its font by the language the user chose.
    /// </summary>
    public class CustomEntry : Entry
    {
        public string GeneralSelectedLang => Settings.GeneralSelectedLanguage;
    }
}
