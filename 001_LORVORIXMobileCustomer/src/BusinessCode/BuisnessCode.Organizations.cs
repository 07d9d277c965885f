/*
 * Fetches organization and province data from a web service and hands the parsed result to
 * caller-supplied callbacks. Every method follows the same path: build a URL from
 * WebServiceDetails.BaseUri and query values, attach the ApiUserToken and Authorization headers,
 * issue a GET through _apiProvider, then deserialize RawResult with Json.NET and call success, or
 * call failed with an empty string. The language-aware calls map Settings.GeneralSelectedLanguage
 * to a TH or EN query value. An exception is caught, the loading indicator is hidden and an alert
 * is shown, so neither callback fires on that path.
 */
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ServiceClasses;
using LORVORIX.MobileCustomer.ServiceProviders;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.BusinessCode
{
    public partial class BuisnessCode : IBusinessCode
    {
        /// <summary>
        /// Looks up organizations near the user's current position, read from
        /// Constants.UserCurrentLattitude and Constants.UserCurrentLongitude at call time. The
        /// returned model is the freshly created msg; the parsed data reaches the caller only
        /// through the success callback.
        /// </summary>
        public async Task<GetOrganizationModel> GetOrganizationApi(Action<Object> success, Action<Object> failed, CancellationToken cancellationToken)
        {
            GetOrganizationModel msg = new GetOrganizationModel();
            try
            {
                // The coordinates are formatted in with String.Format's default conversion. The
                // radius query value is fixed at 20.
                string visitUrl = String.Format("{0}/Organization/Nearby?latitude={1}&longitude={2}&radius=20", WebServiceDetails.BaseUri, Constants.UserCurrentLattitude, Constants.UserCurrentLongitude);
                // Both headers are rebuilt on each call, so a token change in Settings takes
                // effect on the next request without any reset.
                var headers = new Dictionary<string, string>
               {
                { "ApiUserToken", Settings.GeneralAccessToken},
                { "Authorization", WebServiceDetails.BasicAuth}
               };
                // The cancellation token is forwarded to the provider. Whatever the provider
                // throws on cancellation lands in the catch block below, which shows the generic
                // alert rather than calling failed.
                var user = _apiProvider.Get<GetOrganizationModel>(visitUrl, cancellationToken, headers);
                String JsonResult = user.RawResult;
                GetOrganizationModel jsonResult = null;

                // Success requires both the provider's IsSuccessful flag and a non-null RawResult.
                // Any other outcome calls failed with an empty string, so callers get no error
                // detail.
                if (user.IsSuccessful)
                {
                    jsonResult = JsonConvert.DeserializeObject<GetOrganizationModel>(JsonResult);
                    // The null check runs after deserialization. Json.NET's DeserializeObject
                    // throws on a null string, so that case would reach the catch block before
                    // this check is evaluated.
                    if (user.RawResult != null)
                    {
                        success(jsonResult);
                    }
                    else
                    {
                        failed("");

                    }
                }
                else
                    failed("");

            }
            catch (Exception)
            {
                // HideLoading is called first so a spinner shown by the caller does not stay on
                // screen behind the alert. After this the method returns msg with neither callback
                // invoked.
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }

            return msg;
        }
        /// <summary>
        /// Same flow as GetOrganizationApi, but the latitude and longitude come from fixed string
        /// literals rather than the user's current position.
        /// </summary>
        public async Task<GetOrganizationModel> GetOrganizationApiFix(Action<Object> success, Action<Object> failed, CancellationToken cancellationToken)
        {
            GetOrganizationModel msg = new GetOrganizationModel();
            try
            {
                // With the coordinates passed as literal strings, this URL is identical on every
                // call apart from BaseUri.
                string visitUrl = String.Format("{0}/Organization/Nearby?latitude={1}&longitude={2}&radius=20", WebServiceDetails.BaseUri, "13.742475", "100.550091");
                var headers = new Dictionary<string, string>
               {
                { "ApiUserToken", Settings.GeneralAccessToken},
                { "Authorization", WebServiceDetails.BasicAuth}
               };
                var user = _apiProvider.Get<GetOrganizationModel>(visitUrl, cancellationToken, headers);
                String JsonResult = user.RawResult;
                GetOrganizationModel jsonResult = null;

                if (user.IsSuccessful)
                {
                    jsonResult = JsonConvert.DeserializeObject<GetOrganizationModel>(JsonResult);
                    if (user.RawResult != null)
                    {
                        success(jsonResult);
                    }
                    else
                    {
                        failed("");

                    }
                }
                else
                    failed("");

            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }

            return msg;
        }

        /// <summary>
        /// Lists organizations in the selected language. The province argument is accepted but does
        /// not appear in the URL, so every province value yields the same request. This overload
        /// takes no cancellation token.
        /// </summary>
        public async Task<GetAllOrganizationModel> GetAllOrganizationApi(Action<Object> success, Action<Object> failed, string province)
        {
            GetAllOrganizationModel msg = new GetAllOrganizationModel();
            try
            {
                string language = null;
                // The comparison is exact and case-sensitive. "Thai" yields TH; any other value,
                // including null or "thai", yields EN.
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    language = "TH";
                }
                else
                {
                    language = "EN";
                }
                string visitUrl = String.Format("{0}/Organization?language={1}", WebServiceDetails.BaseUri, language);
                var headers = new Dictionary<string, string>
               {
                { "ApiUserToken", Settings.GeneralAccessToken},
                { "Authorization", WebServiceDetails.BasicAuth}
               };
                // Without a token, this request cannot be cancelled by the caller once started.
                var user = _apiProvider.Get<GetAllOrganizationModel>(visitUrl, headers);
                String JsonResult = user.RawResult;
                GetAllOrganizationModel jsonResult = null;

                if (user.IsSuccessful)
                {
                    jsonResult = JsonConvert.DeserializeObject<GetAllOrganizationModel>(JsonResult);
                    if (user.RawResult != null)
                    {
                        success(jsonResult);
                    }
                    else
                    {
                        failed("");

                    }
                }
                else
                    failed("");

            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }

            return msg;
        }
        /// <summary>
        /// Identical to the overload above except that the cancellation token is passed to the
        /// provider. A cancelled request surfaces as the generic alert, not as a call to failed.
        /// </summary>
        public async Task<GetAllOrganizationModel> GetAllOrganizationApi(Action<Object> success, Action<Object> failed, string province, CancellationToken cancellationToken)
        {
            GetAllOrganizationModel msg = new GetAllOrganizationModel();
            try
            {
                string language = null;
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    language = "TH";
                }
                else
                {
                    language = "EN";
                }
                string visitUrl = String.Format("{0}/Organization?language={1}", WebServiceDetails.BaseUri, language);
                var headers = new Dictionary<string, string>
               {
                { "ApiUserToken", Settings.GeneralAccessToken},
                { "Authorization", WebServiceDetails.BasicAuth}
               };
                // Passing the token here is the only difference from the tokenless overload's Get
                // call.
                var user = _apiProvider.Get<GetAllOrganizationModel>(visitUrl, cancellationToken, headers);
                String JsonResult = user.RawResult;
                GetAllOrganizationModel jsonResult = null;

                if (user.IsSuccessful)
                {
                    jsonResult = JsonConvert.DeserializeObject<GetAllOrganizationModel>(JsonResult);
                    if (user.RawResult != null)
                    {
                        success(jsonResult);
                    }
                    else
                    {
                        failed("");

                    }
                }
                else
                    failed("");

            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }

            return msg;
        }



        /// <summary>
        /// Fetches the province list in the selected language. Its result can supply the province
        /// value used by GetAllProvinceHospitalApi.
        /// </summary>
        public async Task<GetProvinceModel> GetProvinceApi(Action<Object> success, Action<Object> failed)
        {
            GetProvinceModel msg = new GetProvinceModel();
            try
            {
                string language = null;
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    language = "TH";
                }
                else
                {
                    language = "EN";
                }
                // The Province path takes only the language query value, so the response depends
                // on nothing but the language setting and the headers.
                string visitUrl = String.Format("{0}/Organization/Province?language={1}", WebServiceDetails.BaseUri, language);
                var headers = new Dictionary<string, string>
               {
                { "ApiUserToken", Settings.GeneralAccessToken},
                { "Authorization", WebServiceDetails.BasicAuth}
               };
                // Tokenless overload: the request runs to completion or fails on its own.
                var user = _apiProvider.Get<GetProvinceModel>(visitUrl, headers);
                String JsonResult = user.RawResult;
                GetProvinceModel jsonResult = null;

                if (user.IsSuccessful)
                {
                    jsonResult = JsonConvert.DeserializeObject<GetProvinceModel>(JsonResult);
                    if (user.RawResult != null)
                    {
                        success(jsonResult);
                    }
                    else
                    {
                        failed("");

                    }
                }
                else
                    failed("");

            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }

            return msg;
        }

        /// <summary>
        /// Same request as the tokenless GetProvinceApi, with the cancellation token forwarded so
        /// the caller can abandon it.
        /// </summary>
        public async Task<GetProvinceModel> GetProvinceApi(Action<Object> success, Action<Object> failed, CancellationToken cancellationToken)
        {
            GetProvinceModel msg = new GetProvinceModel();
            try
            {
                string language = null;
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    language = "TH";
                }
                else
                {
                    language = "EN";
                }
                string visitUrl = String.Format("{0}/Organization/Province?language={1}", WebServiceDetails.BaseUri, language);
                var headers = new Dictionary<string, string>
               {
                { "ApiUserToken", Settings.GeneralAccessToken},
                { "Authorization", WebServiceDetails.BasicAuth}
               };
                // The provider receives the token. Any cancellation exception is handled by the
                // catch block, which shows the alert rather than calling failed.
                var user = _apiProvider.Get<GetProvinceModel>(visitUrl, cancellationToken, headers);
                String JsonResult = user.RawResult;
                GetProvinceModel jsonResult = null;

                if (user.IsSuccessful)
                {
                    jsonResult = JsonConvert.DeserializeObject<GetProvinceModel>(JsonResult);
                    if (user.RawResult != null)
                    {
                        success(jsonResult);
                    }
                    else
                    {
                        failed("");

                    }
                }
                else
                    failed("");

            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }

            return msg;
        }



        /// <summary>
        /// Lists organizations filtered by province, in the selected language. This is the only
        /// method here that puts the province argument into the request.
        /// </summary>
        public async Task<GetAllProvinceHospitalModel> GetAllProvinceHospitalApi(Action<Object> success, Action<Object> failed, string province)
        {
            GetAllProvinceHospitalModel msg = new GetAllProvinceHospitalModel();
            try
            {
                string language = null;
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    language = "TH";
                }
                else
                {
                    language = "EN";
                }
                // The province value is inserted into the query exactly as passed. For example,
                // province "Chiang Mai" with language EN produces BaseUri +
                // "/Organization?province=Chiang Mai&language=EN".
                string visitUrl = String.Format("{0}/Organization?province={1}&language={2}", WebServiceDetails.BaseUri, province, language);
                var headers = new Dictionary<string, string>
               {
                { "ApiUserToken", Settings.GeneralAccessToken},
                { "Authorization", WebServiceDetails.BasicAuth}
               };
                // No cancellation token is passed, so this request cannot be cancelled from the
                // caller.
                var user = _apiProvider.Get<GetAllProvinceHospitalModel>(visitUrl, headers);
                String JsonResult = user.RawResult;
                GetAllProvinceHospitalModel jsonResult = null;

                if (user.IsSuccessful)
                {
                    jsonResult = JsonConvert.DeserializeObject<GetAllProvinceHospitalModel>(JsonResult);
                    if (user.RawResult != null)
                    {
                        // The deserialized model goes to success typed as Object, so the callback
                        // must cast it back to GetAllProvinceHospitalModel.
                        success(jsonResult);
                    }
                    else
                    {
                        failed("");

                    }
                }
                else
                    failed("");

            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }

            // msg is returned unchanged as an empty model whether the request succeeded, failed or
            // threw.
            return msg;
        }



    }
}
