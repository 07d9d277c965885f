using System;
using System.IO;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Utility
{
    /// <summary>
    /// Display helpers shared by the pages: images sent as base64 and masked personal details.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Thumb and track colours of a switch: the brand blue when on, greys when off.
        /// </summary>
        public static Tuple<Color, Color> GetSwitchToggleColor(bool isToggled)
        {
            return isToggled
                ? Tuple.Create(Color.FromHex("#150F96"), Color.FromHex("#D7D7D7"))
                : Tuple.Create(Color.FromHex("#AFAFAF"), Color.FromHex("#F4F4F4"));
        }

        public static ImageSource GetImageFromBase64(string base64)
        {
            var bytes = Convert.FromBase64String(base64);
            return ImageSource.FromStream(() => new MemoryStream(bytes));
        }

        public static ImageSource ConvertBase64ToImage(string base64) => GetImageFromBase64(base64);

        /// <summary>
        /// Shows only the last four digits, e.g. "1234567890" becomes "xxxxxx7890".
        /// </summary>
        public static string MaskOnAccountNumber(string accountNumber) => MaskAllButLast(accountNumber, 4, 'x');

        /// <summary>
        /// Shows only the last four digits, e.g. "0812345678" becomes "xxxxxx5678".
        /// </summary>
        public static string MaskOnPhoneNumber(string phoneNumber) => MaskAllButLast(phoneNumber, 4, 'x');

        /// <summary>
        /// Keeps the first two letters of the name and the domain, e.g. "somchai@mail.com" becomes
        /// "so*****@mail.com".
        /// </summary>
        public static string MaskOnEmail(string email)
        {
            var at = email.IndexOf('@');
            if (at < 0)
                return MaskAllButLast(email, 0, '*');
            var shown = Math.Min(2, at);
            return email.Substring(0, shown) + new string('*', at - shown) + email.Substring(at);
        }

        private static string MaskAllButLast(string text, int shown, char mask)
        {
            shown = Math.Min(shown, text.Length);
            return new string(mask, text.Length - shown) + text.Substring(text.Length - shown);
        }
    }
}
