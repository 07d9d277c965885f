using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// A label the platform renderer underlines, with its font picked by the language the user
    /// chose.
    /// </summary>
    public class CustomUnderLinedLAbel : Label
    {
        public string GeneralSelectedLang => Settings.GeneralSelectedLanguage;
    }
}
