/*
 * Calls the backend REST endpoints for the what's-new feed, telemed terms and app availability,
 * and the game list. Each method builds its URL from WebServiceDetails.BaseUri, adds the request
 * headers, calls the shared _apiProvider and deserializes the raw JSON body with Json.NET. Results
 * reach the caller through the success and failed callbacks: success gets the deserialized model
 * and failed gets an empty string. Exceptions are handled differently per method: some call
 * failed, others only hide the loading dialog or show an alert.
 */
using System;
using System.Collections.Generic;
using LORVORIX.MobileCustomer.ServiceClasses;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.ServiceProviders;
using Autofac;

namespace LORVORIX.MobileCustomer.BusinessCode
{
    public partial class BuisnessCode : IBusinessCode
    {
        /// <summary>
        /// The provider's Get result is used directly without await, so the method runs
        /// synchronously up to its return. Data reaches the caller only by way of the success
        /// callback.
        /// </summary>
        public async Task<WhatsNewCollectionModel> GetWhatsNewApi(Action<object> success, Action<object> failed)
        {
            WhatsNewCollectionModel obj = new WhatsNewCollectionModel();

            try
            {
                var url = string.Format("{0}/WhatsNew", WebServiceDetails.BaseUri);
                Dictionary<string, string> headers = new Dictionary<string, string>();
                // This endpoint sends the user token as well as basic auth, plus api-version "2".
                // Most of the telemed calls below send only the Authorization header.
                headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                headers.Add("api-version", "2");
                var result = _apiProvider.Get<WhatsNewCollectionModel>(url, headers);
                var resultContent = result.RawResult;
                WhatsNewCollectionModel responseModel = null;
                // Success requires both the provider's success flag and a non-null raw body. Any
                // other outcome calls failed with an empty string.
                if (result.IsSuccessful)
                {
                    responseModel = JsonConvert.DeserializeObject<WhatsNewCollectionModel>(resultContent);

                    if (result.RawResult != null)
                    {
                        success(responseModel);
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
            catch (Exception ex)
            {
                // On an exception, neither success nor failed is called. The loading dialog is
                // hidden and a generic alert is shown instead, so a caller waiting on a callback
                // gets none.
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }



            return obj;
        }

        /// <summary>
        /// Posts reqData as the request body to /Telemed using basic auth only. The payload decides
        /// whether the call succeeds, not the HTTP status alone.
        /// </summary>
        public async Task TelemedAcceptTerms(Action<object> success, Action<object> failed, TelemedAcceptTermsReq reqData)
        {

            try
            {
                var url = string.Format("{0}/Telemed", WebServiceDetails.BaseUri);
                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("Authorization", WebServiceDetails.BasicAuth);

                // Reading .Result blocks until the post completes. If the post faults, the
                // exception arrives wrapped in an AggregateException and is caught below.
                var result = _apiProvider.Post<TelemedAcceptTermsResponse, TelemedAcceptTermsReq>(url, reqData, headers).Result;
                var resultContent = result.RawResult;
                TelemedAcceptTermsResponse responseModel = new TelemedAcceptTermsResponse();
                if (result.IsSuccessful)
                {
                    responseModel = JsonConvert.DeserializeObject<TelemedAcceptTermsResponse>(resultContent);

                    // The body's code is compared as the string "200". For example, a successful
                    // HTTP response whose body carries code "400" goes to failed, not success.
                    if (responseModel.code == "200")
                    {
                        success(responseModel);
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
            catch (Exception ex)
            {
                // Every exception, including deserialization errors and a faulted post, is
                // reported as failed(""), so the caller always gets exactly one callback.
                failed("");
            }

        }



        /// <summary>
        /// Asks /Telemed/CheckAnyAppAvailable with basic auth only. The payload is not inspected,
        /// so a reply saying nothing is available still goes to success.
        /// </summary>
        public async Task TelemedAppCheck(Action<object> success, Action<object> failed)
        {

            try
            {
                var url = string.Format("{0}/Telemed/CheckAnyAppAvailable", WebServiceDetails.BaseUri);
                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                var result = _apiProvider.Get<TelemedAppsCheckAnyResponse>(url, headers);
                var resultContent = result.RawResult;
                TelemedAppsCheckAnyResponse responseModel = new TelemedAppsCheckAnyResponse();
                if (result.IsSuccessful)
                {
                    responseModel = JsonConvert.DeserializeObject<TelemedAppsCheckAnyResponse>(resultContent);

                    if (result.RawResult != null)
                    {
                        success(responseModel);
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
            catch (Exception ex)
            {
                failed("");
            }

        }


        /// <summary>
        /// Has the same shape as TelemedAppCheck but queries CheckAnyVirtualAppAvailable. Both
        /// deserialize into TelemedAppsCheckAnyResponse, so callers can handle the two replies
        /// alike.
        /// </summary>
        public async Task TelemedAppCheckVirtual(Action<object> success, Action<object> failed)
        {

            try
            {
                var url = string.Format("{0}/Telemed/CheckAnyVirtualAppAvailable", WebServiceDetails.BaseUri);
                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                var result = _apiProvider.Get<TelemedAppsCheckAnyResponse>(url, headers);
                var resultContent = result.RawResult;
                TelemedAppsCheckAnyResponse responseModel = new TelemedAppsCheckAnyResponse();
                if (result.IsSuccessful)
                {
                    responseModel = JsonConvert.DeserializeObject<TelemedAppsCheckAnyResponse>(resultContent);

                    if (result.RawResult != null)
                    {
                        success(responseModel);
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
            catch (Exception ex)
            {
                // Any exception is turned into failed(""), matching TelemedAppCheck.
                failed("");
            }

        }


        /// <summary>
        /// Fetches the game list with the user token and basic auth but without the api-version
        /// header that GetWhatsNewApi sends.
        /// </summary>
        public async Task GetgameApps(Action<object> success, Action<object> failed)
        {

            try
            {
                var url = string.Format("{0}/GameApp/GetGames", WebServiceDetails.BaseUri);
                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                var result = _apiProvider.Get<GameAppsModel>(url, headers);
                var resultContent = result.RawResult;
                GameAppsModel responseModel = null;
                if (result.IsSuccessful)
                {
                    responseModel = JsonConvert.DeserializeObject<GameAppsModel>(resultContent);

                    if (result.RawResult != null)
                    {
                        success(responseModel);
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
            catch (Exception ex)
            {
                // On an exception, only the loading dialog is hidden. No callback runs and no
                // alert is shown, so the caller hears nothing back.
                UserDialogs.Instance.HideLoading();
            }

        }

        /// <summary>
        /// Issues a GET on the same /Telemed path that TelemedAcceptTerms posts to, and reads the
        /// reply as TelemedAppsResponse.
        /// </summary>
        public async Task TelemedChecks(Action<object> success, Action<object> failed)
        {

            try
            {
                var url = string.Format("{0}/Telemed", WebServiceDetails.BaseUri);
                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                var result = _apiProvider.Get<TelemedAppsResponse>(url, headers);
                var resultContent = result.RawResult;
                TelemedAppsResponse responseModel = new TelemedAppsResponse();
                if (result.IsSuccessful)
                {
                    responseModel = JsonConvert.DeserializeObject<TelemedAppsResponse>(resultContent);

                    // Unlike TelemedAcceptTerms, no code field is checked here. Any successful
                    // response with a body goes to success.
                    if (result.RawResult != null)
                    {
                        success(responseModel);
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
            catch (Exception ex)
            {
                // As with the other telemed calls, exceptions are reported as failed("").
                failed("");
            }

        }
    }
}
