/*
 * Wraps the wellness, game, popup, podcast-view and device-registration endpoints of the backend
 * for the business layer. Each method builds its URL from WebServiceDetails.BaseUri, attaches the
 * shared credentials from Settings.GeneralAccessToken and WebServiceDetails.BasicAuth, and reports
 * the outcome through the success or failed callback rather than through its return value. The
 * podcast call uses RestSharp directly with a PATCH request. The others go through the
 * _apiProvider field, read its IsSuccessful flag and RawResult string, and deserialize the body
 * again with Newtonsoft.Json before handing it to success.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ServiceClasses;
using LORVORIX.MobileCustomer.ServiceProviders;
using Newtonsoft.Json;
using Plugin.Media;
using RestSharp;

namespace LORVORIX.MobileCustomer.BusinessCode
{
    public partial class BuisnessCode : IBusinessCode
    {
        /// <summary>
        /// Records one view of the podcast with the given ID by sending a PATCH with no body. The
        /// ID travels in the query string, so ID "42" gives
        /// &lt;BaseUri&gt;/NewFeed/AddViewPodcastByID?ID=42. A successful response is read as an
        /// AMediaResponse and passed to success.
        /// </summary>
        public async System.Threading.Tasks.Task<AMediaResponse> NewFeedAddViewPodcastByIDApi(string ID, Action<object> success, Action<object> failed)
        {
            // The method returns this fresh instance, not the server's answer, so callers that
            // need the response must take it from the success callback.
            var resmodel = new AMediaResponse();
            // If anything in this block throws, neither callback runs and the catch only hides the
            // loading dialog. A caller waiting on success or failed will then hear nothing.
            try
            {
                var client = new RestClient(string.Format("{0}/NewFeed/AddViewPodcastByID?ID=" + ID, WebServiceDetails.BaseUri));
                var request = new RestRequest(RestSharp.Method.PATCH);
                request.RequestFormat = DataFormat.Json;
                request.AddHeader("Content-Type", "application/json");
                // This call sends api-version 1, while the wellness, popup and game list calls
                // below send 2 and the GameApp calls send none.
                request.AddHeader("api-version", "1");
                request.AddHeader("Authorization", WebServiceDetails.BasicAuth);
                request.AddHeader("ApiUserToken", Settings.GeneralAccessToken);
                request.Parameters.Clear(); ;
                request.AddParameter("Authorization", WebServiceDetails.BasicAuth, ParameterType.HttpHeader);
                // failed receives this empty string, so a failure carries no status code or
                // message for the caller to inspect.
                var failedResult = "";
                
                // This is the only awaited call in the file. A network exception raised here lands
                // in the catch below rather than in failed.
                IRestResponse response = await client.ExecuteTaskAsync(request);
                AMediaResponse result = null;
                if (response.IsSuccessful)
                {
                    // The deserialized response is handed to success as a plain object, so the
                    // callback must cast it back to AMediaResponse.
                    result = JsonConvert.DeserializeObject<AMediaResponse>(response.Content);
                    success(result);
                }
                else
                {
                    failed(failedResult);
                }

            }
            catch (Exception ex2)
            {
                // Something else went wrong
                UserDialogs.Instance.HideLoading();
            }
            return resmodel;
        }

        /// <summary>
        /// Loads the wellness list from &lt;BaseUri&gt;/Wellnes with api-version 2 and passes the
        /// deserialized ObservableCollection&lt;WellnessModel&gt; to success.
        /// </summary>
        public async Task<ObservableCollection<WellnessModel>> GetWellnessApi(Action<object> success, Action<object> failed)
        {
            // The returned collection stays empty, and the list the server sent reaches the caller
            // only through success.
            var listmodel = new ObservableCollection<WellnessModel>();
            try
            {
                var url = string.Format("{0}/Wellnes", WebServiceDetails.BaseUri);
                var headers = new Dictionary<string, string>()
                {
                    { "ApiUserToken", Settings.GeneralAccessToken },
                      { "Authorization", WebServiceDetails.BasicAuth },
                      { "api-version", "2"},
                };

                // Only IsSuccessful and RawResult are used from the provider's response. The body
                // is parsed again here with JsonConvert, so WellnessModel must suit
                // Newtonsoft.Json's mapping.
                var response = _apiProvider.Get<ObservableCollection<WellnessModel>>(url, headers);
                var rawResult = response.RawResult;
                ObservableCollection<WellnessModel> result = null;
                var failedResult = "";
                if (response.IsSuccessful)
                {
                    result = JsonConvert.DeserializeObject<ObservableCollection<WellnessModel>>(rawResult);
                    // success fires only when the status is successful and a body string came
                    // back. Both failure paths hand failed the same empty string, so the callback
                    // cannot tell them apart.
                    if (response.RawResult != null)
                    {
                        success(result);
                    }
                    else
                    {
                        failed(failedResult);
                    }
                }
                else
                {
                    failed(failedResult);
                }

            }
            catch (Exception ex2)
            {
                // Something else went wrong
                UserDialogs.Instance.HideLoading();
            }
            return listmodel;
        }

        /// <summary>
        /// Fetches a single wellness entry in the same way as GetWellnessApi. The id becomes a path
        /// segment, so id "7" gives &lt;BaseUri&gt;/Wellnes/7. Unlike its neighbours, the callbacks
        /// come first in the parameter list and the id comes last.
        /// </summary>
        public async Task<WellnessSubModel> GetWellnessByIdApi(Action<object> success, Action<object> failed, string id)
        {
            // As in the list call, this empty instance is what gets returned, and the fetched
            // entry goes only to success.
            var listmodel = new WellnessSubModel();
            try
            {
                var url = string.Format("{0}/Wellnes/{1}", WebServiceDetails.BaseUri, id);
                var headers = new Dictionary<string, string>()
                {
                    { "ApiUserToken", Settings.GeneralAccessToken },
                      { "Authorization", WebServiceDetails.BasicAuth },
                      { "api-version", "2"},
                };

                var response = _apiProvider.Get<WellnessSubModel>(url, headers);
                var rawResult = response.RawResult;
                WellnessSubModel result = null;
                var failedResult = "";
                if (response.IsSuccessful)
                {
                    result = JsonConvert.DeserializeObject<WellnessSubModel>(rawResult);
                    if (response.RawResult != null)
                    {
                        success(result);
                    }
                    else
                    {
                        failed(failedResult);
                    }
                }
                else
                {
                    failed(failedResult);
                }

            }
            catch (Exception ex2)
            {
                // Something else went wrong
                UserDialogs.Instance.HideLoading();
            }
            return listmodel;
        }

        /// <summary>
        /// Reads the popup content from &lt;BaseUri&gt;/Popup and passes a NewsPopupModel to
        /// success. The returned model is the empty one created below.
        /// </summary>
        public async Task<NewsPopupModel> GetNewsPopupApi(Action<object> success, Action<object> failed)
        {
            var model = new  NewsPopupModel();
            try
            {
                var url = string.Format("{0}/Popup", WebServiceDetails.BaseUri);
                var headers = new Dictionary<string, string>()
                {
                    { "ApiUserToken", Settings.GeneralAccessToken },
                      { "Authorization", WebServiceDetails.BasicAuth },
                      { "api-version", "2"},
                };

                var response = _apiProvider.Get<NewsPopupModel>(url, headers);
                var rawResult = response.RawResult;
                NewsPopupModel result = null;
                var failedResult = "";
                if (response.IsSuccessful)
                {
                    // success receives the model as object, so its handler has to cast it back to
                    // NewsPopupModel.
                    result = JsonConvert.DeserializeObject<NewsPopupModel>(rawResult);
                    if (response.RawResult != null)
                    {
                        success(result);
                    }
                    else
                    {
                        failed(failedResult);
                    }
                }
                else
                {
                    failed(failedResult);
                }

            }
            catch (Exception ex2)
            {
                // Something else went wrong
                UserDialogs.Instance.HideLoading();
            }
            return model;
        }

        /// <summary>
        /// Behaves like the overload above, except that the token is handed to the provider. If
        /// cancellation makes the provider throw, the catch hides the loading dialog and neither
        /// callback runs.
        /// </summary>
        public async Task<NewsPopupModel> GetNewsPopupApi(Action<object> success, Action<object> failed, System.Threading.CancellationToken cancellationToken)
        {
            var model = new NewsPopupModel();
            try
            {
                var url = string.Format("{0}/Popup", WebServiceDetails.BaseUri);
                var headers = new Dictionary<string, string>()
                {
                    { "ApiUserToken", Settings.GeneralAccessToken },
                      { "Authorization", WebServiceDetails.BasicAuth },
                      { "api-version", "2"},
                };

                // This is the only provider call in the file that takes a CancellationToken. The
                // token comes before the headers in the argument list.
                var response = _apiProvider.Get<NewsPopupModel>(url, cancellationToken, headers);
                var rawResult = response.RawResult;
                NewsPopupModel result = null;
                var failedResult = "";
                if (response.IsSuccessful)
                {
                    result = JsonConvert.DeserializeObject<NewsPopupModel>(rawResult);
                    if (response.RawResult != null)
                    {
                        success(result);
                    }
                    else
                    {
                        failed(failedResult);
                    }
                }
                else
                {
                    failed(failedResult);
                }

            }
            catch (Exception ex2)
            {
                // Something else went wrong
                UserDialogs.Instance.HideLoading();
            }
            return model;
        }

        /// <summary>
        /// Loads the game list from &lt;BaseUri&gt;/Game with api-version 2 and hands success an
        /// ObservableCollection&lt;GameModel&gt;, while returning the empty collection created
        /// below.
        /// </summary>
        public async Task<ObservableCollection<GameModel>> GetGameApi(Action<object> success, Action<object> failed)
        {
            var listmodel = new ObservableCollection<GameModel>();
            try
            {
                var url = string.Format("{0}/Game", WebServiceDetails.BaseUri);
                var headers = new Dictionary<string, string>()
                {
                    { "ApiUserToken", Settings.GeneralAccessToken },
                      { "Authorization", WebServiceDetails.BasicAuth },
                      { "api-version", "2"},
                };

                var response = _apiProvider.Get<ObservableCollection<GameModel>>(url, headers);
                var rawResult = response.RawResult;
                ObservableCollection<GameModel> result = null;
                var failedResult = "";
                if (response.IsSuccessful)
                {
                    result = JsonConvert.DeserializeObject<ObservableCollection<GameModel>>(rawResult);
                    if (response.RawResult != null)
                    {
                        success(result);
                    }
                    else
                    {
                        failed(failedResult);
                    }
                }
                else
                {
                    failed(failedResult);
                }

            }
            catch (Exception ex2)
            {
                // Something else went wrong
                UserDialogs.Instance.HideLoading();
            }
            return listmodel;
        }

        /// <summary>
        /// Returns a plain Task, so results reach the caller only through the callbacks. Unlike the
        /// list calls above it sends no api-version header, and the payload is a single
        /// GameAppsModel rather than a collection.
        /// </summary>
        public async Task GetGameAppApi(Action<object> success, Action<object> failed)
        {
            var listmodel = new ObservableCollection<GameModel>();
            try
            {
                var url = string.Format("{0}/GameApp", WebServiceDetails.BaseUri);
                var headers = new Dictionary<string, string>()
                {
                    { "ApiUserToken", Settings.GeneralAccessToken },
                      { "Authorization", WebServiceDetails.BasicAuth }
                };

                // The provider is typed to GameAppsModel here, and the same type is used to parse
                // RawResult below.
                var response = _apiProvider.Get<GameAppsModel>(url, headers);
                var rawResult = response.RawResult;
                GameAppsModel result = null;
                var failedResult = "";
                if (response.IsSuccessful)
                {
                    result = JsonConvert.DeserializeObject<GameAppsModel>(rawResult);
                    if (response.RawResult != null)
                    {
                        success(result);
                    }
                    else
                    {
                        failed(failedResult);
                    }
                }
                else
                {
                    failed(failedResult);
                }

            }
            catch (Exception ex2)
            {
                // Something else went wrong
                UserDialogs.Instance.HideLoading();
            }
        }

        /// <summary>
        /// Posts the request to &lt;BaseUri&gt;/GameApp/PrepareUser and passes success a
        /// GameAppUserPrepareResponse. The local variable is typed object, so handlers must cast it
        /// back.
        /// </summary>
        public async Task PrepareGameAppUserApi(GameAppUserPrepareRequest request, Action<object> success, Action<object> failed)
        {
            try
            {
                var url = string.Format("{0}/GameApp/PrepareUser", WebServiceDetails.BaseUri);
                var headers = new Dictionary<string, string>()
                {
                    { "ApiUserToken", Settings.GeneralAccessToken },
                      { "Authorization", WebServiceDetails.BasicAuth }
                };

                // This Post call is given no response type and its result is read directly,
                // whereas RegisDeviceApi uses the typed Post overload and waits on it with Result.
                var response = _apiProvider.Post(url, request, headers);
                var rawResult = response;
                object result = null;
                var failedResult = "";
                if (response.IsSuccessful)
                {
                    result = JsonConvert.DeserializeObject<GameAppUserPrepareResponse>(rawResult.RawResult);
                    if (response.RawResult != null)
                    {
                        success(result);
                    }
                    else
                    {
                        failed(failedResult);
                    }
                }
                else
                {
                    failed(failedResult);
                }

            }
            catch (Exception ex2)
            {
                // Something else went wrong
                UserDialogs.Instance.HideLoading();
            }
        }

        /// <summary>
        /// Posts the same GameAppUserPrepareRequest type to
        /// &lt;BaseUri&gt;/GameApp/SaveUserStepNCal. Unlike PrepareGameAppUserApi, it does not map
        /// the reply onto a model class.
        /// </summary>
        public async Task SaveUserStepNCalApi(GameAppUserPrepareRequest request, Action<object> success, Action<object> failed)
        {
            try
            {
                var url = string.Format("{0}/GameApp/SaveUserStepNCal", WebServiceDetails.BaseUri);
                var headers = new Dictionary<string, string>()
                {
                    { "ApiUserToken", Settings.GeneralAccessToken },
                      { "Authorization", WebServiceDetails.BasicAuth }
                };

                var response = _apiProvider.Post(url, request, headers);
                var rawResult = response;
                object result = null;
                var failedResult = "";
                if (response.IsSuccessful)
                {
                    // Deserializing to object makes Newtonsoft return its untyped form, such as a
                    // JObject for a JSON object, so success receives no typed model.
                    result = JsonConvert.DeserializeObject<object>(rawResult.RawResult);
                    if (response.RawResult != null)
                    {
                        success(result);
                    }
                    else
                    {
                        failed(failedResult);
                    }
                }
                else
                {
                    failed(failedResult);
                }

            }
            catch (Exception ex2)
            {
                // Something else went wrong
                UserDialogs.Instance.HideLoading();
            }
        }

        /// <summary>
        /// Registers the device by posting the given RegisterDeviceModel to
        /// &lt;BaseUri&gt;/api/Device. On success the callback gets the server's echo of that
        /// model, and on failure it gets an empty string or an empty model.
        /// </summary>
        public async Task<RegisterDeviceModel> RegisDeviceApi(RegisterDeviceModel request, Action<object> success, Action<object> failed)
        {
            var model = new RegisterDeviceModel();
            try
            {
                var url = string.Format("{0}/api/Device", WebServiceDetails.BaseUri);
                var headers = new Dictionary<string, string>()
                {
                    { "ApiUserToken", Settings.GeneralAccessToken },
                      { "Authorization", WebServiceDetails.BasicAuth }
                };

                // Result waits on the provider's task, so the calling thread blocks until the POST
                // finishes. A fault inside that task is rethrown here and handled by the catch
                // below.
                var response = _apiProvider.Post<RegisterDeviceModel, RegisterDeviceModel>(url, request, headers).Result;
                RegisterDeviceModel result = null;
                var rawresult = new RegisterDeviceModel();
                var failedResult = "";
                if (response.IsSuccessful)
                {
                    // Although the provider is typed to RegisterDeviceModel, only RawResult is
                    // used, and it is parsed again with JsonConvert.
                    result = JsonConvert.DeserializeObject<RegisterDeviceModel>(response.RawResult);
                    success(result);
                }
                else
                {
                    failed(failedResult);
                }
            }
            catch(Exception ex)
            {
                // Unlike the other methods, an exception here is reported through failed, and that
                // callback receives the empty RegisterDeviceModel rather than a string. The
                // loading dialog is left as it is.
                failed(model);
            }

            // The caller always gets this new, empty model back, whether the call succeeded or
            // failed.
            return model;
        }
    }
}
