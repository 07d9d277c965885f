/*
 * Fetches the last day of daily activity summaries for the linked account and copies steps and
 * active kilocalories from the newest entry into app settings. GetSummaryDailiesDataAsync reads
 * the stored OAuth token pair, builds the time-window query and asks Sign for an Authorization
 * header over that same query. The URL and the signature must therefore come from one dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Helpers;
using Newtonsoft.Json.Linq;

namespace LORVORIX.MobileCustomer.GarminHealthApi
{
    /// <summary>
    /// Today's steps and calories from the Garmin account the user linked (saved as
    /// "GarminAccount"), read from Garmin's Health API into the settings the home page shows. The
    /// requests are signed with OAuth 1.0a, as Garmin asks. A fetch that fails leaves the totals as
    /// they were.
    /// </summary>
    public static class GarminConnect
    {
        private const string ConsumerKey = "GARMIN_CONSUMER_KEY";
        private const string ConsumerSecret = "GARMIN_CONSUMER_SECRET";
        private const string DailiesUrl = "https://apis.garmin.com/wellness-api/rest/dailies";
        private static readonly HttpClient Client = new HttpClient();

        public static async Task GetSummaryDailiesDataAsync()
        {
            var account = SecureStorageAccountStore.Find("GarminAccount");
            // Without a stored account holding both the token and the token secret, nothing is
            // sent and the settings stay unchanged.
            if (account == null || !account.ContainsKey("oauth_token") || !account.ContainsKey("oauth_token_secret"))
                return;
            var end = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // The window ends now and starts 86400 seconds (one day) earlier: with an end of 90000
            // the start is 3600. Both values are plain digits, so joining them unescaped into the
            // URL matches the escaped form signed below.
            var query = new SortedDictionary<string, string>
            {
                { "uploadStartTimeInSeconds", (end - 86400).ToString() },
                { "uploadEndTimeInSeconds", end.ToString() },
            };
            var request = new HttpRequestMessage(HttpMethod.Get, DailiesUrl + "?" + string.Join("&", query.Select(p => p.Key + "=" + p.Value)));
            request.Headers.TryAddWithoutValidation("Authorization", Sign(query, account["oauth_token"], account["oauth_token_secret"]));
            // Only HttpRequestException is caught. A non-success status returns early, and other
            // failures, such as a body that is not a JSON array, reach the caller.
            try
            {
                using (var response = await Client.SendAsync(request).ConfigureAwait(false))
                {
                    if (!response.IsSuccessStatusCode)
                        return;
                    // The last element of the returned array is taken as today's summary; an empty
                    // array returns without touching the settings.
                    var today = JArray.Parse(await response.Content.ReadAsStringAsync().ConfigureAwait(false)).LastOrDefault();
                    if (today == null)
                        return;
                    Settings.GeneralTotalStepsCount = (string)today["steps"];
                    Settings.GeneralTotalCalories = (string)today["activeKilocalories"];
                }
            }
            catch (HttpRequestException)
            {
            }
        }

        /// <summary>
        /// The OAuth 1.0a Authorization header (HMAC-SHA1) of a GET of the dailies with this query.
        /// </summary>
        private static string Sign(SortedDictionary<string, string> query, string token, string tokenSecret)
        {
            var oauth = new SortedDictionary<string, string>
            {
                { "oauth_consumer_key", ConsumerKey },
                { "oauth_nonce", Guid.NewGuid().ToString("N") },
                { "oauth_signature_method", "HMAC-SHA1" },
                { "oauth_timestamp", DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString() },
                { "oauth_token", token },
                { "oauth_version", "1.0" },
            };
            // The signature base parameters are the OAuth and query pairs merged and ordered by
            // ordinal key, with each key and value percent-encoded by EscapeDataString.
            var parameters = string.Join("&", oauth.Concat(query).OrderBy(p => p.Key, StringComparer.Ordinal)
                .Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
            var signatureBase = "GET&" + Uri.EscapeDataString(DailiesUrl) + "&" + Uri.EscapeDataString(parameters);
            // The signing key is the encoded consumer secret and token secret joined by '&'. The
            // signature is added only after hashing, so it is never part of its own base string,
            // and the sorted dictionary places it among the header fields by key.
            using (var hmac = new HMACSHA1(Encoding.ASCII.GetBytes(Uri.EscapeDataString(ConsumerSecret) + "&" + Uri.EscapeDataString(tokenSecret))))
                oauth["oauth_signature"] = Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(signatureBase)));
            return "OAuth " + string.Join(", ", oauth.Select(p => p.Key + "=\"" + Uri.EscapeDataString(p.Value) + "\""));
        }
    }
}
