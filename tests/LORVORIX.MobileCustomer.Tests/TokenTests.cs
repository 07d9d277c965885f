/*
 * Builds a three-part token whose header and payload are base64url-encoded JSON. It checks that
 * Utils.Decode, given the whole token, returns payload JSON in which the user id and a Thai name
 * read back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LORVORIX.MobileCustomer.Helpers;
using Newtonsoft.Json;
using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    public class TokenTests
    {
        const string UserId = "6f1c2b0e-9d6a-4c3e-8f7a-2b1d0c9e8f7a";

        /// <summary>
        /// Turns standard base64 into base64url: the padding goes, '+' becomes '-' and '/' becomes
        /// '_'.
        /// </summary>
        static string Segment(string json) =>
            Convert.ToBase64String(Encoding.UTF8.GetBytes(json)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        // The payload is base64url without padding; "สมชาย" needs padding back, "สมชาย ใจดี" encodes with '-'.
        [Theory]
        [InlineData("สมชาย")]
        [InlineData("สมชาย ใจดี")]
        public void TheUserIdIsReadFromTheTokenPayloadAsTheAppReadsIt(string name)
        {
            // The third part is fixed, and the test asserts only on the payload.
            var token = Segment("{\"alg\":\"HS256\",\"typ\":\"JWT\"}") + "." + Segment($"{{\"UserID\":\"{UserId}\",\"name\":\"{name}\"}}") + ".c2lnbmF0dXJl";

            var payload = JsonConvert.DeserializeObject<Dictionary<string, string>>(Utils.Decode(token, null, true));

            Assert.Equal(UserId, payload["UserID"]);
            Assert.Equal(name, payload["name"]);
        }
    }
}
