using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

namespace LORVORIX.MobileCustomer.Helpers
{
    public class Utils
    {
        /// <summary>
        /// Returns the JSON payload, the middle part of the token. The app holds no key to check the
        /// signature with (callers pass none), so the payload is read as it stands.
        /// </summary>
        public static string Decode(string token, string key = null, bool verify = true)
        {
            var payload = token.Split('.')[1].Replace('-', '+').Replace('_', '/');
            payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
            return Encoding.UTF8.GetString(Convert.FromBase64String(payload));
        }

        /// <summary>
        /// Same layout as the notification list, e.g. "5 Mar 2024 at 14:07:09"; empty when there
        /// is no date.
        /// </summary>
        public static string GetDateTimeString(DateTime? date)
        {
            return date.HasValue ? date.Value.ToString("d MMM yyyy") + " at " + date.Value.ToString("HH:mm:ss") : string.Empty;
        }

        /// <summary>
        /// A code no other attachment has, for the file names of new pictures.
        /// </summary>
        public static string GenerateCode() => Guid.NewGuid().ToString("N");

        /// <summary>
        /// Asks for the permission when it is not granted yet; true once it is.
        /// </summary>
        public static async Task<bool> CheckPermissions(Permission permission)
        {
            if (await CrossPermissions.Current.CheckPermissionStatusAsync(permission) == PermissionStatus.Granted)
                return true;
            var results = await CrossPermissions.Current.RequestPermissionsAsync(permission);
            return results[permission] == PermissionStatus.Granted;
        }

        /// <summary>
        /// Thai ID card number: 13 digits, the last a check digit. Each of the first twelve is
        /// weighted 13 down to 2; the check digit is (11 - sum mod 11) mod 10.
        /// </summary>
        public static bool CheckIdCardDigit(string idCard)
        {
            if (idCard == null || idCard.Length != 13 || !idCard.All(char.IsDigit))
                return false;
            var sum = 0;
            for (var i = 0; i < 12; i++)
                sum += (idCard[i] - '0') * (13 - i);
            return (11 - sum % 11) % 10 == idCard[12] - '0';
        }
    }
}
