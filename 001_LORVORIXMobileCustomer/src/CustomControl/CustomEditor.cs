using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// The app's multi-line editor; the platform renderer picks its font by the language the user
    /// chose.
    /// </summary>
    public class CustomEditor : Editor
    {
        public string GeneralSelectedLang => Settings.GeneralSelectedLanguage;
    }
}
