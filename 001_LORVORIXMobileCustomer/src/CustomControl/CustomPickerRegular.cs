using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// The app's picker in the regular font; the platform renderer sizes its text by FontSize.
    /// </summary>
    public class CustomPickerRegular : Picker
    {
    }
}
