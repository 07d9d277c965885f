using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Auth;

namespace LORVORIX.MobileCustomer.Helpers
{
    /// <summary>
    /// Keeps the accounts linked through an OAuth sign-in (their tokens), one per service, in a
    /// store of their own apart from the app's preferences.
    /// </summary>
    public static class SecureStorageAccountStore
    {
        private const string Store = "SecureStorageAccountStore";

        public static Task SaveAsync(Account account, string serviceId)
        {
            Settings.AppSettings.AddOrUpdateValue(serviceId, JsonConvert.SerializeObject(account.Properties), Store);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The saved account's properties (access_token, oauth_token...), or null when none is saved.
        /// </summary>
        public static Dictionary<string, string> Find(string serviceId)
        {
            var saved = Settings.AppSettings.GetValueOrDefault(serviceId, string.Empty, Store);
            return string.IsNullOrEmpty(saved) ? null : JsonConvert.DeserializeObject<Dictionary<string, string>>(saved);
        }

        public static void Delete(string serviceId) => Settings.AppSettings.Remove(serviceId, Store);
    }
}
