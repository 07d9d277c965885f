using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Helpers;
using Newtonsoft.Json.Linq;

namespace LORVORIX.MobileCustomer.Fitbit
{
    /// <summary>
    /// Today's steps and calories from the Fitbit account the user linked (saved as
    /// "FitbitAccount"), read from Fitbit's Web API into the settings the home page shows. A fetch
    /// that fails leaves the totals as they were.
    /// </summary>
    public static class FitbitConnect
    {
        private const string ServiceId = "FitbitAccount";
        private static readonly HttpClient Client = new HttpClient { BaseAddress = new Uri("https://api.fitbit.com/") };

        public static async Task GetSummaryDailiesDataAsync()
        {
            string token = null;
            if (SecureStorageAccountStore.Find(ServiceId)?.TryGetValue("access_token", out token) != true)
                return;
            var request = new HttpRequestMessage(HttpMethod.Get, $"1/user/-/activities/date/{DateTime.Now:yyyy-MM-dd}.json");
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            try
            {
                using (var response = await Client.SendAsync(request).ConfigureAwait(false))
                {
                    if (!response.IsSuccessStatusCode)
                        return;
                    var summary = JObject.Parse(await response.Content.ReadAsStringAsync().ConfigureAwait(false))["summary"];
                    Settings.GeneralTotalStepsCount = (string)summary["steps"];
                    Settings.GeneralTotalCalories = (string)summary["caloriesOut"];
                }
            }
            catch (HttpRequestException)
            {
            }
        }

        /// <summary>
        /// Unlinks Fitbit: the saved account is forgotten and its token revoked with Fitbit.
        /// </summary>
        public static async Task RevokeTokenAsync()
        {
            string token = null;
            var linked = SecureStorageAccountStore.Find(ServiceId)?.TryGetValue("access_token", out token) == true;
            SecureStorageAccountStore.Delete(ServiceId);
            if (!linked)
                return;
            try
            {
                var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "token", token } });
                (await Client.PostAsync("oauth2/revoke", form).ConfigureAwait(false)).Dispose();
            }
            catch (HttpRequestException)
            {
            }
        }
    }
}
