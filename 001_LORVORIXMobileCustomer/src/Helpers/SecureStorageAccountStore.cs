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
    }
}
