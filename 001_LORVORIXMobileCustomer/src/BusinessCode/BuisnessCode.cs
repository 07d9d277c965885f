/*
 * Wraps calls to the app's web service. Each public method builds a URL from
 * WebServiceDetails.BaseUri and a header dictionary holding the stored general access token and
 * the basic authorization value, then sends the request through the injected IApiProvider. The
 * outcome reaches the caller through the success or failed callback rather than through the
 * returned model. On success, the raw JSON body is deserialized with Json.NET into the matching
 * response model before success runs. Error paths mostly dismiss the Acr.UserDialogs loading
 * indicator, and several show a generic alert when an exception is caught.
 */
using LORVORIX.MobileCustomer.ServiceClasses;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ServiceProviders;
using LORVORIX.MobileCustomer.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;

namespace LORVORIX.MobileCustomer.BusinessCode
{
    public partial class BuisnessCode : IBusinessCode
    {
        #region  Define Contructor
        /// <summary>
        /// Transport for every request in this class; it is set once by the constructor and never
        /// reassigned here.
        /// </summary>
        private IApiProvider _apiProvider;
        private string Language;
        /// <summary>
        /// The provider is stored as given, with no null check. A null provider would only fail
        /// inside a call, as a NullReferenceException that the method's catch block then handles.
        /// </summary>
        public BuisnessCode(IApiProvider apiProvider)
        {
            _apiProvider = apiProvider;
        }
        #endregion

        #region Register.
        /// <summary>
        /// Posts the registration request to /Personal. The provider's task is awaited with .Result
        /// rather than await, so the success or failed callback has already run by the time the
        /// returned task completes.
        /// </summary>
        public async Task<RegisterResponseModel> RegisterApi(RegisterRequestModel request, Action<object> success, Action<object> failed)
        {
            RegisterResponseModel ReturnRegisterResponse = new RegisterResponseModel();
            try
            {

                var url = $"{WebServiceDetails.BaseUri}/Personal";

                // Registration, both verification calls and the promotion fetch add the
                // api-version entry with value 2. The other endpoints send only the token and
                // authorization headers.
                Dictionary<string, string> header = new Dictionary<string, string>
                {
              { "ApiUserToken", Helpers.Settings.GeneralAccessToken },
              {"Authorization",WebServiceDetails.BasicAuth},
              {"api-version","2"},
                };
                // .Result rethrows any exception from the provider wrapped in an
                // AggregateException. The catch below handles it like any other exception.
                var response = _apiProvider.Post<RegisterResponseModel, RegisterRequestModel>(url, request, header).Result;
                RegisterResponseModel EditResponse = null;
                object responseFailed = "";

                // The response body is parsed only when IsSuccessful is true. On a failed status
                // the body is ignored and failed receives the placeholder object declared just
                // above.
                if (response.IsSuccessful)
                {
                    // The callbacks take object, so success receives a RegisterResponseModel typed
                    // as object, and callers must cast it back.
                    EditResponse = JsonConvert.DeserializeObject<RegisterResponseModel>(response.RawResult);
                    success(EditResponse);
                }
                else
                {
                    // The loading indicator is hidden before failed is invoked, so it is already
                    // gone while the callback runs.
                    UserDialogs.Instance.HideLoading();
                    failed(responseFailed);
                }
            }
            catch (Exception e)
            {
                // In this catch the order is reversed: failed receives the freshly constructed,
                // unfilled response model first, and the indicator is hidden afterwards.
                failed(ReturnRegisterResponse);
                UserDialogs.Instance.HideLoading();
            }
            return ReturnRegisterResponse;
        }
        #endregion

        #region Policy Register.
        /// <summary>
        /// Posts a verification request to /Verification. Unlike registration, a non-success
        /// response still has its body deserialized, so failed receives a PolicyVerifyResponseModel
        /// built from whatever the service returned.
        /// </summary>
        public async Task<PolicyVerifyResponseModel> MemberVerifyApi(PolicyVerifyRequestModel request, Action<object> success, Action<object> failed)
        {
            PolicyVerifyResponseModel ReturnRegisterResponse = new PolicyVerifyResponseModel();
            try
            {

                var url = $"{WebServiceDetails.BaseUri}/Verification";

                Dictionary<string, string> header = new Dictionary<string, string>
                {
              { "ApiUserToken", Helpers.Settings.GeneralAccessToken },
              {"Authorization",WebServiceDetails.BasicAuth},
              {"api-version","2"},
                };
                var response = _apiProvider.Post<PolicyVerifyResponseModel, PolicyVerifyRequestModel>(url, request, header).Result;
                PolicyVerifyResponseModel EditResponse = null;

                if (response.IsSuccessful)
                {
                    EditResponse = JsonConvert.DeserializeObject<PolicyVerifyResponseModel>(response.RawResult);
                    success(EditResponse);
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    // If the error body cannot be parsed into this model, DeserializeObject throws
                    // before failed is reached. Control then moves to the catch, and failed is
                    // invoked exactly once, with the empty model.
                    EditResponse = JsonConvert.DeserializeObject<PolicyVerifyResponseModel>(response.RawResult);
                    failed(EditResponse);
                }
            }
            catch (Exception e)
            {
                // This catch leaves the loading indicator as it is; only the non-success branch
                // above hides it.
                failed(ReturnRegisterResponse);
            }
            return ReturnRegisterResponse;
        }
        #endregion

        #region Policy Register.
        /// <summary>
        /// Follows the same flow as the overload above, but passes the cancellation token into the
        /// provider's Post. How the provider reacts to the token is up to the provider. Any
        /// exception it raises surfaces through .Result and lands in the catch, which calls failed
        /// with the empty model.
        /// </summary>
        public async Task<PolicyVerifyResponseModel> MemberVerifyApi(PolicyVerifyRequestModel request, Action<object> success, Action<object> failed, System.Threading.CancellationToken cancellationToken)
        {
            PolicyVerifyResponseModel ReturnRegisterResponse = new PolicyVerifyResponseModel();
            try
            {

                var url = $"{WebServiceDetails.BaseUri}/Verification";

                Dictionary<string, string> header = new Dictionary<string, string>
                {
              { "ApiUserToken", Helpers.Settings.GeneralAccessToken },
              {"Authorization",WebServiceDetails.BasicAuth},
              {"api-version","2"},
                };

                var response = _apiProvider.Post<PolicyVerifyResponseModel, PolicyVerifyRequestModel>(url, cancellationToken, request, header).Result;

                PolicyVerifyResponseModel EditResponse = null;

                if (response.IsSuccessful)
                {
                    EditResponse = JsonConvert.DeserializeObject<PolicyVerifyResponseModel>(response.RawResult);
                    success(EditResponse);
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    EditResponse = JsonConvert.DeserializeObject<PolicyVerifyResponseModel>(response.RawResult);
                    failed(EditResponse);
                }
            }
            catch (Exception e)
            {
                failed(ReturnRegisterResponse);
            }
            return ReturnRegisterResponse;
        }
        #endregion

        #region  Post Health Wearable
        /// <summary>
        /// Posts fitness data to /Fitness without an api-version header. A successful status passes
        /// the parsed model to success, and a failed status hides the indicator and calls failed.
        /// </summary>
        public async Task<HealthWearableResponseModel> HealthWearableApi(HealthWearableRequestModel request, Action<object> success, Action<object> failed)
        {
            HealthWearableResponseModel ReturnHealthResponse = new HealthWearableResponseModel();
            try
            {
                var url = $"{WebServiceDetails.BaseUri}/Fitness";

                Dictionary<string, string> header = new Dictionary<string, string>
                {
              { "ApiUserToken", Helpers.Settings.GeneralAccessToken},
                 {"Authorization",WebServiceDetails.BasicAuth},
                };
                var response = _apiProvider.Post<HealthWearableResponseModel, HealthWearableRequestModel>(url, request, header).Result;
                HealthWearableResponseModel EditResponse = null;
                object responseFailed = "";

                if (response.IsSuccessful)
                {
                    EditResponse = JsonConvert.DeserializeObject<HealthWearableResponseModel>(response.RawResult);
                    success(EditResponse);
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    failed(responseFailed);
                }
            }
            catch (Exception e)
            {
                // Exceptions here end in a generic alert instead of the failed callback, so
                // neither callback runs on this path. Callers that wait for a callback get none.
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
            return ReturnHealthResponse;
        }
        #endregion

        #region Post Promotion
        /// <summary>
        /// Fetches promotions from /Promotion with api-version 2. The provider's Get returns the
        /// response object directly, so no .Result is needed, and RawResult is read straight from
        /// it.
        /// </summary>
        public async Task<PromotionCollectionModel> GetPromotionApi(Action<object> success, Action<object> failed)
        {
            PromotionCollectionModel ReturnPromotionCollectionResponse = new PromotionCollectionModel();
            try
            {
                var url = $"{WebServiceDetails.BaseUri}/Promotion";

                Dictionary<string, string> header = new Dictionary<string, string>
                {

              { "ApiUserToken", Helpers.Settings.GeneralAccessToken},
                 {"Authorization",WebServiceDetails.BasicAuth},
                 {"api-version","2"},
                };
                var response = _apiProvider.Get<PromotionCollectionModel>(url, header);
                var responseData = response.RawResult;
                PromotionCollectionModel EditResponse = null;
                object responseFailed = "";

                if (response.IsSuccessful)
                {
                    EditResponse = JsonConvert.DeserializeObject<PromotionCollectionModel>(responseData);
                    if (response.RawResult != null)
                        success(EditResponse);
                    else
                        failed(responseFailed);
                }
                else
                {
                    // A failed status calls failed without hiding the loading indicator, unlike
                    // the POST methods above. Callers that showed a spinner must dismiss it in
                    // their own callback.
                    failed(responseFailed);
                }
            }
            catch (Exception e)
            {
                // As with the other methods that show an alert, neither callback is invoked when
                // an exception is caught.
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
            return ReturnPromotionCollectionResponse;
        }
        #endregion

        #region  Get Setting
        /// <summary>
        /// Reads the full settings set from /Setting/SettingAll. It follows the same flow as
        /// GetPromotionApi: a direct Get, deserialization on success, and failed without hiding the
        /// indicator on a failed status. The difference is that no api-version header is sent.
        /// </summary>
        public async Task<SettingModel> SettingApi(Action<object> success, Action<object> failed)
        {
            SettingModel ReturnSettingResponse = new SettingModel();
            try
            {
                var url = $"{WebServiceDetails.BaseUri}/Setting/SettingAll";

                Dictionary<string, string> header = new Dictionary<string, string>
                {
              { "ApiUserToken", Helpers.Settings.GeneralAccessToken},
                 {"Authorization",WebServiceDetails.BasicAuth},
                };
                var response = _apiProvider.Get<SettingModel>(url, header);
                var responseData = response.RawResult;
                SettingModel EditResponse = null;
                object responseFailed = "";

                if (response.IsSuccessful)
                {
                    EditResponse = JsonConvert.DeserializeObject<SettingModel>(responseData);
                    if (response.RawResult != null)
                        success(EditResponse);
                    else
                        failed(responseFailed);
                }
                else
                {
                    failed(responseFailed);
                }
            }
            catch (Exception e)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
            return ReturnSettingResponse;
        }
        #endregion

        #region  Post Message
        /// <summary>
        /// Posts a mail message to /Mail. A successful status hands the parsed
        /// SendMessageResponsetModel to success. A failed status hides the indicator and calls
        /// failed, and an exception shows the generic alert.
        /// </summary>
        public async Task<SendMessageResponsetModel> SendMessageApi(SendMessageRequestModel request, Action<object> success, Action<object> failed)
        {
            SendMessageResponsetModel ReturnResponse = new SendMessageResponsetModel();
            try
            {
                var url = $"{WebServiceDetails.BaseUri}/Mail";

                Dictionary<string, string> header = new Dictionary<string, string>
                {
               { "ApiUserToken", Helpers.Settings.GeneralAccessToken},
                 {"Authorization",WebServiceDetails.BasicAuth},
                };
                var response = _apiProvider.Post<SendMessageResponsetModel, SendMessageRequestModel>(url, request, header).Result;
                SendMessageResponsetModel EditResponse = null;
                object responseFailed = "";

                if (response.IsSuccessful)
                {
                    EditResponse = JsonConvert.DeserializeObject<SendMessageResponsetModel>(response.RawResult);
                    success(EditResponse);
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    failed(responseFailed);
                }
            }
            catch (Exception e)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
            return ReturnResponse;
        }
        #endregion

        #region  Post Message
        /// <summary>
        /// Posts to the same /Mail endpoint as SendMessageApi with the same headers. The two differ
        /// only in the request and response model types used for serialization and parsing.
        /// </summary>
        public async Task<ClaimSuggestionResponsetModel> ClaimSuggestionApi(ClaimSuggestionRequestModel request, Action<object> success, Action<object> failed)
        {
            ClaimSuggestionResponsetModel ReturnResponse = new ClaimSuggestionResponsetModel();
            try
            {
                var url = $"{WebServiceDetails.BaseUri}/Mail";

                Dictionary<string, string> header = new Dictionary<string, string>
                {
              { "ApiUserToken", Helpers.Settings.GeneralAccessToken},
                 {"Authorization",WebServiceDetails.BasicAuth},
                };
                var response = _apiProvider.Post<ClaimSuggestionResponsetModel, ClaimSuggestionRequestModel>(url, request, header).Result;
                ClaimSuggestionResponsetModel EditResponse = null;
                object responseFailed = "";

                if (response.IsSuccessful)
                {
                    EditResponse = JsonConvert.DeserializeObject<ClaimSuggestionResponsetModel>(response.RawResult);
                    success(EditResponse);
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    failed(responseFailed);
                }
            }
            catch (Exception e)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
            return ReturnResponse;
        }
        #endregion

        #region  Post Setting Change
        /// <summary>
        /// Sends the setting change with Put to /Setting/ChangeSetting. IsSuccessful and RawResult
        /// are read directly from the object Put returns, and success receives the parsed
        /// ChangeSettingResponseModel.
        /// </summary>
        public async Task<ChangeSettingResponseModel> ChangeSettingApi(ChangeSettingRequestModel request, Action<object> success, Action<object> failed)
        {
            ChangeSettingResponseModel ReturnSettingResponse = new ChangeSettingResponseModel();
            try
            {
                var url = $"{WebServiceDetails.BaseUri}/Setting/ChangeSetting";

                Dictionary<string, string> header = new Dictionary<string, string>
                {
              { "ApiUserToken", Helpers.Settings.GeneralAccessToken},
                 {"Authorization",WebServiceDetails.BasicAuth},
                };
                var response = _apiProvider.Put<ChangeSettingResponseModel, ChangeSettingRequestModel>(url, request, header);
                var responseData = response.Result;
                ChangeSettingResponseModel EditResponse = null;
                object responseFailed = "";

                if (response.IsSuccessful)
                {
                    EditResponse = JsonConvert.DeserializeObject<ChangeSettingResponseModel>(response.RawResult);
                    success(EditResponse);
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    failed(responseFailed);
                }
            }
            catch (Exception e)
            {
                // An exception anywhere in the request or the parsing ends in the generic alert,
                // and neither callback is invoked.
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
            return ReturnSettingResponse;
        }
        #endregion

    }
}
