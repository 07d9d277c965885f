/*
 * Fetches downloadable documents, banner images, e-services, guide books and policy cards from the
 * web service and passes the parsed data to the caller's callbacks. Every method follows the same
 * path: it builds a URL on WebServiceDetails.BaseUri, sends headers made from
 * Settings.GeneralAccessToken and WebServiceDetails.BasicAuth through a synchronous
 * _apiProvider.Get call, and parses RawResult with Json.NET. Parsed data reaches callers only
 * through the success callback, because each returned task holds the empty object created at the
 * method's start. A non-successful response calls failed with an empty string, while an exception
 * is caught and hides the loading indicator, with an alert in only some methods.
 */
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ServiceClasses;
using LORVORIX.MobileCustomer.ServiceProviders;
using Newtonsoft.Json;

namespace LORVORIX.MobileCustomer.BusinessCode
{
    /// <summary>
    /// This Class will have a reference to common api related business code
    /// Class Implementation of Interface IBusinessCode
    /// </summary>
    public partial class BuisnessCode : IBusinessCode
    {
        /// <summary>
        /// Method to call get api
        /// </summary>
        public async Task<ObservableCollection<DocumentModel>> GetDocumentApi(Action<object> success, Action<object> failed)
        {
            // Nothing ever reassigns results, so the task always completes with this empty
            // collection; callers must read the documents from the object passed to success.
            var results = new ObservableCollection<DocumentModel>();

            try
            {
                string serviceUrl = $"{WebServiceDetails.BaseUri}/Download";
                // This request sends api-version "2" on top of the user token and basic auth,
                // while the EService, single banner response and policy card calls send only the
                // latter two.
                var headers = new Dictionary<string, string>
                {
                    { "ApiUserToken", Settings.GeneralAccessToken },
                    {"Authorization",WebServiceDetails.BasicAuth },
                    {"api-version","2" }
                };
                // Get is not awaited and nothing else in the method is, so the whole request runs
                // synchronously on the calling thread despite the async signature.
                var retVal = _apiProvider.Get<ObservableCollection<DocumentModel>>(serviceUrl, headers);
                string rawData = retVal.RawResult;
                ObservableCollection<DocumentModel> deserializedResponse = null;
                string _test = "";

                // Only a response the provider marks successful is parsed; any other outcome goes
                // straight to failed, so error bodies are never deserialized.
                if (retVal.IsSuccessful)
                {
                    deserializedResponse = JsonConvert.DeserializeObject<ObservableCollection<DocumentModel>>(rawData);
                    if (retVal.RawResult != null)
                    {
                        // success runs inside the try block, so an exception thrown by the
                        // caller's own callback is caught below and turns into the generic alert
                        // instead of reaching the caller.
                        success(deserializedResponse);
                    }
                    else
                    {
                        failed("");
                    }
                }
                else
                {

                    // failed receives an empty string, so the caller gets no status code or
                    // response body to tell one failure from another.
                    failed("");

                }

            }
            catch (Exception)
            {

                // On any exception neither callback runs; the caller learns of the failure only
                // through the hidden loading indicator and this alert.
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
            return results;
        }

        /// <summary>
        /// Calls the same Banner endpoint as GetBannerImageApi but without the api-version header,
        /// and parses the body as a single BannerImageResponseModel rather than a list.
        /// </summary>
        public async Task<BannerImageResponseModel> GetBannerImageResponseApi(Action<object> success, Action<object> failed)
        {
            var results = new BannerImageResponseModel();

            try
            {
                string serviceUrl = $"{WebServiceDetails.BaseUri}/Banner";
                var headers = new Dictionary<string, string>
                {
                    { "ApiUserToken", Settings.GeneralAccessToken },
                    {"Authorization",WebServiceDetails.BasicAuth }

                };
                var retVal = _apiProvider.Get<BannerImageResponseModel>(serviceUrl, headers);
                string rawData = retVal.RawResult;
                BannerImageResponseModel deserializedResponse = null;
                string _test = "";

                if (retVal.IsSuccessful)
                {
                    deserializedResponse = JsonConvert.DeserializeObject<BannerImageResponseModel>(rawData);
                    if (retVal.RawResult != null)
                    {
                        success(deserializedResponse);
                    }
                    else
                    {
                        failed("");
                    }
                }
                else
                {

                    failed("");

                }

            }
            catch (Exception)
            {

                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
            // As in the other methods, this is the empty instance from the start, not the parsed
            // response.
            return results;
        }

        /// <summary>
        /// Same URL and headers as the cancellable overload below; the two differ only in whether a
        /// token is passed to the provider.
        /// </summary>
        public async Task<ObservableCollection<BannerModel>> GetBannerImageApi(Action<object> success, Action<object> failed)
        {
            var results = new ObservableCollection<BannerModel>();

            try
            {
                string serviceUrl = $"{WebServiceDetails.BaseUri}/Banner";
                var headers = new Dictionary<string, string>
                {
                    { "ApiUserToken", Settings.GeneralAccessToken },
                    {"Authorization",WebServiceDetails.BasicAuth },
                    {"api-version","2" }
                };
                var retVal = _apiProvider.Get<ObservableCollection<BannerModel>>(serviceUrl, headers);
                string rawData = retVal.RawResult;
                ObservableCollection<BannerModel> deserializedResponse = null;
                string _test = "";

                if (retVal.IsSuccessful)
                {
                    deserializedResponse = JsonConvert.DeserializeObject<ObservableCollection<BannerModel>>(rawData);
                    if (retVal.RawResult != null)
                    {
                        success(deserializedResponse);
                    }
                    else
                    {
                        failed("");
                    }
                }
                else
                {

                    failed("");

                }

            }
            catch (Exception)
            {

                // Unlike the document and e-service calls, the catch here only hides the loading
                // indicator, so an exception ends the call with no alert and no callback.
                UserDialogs.Instance.HideLoading();

            }
            return results;
        }

        /// <summary>
        /// The token goes to the provider's Get overload; any exception that call raises is handled
        /// by the same silent catch as the overload above.
        /// </summary>
        public async Task<ObservableCollection<BannerModel>> GetBannerImageApi(Action<object> success, Action<object> failed, CancellationToken cancellationToken)
        {
            var results = new ObservableCollection<BannerModel>();

            try
            {
                string serviceUrl = $"{WebServiceDetails.BaseUri}/Banner";
                var headers = new Dictionary<string, string>
                {
                    { "ApiUserToken", Settings.GeneralAccessToken },
                    {"Authorization",WebServiceDetails.BasicAuth },
                    {"api-version","2" }
                };
                // The argument order here is URL, token, headers, which differs from the
                // two-argument Get used elsewhere in this class.
                var retVal = _apiProvider.Get<ObservableCollection<BannerModel>>(serviceUrl, cancellationToken, headers);
                string rawData = retVal.RawResult;
                ObservableCollection<BannerModel> deserializedResponse = null;
                string _test = "";

                if (retVal.IsSuccessful)
                {
                    deserializedResponse = JsonConvert.DeserializeObject<ObservableCollection<BannerModel>>(rawData);
                    if (retVal.RawResult != null)
                    {
                        success(deserializedResponse);
                    }
                    else
                    {
                        failed("");
                    }
                }
                else
                {

                    failed("");

                }

            }
            catch (Exception)
            {

                UserDialogs.Instance.HideLoading();

            }
            return results;
        }

        /// <summary>
        /// Requests the EService endpoint without the api-version header and expects a single
        /// response model, not a collection.
        /// </summary>
        public async Task<EServiceResponseModel> GetEServicesApi(Action<object> success, Action<object> failed)
        {
            var results = new EServiceResponseModel();

            try
            {
                string serviceUrl = $"{WebServiceDetails.BaseUri}/EService";
                var headers = new Dictionary<string, string>
                {
                    { "ApiUserToken", Settings.GeneralAccessToken },
                    {"Authorization",WebServiceDetails.BasicAuth },

                };
                var retVal = _apiProvider.Get<EServiceResponseModel>(serviceUrl, headers);
                string rawData = retVal.RawResult;
                EServiceResponseModel deserializedResponse = null;
                string _test = "";

                if (retVal.IsSuccessful)
                {
                    deserializedResponse = JsonConvert.DeserializeObject<EServiceResponseModel>(rawData);
                    if (retVal.RawResult != null)
                    {
                        success(deserializedResponse);
                    }
                    else
                    {
                        failed("");
                    }
                }
                else
                {
                    failed("");
                }
            }
            catch (Exception)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
            return results;
        }

        public async Task<ObservableCollection<GuideBookModel>> GetGuideBookApi(GuideBookRequestModel request, Action<object> success, Action<object> failed)
        {
            var results = new ObservableCollection<GuideBookModel>();

            try
            {
                // Request values are inserted into the query string as they are, e.g. PolicyNo
                // "P1" and BusinessCategory "Motor" give
                // ".../GuideBook/GetByPolicyValue?policyNo=P1&businessCategory=Motor"; request
                // must not be null, or the property reads throw and land in the catch.
                string serviceUrl = $"{WebServiceDetails.BaseUri}/GuideBook/GetByPolicyValue" +
                    $"?policyNo={request.PolicyNo}" +
                    $"&businessCategory={request.BusinessCategory}";
                var headers = new Dictionary<string, string>
                {
                    { "ApiUserToken", Settings.GeneralAccessToken },
                    {"Authorization",WebServiceDetails.BasicAuth },
                    {"api-version","2" }
                };
                var retVal = _apiProvider.Get<ObservableCollection<GuideBookModel>>(serviceUrl, headers);
                string rawData = retVal.RawResult;
                ObservableCollection<GuideBookModel> deserializedResponse = null;
                string _test = "";

                if (retVal.IsSuccessful)
                {
                    deserializedResponse = JsonConvert.DeserializeObject<ObservableCollection<GuideBookModel>>(rawData);
                    if (retVal.RawResult != null)
                    {
                        // The guide book list is delivered here; the collection returned by the
                        // method stays empty.
                        success(deserializedResponse);
                    }
                    else
                    {
                        failed("");
                    }
                }
                else
                {
                    failed("");
                }
            }
            catch (Exception)
            {
                // Like the banner list calls, this catch shows no alert, so a failed guide book
                // fetch is silent apart from the hidden loading indicator.
                UserDialogs.Instance.HideLoading();
            }
            return results;
        }

        /// <summary>
        /// Method to call get PolicyCardAll api
        /// </summary>
        public async Task<PolicyCardAllResponseModel> GetPolicyCardAll(Action<object> success, Action<object> failed)
        {
            // A fresh empty model that is returned unchanged; the parsed policy cards go only to
            // success.
            PolicyCardAllResponseModel results = new PolicyCardAllResponseModel();

            try
            {

                // The query always carries flag=true; no caller argument changes it.
                string serviceUrl = $"{WebServiceDetails.BaseUri}/Policy/Card/All?flag=true";
                var headers = new Dictionary<string, string>
                {
                    { "ApiUserToken", Settings.GeneralAccessToken },
                    {"Authorization",WebServiceDetails.BasicAuth }

                };
                // Sent without the api-version header, matching the EService and single banner
                // response calls.
                var retVal = _apiProvider.Get<PolicyCardAllResponseModel>(serviceUrl, headers);
                string rawData = retVal.RawResult;
                PolicyCardAllResponseModel deserializedResponse = null;
                string _test = "";

                if (retVal.IsSuccessful)
                {
                    deserializedResponse = JsonConvert.DeserializeObject<PolicyCardAllResponseModel>(rawData);
                    if (retVal.RawResult != null)
                    {
                        success(deserializedResponse);
                    }
                    else
                    {
                        failed("");
                    }
                }
                else
                {

                    failed("");
                }
            }
            catch (Exception)
            {

                UserDialogs.Instance.HideLoading();
                // Hides loading before the alert so the indicator does not stay over the dialog
                // when the request or parsing throws.
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
            return results;
        }
    }
}
