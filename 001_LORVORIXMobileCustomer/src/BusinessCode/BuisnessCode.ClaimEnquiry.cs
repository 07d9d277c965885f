/*
 * Wraps the app's backend REST calls for URL configuration, advertisement IDs, telemed terms,
 * availability and virtual appointments, claim enquiry, benefits and cards, and member inquiry for
 * claims, as part of the BuisnessCode class. Each method builds a URL from
 * WebServiceDetails.BaseUri and attaches the general access token from Settings and the basic auth
 * value. It sends the request through the shared _apiProvider and reports the outcome through the
 * caller's success and failed callbacks, not through its return value. Successful bodies are
 * parsed with Json.NET into the response model handed to success. The advertisement, claim enquiry
 * and benefit calls each also have an overload that forwards a CancellationToken to the provider.
 */
#region Using Directives

using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ServiceClasses;
using System;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.ServiceProviders;
using Newtonsoft.Json;
using System.Threading;
using Acr.UserDialogs;
using System.Collections.ObjectModel;
using LORVORIX.MobileCustomer.Helpers;

#endregion

namespace LORVORIX.MobileCustomer.BusinessCode
{
    public partial class BuisnessCode : IBusinessCode
    {
        #region SEND ADVERTISE API

        /// <summary>
        /// Looks up URL configuration by type name. For typName "Terms", the request goes to
        /// {BaseUri}/UrlConfig/GetByTypeName?typeName=Terms, with the name inserted exactly as
        /// given. The returned task always carries the new, empty UrlConfigModel created below,
        /// because apiResult is never reassigned. The parsed answer reaches the caller only through
        /// success.
        /// </summary>
        public async Task<UrlConfigModel> GetUrlConfig(Action<object> success, Action<object> failed, string typName)
        {
            var apiResult = new UrlConfigModel();
            try
            {
                string url = string.Format("{0}/UrlConfig/GetByTypeName?typeName={1}", WebServiceDetails.BaseUri, typName);

                var headerList = new System.Collections.Generic.Dictionary<string, string>();
                // Every call in this file sends the ApiUserToken and Authorization headers. The
                // api-version header varies: 2 for the URL config, advertisement and claim calls,
                // 3 for the benefit and member calls, and none for the telemed calls.
                headerList.Add("ApiUserToken", LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken);
                headerList.Add("Authorization", WebServiceDetails.BasicAuth);
                headerList.Add("api-version", "2");
                // Get's outcome is read directly from its IsSuccessful and RawResult members,
                // while every Post call in this file reads its outcome through Result.
                var urlResult = _apiProvider.Get<UrlConfigModel>(url, headerList);
                var rawResult = urlResult.RawResult;
                UrlConfigModel response = null;

                // Only a successful status with a non-null body reaches success. Every other
                // outcome, including an exception, calls failed with an empty string.
                if (urlResult.IsSuccessful)
                {
                    response = JsonConvert.DeserializeObject<UrlConfigModel>(rawResult);
                    if (urlResult.RawResult != null)
                    {
                        success(response);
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

            return apiResult;
        }

        /// <summary>
        /// Posts the advertisement model to {BaseUri}/Advertisement and parses the server's reply
        /// into a fresh AdvertiseModel for success. The returned model is always the empty one
        /// created below.
        /// </summary>
        public async Task<AdvertiseModel> SendAdvertiseIdApi(AdvertiseModel request, Action<object> success, Action<object> failed)
        {
            var apiResult = new AdvertiseModel();
            try
            {
                string url = string.Format("{0}/Advertisement", WebServiceDetails.BaseUri);

                var headerList = new System.Collections.Generic.Dictionary<string, string>();
                headerList.Add("ApiUserToken", LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken);
                headerList.Add("Authorization", WebServiceDetails.BasicAuth);
                headerList.Add("api-version", "2");
                var urlResult = _apiProvider.Post<AdvertiseModel, AdvertiseModel>(url, request, headerList);
                AdvertiseModel response = null;

                AdvertiseModel result = new AdvertiseModel();
                if (urlResult.Result.IsSuccessful)
                {
                    response = JsonConvert.DeserializeObject<AdvertiseModel>(urlResult.Result.RawResult);
                    success(response);
                }
                else
                {
                    failed("");
                }
            }
            catch (Exception ex)
            {
                // The failure payload depends on the path: a non-success status passes an empty
                // string, while an exception passes the empty AdvertiseModel, so failed handlers
                // must accept both a string and a model.
                failed(apiResult);
            }

            return apiResult;
        }

        /// <summary>
        /// Works like the overload above, except that the token is passed to Post ahead of the
        /// request and headers. This method never checks the token itself. Any exception the
        /// provider raises lands in the catch, which calls failed with the empty model.
        /// </summary>
        public async Task<AdvertiseModel> SendAdvertiseIdApi(AdvertiseModel request, Action<object> success, Action<object> failed, CancellationToken cancellationToken)
        {
            var apiResult = new AdvertiseModel();
            try
            {
                string url = string.Format("{0}/Advertisement", WebServiceDetails.BaseUri);

                var headerList = new System.Collections.Generic.Dictionary<string, string>();
                headerList.Add("ApiUserToken", LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken);
                headerList.Add("Authorization", WebServiceDetails.BasicAuth);
                headerList.Add("api-version", "2");
                var urlResult = _apiProvider.Post<AdvertiseModel, AdvertiseModel>(url, cancellationToken, request, headerList);
                AdvertiseModel response = null;

                AdvertiseModel result = new AdvertiseModel();
                if (urlResult.Result.IsSuccessful)
                {
                    response = JsonConvert.DeserializeObject<AdvertiseModel>(urlResult.Result.RawResult);
                    success(response);
                }
                else
                {
                    failed("");
                }
            }
            catch (Exception ex)
            {
                failed(apiResult);
            }

            return apiResult;
        }

        #endregion

        #region ACCEPT TELEMED TERMS API
        public async Task AcceptTelemedTermsApi(TelemedAcceptTermsReq reqData, Action<object> success, Action<object> failed)
        {
            try
            {
                // This v3 route is posted without an api-version header. It returns a plain Task,
                // so the parsed response exists only inside the success callback.
                string url = string.Format("{0}/v3/User/AcceptTermsAppointment", WebServiceDetails.BaseUri);

                var headerList = new System.Collections.Generic.Dictionary<string, string>();
                headerList.Add("ApiUserToken", LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken);
                headerList.Add("Authorization", WebServiceDetails.BasicAuth);
                // The request and response types differ here; callers read the answer as a
                // TelemedAcceptTermsResponse.
                var urlResult = _apiProvider.Post<TelemedAcceptTermsResponse, TelemedAcceptTermsReq>(url, reqData, headerList);
                var rawResult = urlResult.Result.RawResult;
                TelemedAcceptTermsResponse response = null;

                if (urlResult.Result.IsSuccessful)
                {
                    response = JsonConvert.DeserializeObject<TelemedAcceptTermsResponse>(urlResult.Result.RawResult);
                    success(response);
                }
                else
                {
                    failed("");
                }
            }
            catch (Exception ex)
            {
                // A non-success status and an exception both report an empty string to failed, so
                // a handler cannot tell them apart from the payload.
                failed("");
            }
        }

        #endregion

        #region TELEMED AVAILABILITY API
        /// <summary>
        /// Fetches telemed availability with a GET and no api-version header. The task completes
        /// with no value, so callers receive the TelemedAvailabilityResp only through success.
        /// </summary>
        public async Task GetTelemedApi(Action<object> success, Action<object> failed)
        {
            try
            {
                string url = string.Format("{0}/v3/Telemed/GetAvailability", WebServiceDetails.BaseUri);

                var headerList = new System.Collections.Generic.Dictionary<string, string>();
                headerList.Add("ApiUserToken", LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken);
                headerList.Add("Authorization", WebServiceDetails.BasicAuth);
                var urlResult = _apiProvider.Get<TelemedAvailabilityResp>(url, headerList);
                TelemedAvailabilityResp response = null;

                TelemedAvailabilityResp result = new TelemedAvailabilityResp();
                if (urlResult.IsSuccessful)
                {
                    response = JsonConvert.DeserializeObject<TelemedAvailabilityResp>(urlResult.RawResult);
                    success(response);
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

        #endregion

        #region TELEMED VIRTUAL APPOINTMENT API
        /// <summary>
        /// Fetches the member's virtual appointment. The pattern is the same as the availability
        /// call, and the response type is VirtualAppReponse.
        /// </summary>
        public async Task GetTelemedVirtualAppApi(Action<object> success, Action<object> failed)
        {
            try
            {
                // Like the availability route, this v3 path carries only the token and
                // Authorization headers.
                string url = string.Format("{0}/v3/Telemed/GetVirtualAppointment", WebServiceDetails.BaseUri);

                var headerList = new System.Collections.Generic.Dictionary<string, string>();
                headerList.Add("ApiUserToken", LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken);
                headerList.Add("Authorization", WebServiceDetails.BasicAuth);
                var urlResult = _apiProvider.Get<VirtualAppReponse>(url, headerList);
                VirtualAppReponse response = null;

                VirtualAppReponse result = new VirtualAppReponse();
                if (urlResult.IsSuccessful)
                {
                    response = JsonConvert.DeserializeObject<VirtualAppReponse>(urlResult.RawResult);
                    success(response);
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

        #endregion

        #region CLAIM ENQUIRY API
        /// <summary>
        /// Posts the claim enquiry to {BaseUri}/Claim/Enquiry with api-version 2. Unlike the calls
        /// above, a non-success status or an exception hands failed the empty
        /// ClaimStatusResponseModel rather than an empty string. The returned task always carries
        /// that same empty model.
        /// </summary>
        public async Task<ClaimStatusResponseModel> ClaimEquiryApi(ClaimEnquiryRequestModel request, Action<object> success, Action<object> failed)
        {
            var apiResult = new ClaimStatusResponseModel();
            try
            {
                string url = string.Format("{0}/Claim/Enquiry", WebServiceDetails.BaseUri);
                var headerList = new System.Collections.Generic.Dictionary<string, string>();
                headerList.Add("ApiUserToken", LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken);
                headerList.Add("Authorization", WebServiceDetails.BasicAuth);
                headerList.Add("api-version", "2");
                var urlResult = _apiProvider.Post<ClaimStatusResponseModel, ClaimEnquiryRequestModel>(url, request, headerList);
                ClaimStatusResponseModel response = null;

                ClaimStatusResponseModel result = new ClaimStatusResponseModel();
                if (urlResult.Result.IsSuccessful)
                {
                    // The success callback runs only when the body is non-null.
                    if (urlResult.Result.RawResult != null)
                    {
                        response = JsonConvert.DeserializeObject<ClaimStatusResponseModel>(urlResult.Result.RawResult);
                        success(response);
                    }
                    else
                    {
                        response = JsonConvert.DeserializeObject<ClaimStatusResponseModel>(urlResult.Result.RawResult);
                        failed(response);
                    }

                }
                else
                {
                    failed(apiResult);
                }
            }
            catch (Exception ex)
            {
                failed(apiResult);
                // The exception path also hides the Acr.UserDialogs loading overlay, and it does
                // so after failed has already run.
                UserDialogs.Instance.HideLoading();
            }

            return apiResult;
        }

        /// <summary>
        /// Cancellable variant of the claim enquiry. It differs from the overload above only in
        /// passing the token to Post ahead of the request and headers, and failure payloads follow
        /// the same rules.
        /// </summary>
        public async Task<ClaimStatusResponseModel> ClaimEquiryApi(ClaimEnquiryRequestModel request, Action<object> success, Action<object> failed, CancellationToken cancellationToken)
        {
            var apiResult = new ClaimStatusResponseModel();
            try
            {
                string url = string.Format("{0}/Claim/Enquiry", WebServiceDetails.BaseUri);

                var headerList = new System.Collections.Generic.Dictionary<string, string>();
                headerList.Add("ApiUserToken", LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken);
                headerList.Add("Authorization", WebServiceDetails.BasicAuth);
                headerList.Add("api-version", "2");
                var urlResult = _apiProvider.Post<ClaimStatusResponseModel, ClaimEnquiryRequestModel>(url, cancellationToken, request, headerList);
                ClaimStatusResponseModel response = null;

                ClaimStatusResponseModel result = new ClaimStatusResponseModel();
                if (urlResult.Result.IsSuccessful)
                {
                    if (urlResult.Result.RawResult != null)
                    {
                        response = JsonConvert.DeserializeObject<ClaimStatusResponseModel>(urlResult.Result.RawResult);
                        success(response);
                    }
                    else
                    {
                        response = JsonConvert.DeserializeObject<ClaimStatusResponseModel>(urlResult.Result.RawResult);
                        failed(response);
                    }
                }
                else
                {
                    failed(apiResult);
                }
            }
            catch (Exception ex)
            {
                failed(apiResult);
                UserDialogs.Instance.HideLoading();
            }

            return apiResult;
        }

        #endregion

        #region GET BENEFIT N CARD API
        /// <summary>
        /// Fetches benefit and card data from {BaseUri}/Benefit/BenefitAndCard with api-version 3.
        /// The raw body is captured before the status check and parsed only on the success path.
        /// </summary>
        public async Task<BenefitAndCardResponseModel> GetBenefitAndCardApi(Action<object> success, Action<object> failed)
        {
            var apiResult = new BenefitAndCardResponseModel();
            try
            {
                string url = string.Format("{0}/Benefit/BenefitAndCard", WebServiceDetails.BaseUri);

                var headerList = new System.Collections.Generic.Dictionary<string, string>();
                headerList.Add("ApiUserToken", LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken);
                headerList.Add("Authorization", WebServiceDetails.BasicAuth);
                headerList.Add("api-version", "3");
                var urlResult = _apiProvider.Get<BenefitAndCardResponseModel>(url, headerList);
                var rawResult = urlResult.RawResult;
                BenefitAndCardResponseModel response = null;

                if (urlResult.IsSuccessful)
                {
                    if (urlResult.RawResult != null)
                    {
                        response = JsonConvert.DeserializeObject<BenefitAndCardResponseModel>(rawResult);
                        success(response);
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
                // On an exception only the loading overlay is hidden. Neither success nor failed
                // is invoked, which differs from the other calls in this file.
                UserDialogs.Instance.HideLoading();
            }

            return apiResult;
        }

        /// <summary>
        /// The cancellable overload calls a different route, {BaseUri}/Benefit/BenefitAndCardK10,
        /// and passes the token to Get before the headers. It otherwise matches the overload above,
        /// including the exception path that calls no callback.
        /// </summary>
        public async Task<BenefitAndCardResponseModel> GetBenefitAndCardApi(Action<object> success, Action<object> failed, CancellationToken cancellationToken)
        {
            var apiResult = new BenefitAndCardResponseModel();
            try
            {
                string url = string.Format("{0}/Benefit/BenefitAndCardK10", WebServiceDetails.BaseUri);

                var headerList = new System.Collections.Generic.Dictionary<string, string>();
                headerList.Add("ApiUserToken", LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken);
                headerList.Add("Authorization", WebServiceDetails.BasicAuth);
                headerList.Add("api-version", "3");
                var urlResult = _apiProvider.Get<BenefitAndCardResponseModel>(url, cancellationToken, headerList);
                var rawResult = urlResult.RawResult;
                BenefitAndCardResponseModel response = null;

                if (urlResult.IsSuccessful)
                {
                    if (urlResult.RawResult != null)
                    {
                        response = JsonConvert.DeserializeObject<BenefitAndCardResponseModel>(rawResult);
                        success(response);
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
                UserDialogs.Instance.HideLoading();
            }

            return apiResult;
        }
        #endregion

        #region GET MEMBER INQUERY CLAIM API
        /// <summary>
        /// Lists members eligible for a claim inquiry. The insured type is sent as its integer
        /// value, so an InsuredTypes member whose value is 2 produces
        /// {BaseUri}/Benefit/GetMemberListInquiryForClaim?insuredType=2.
        /// </summary>
        public async Task<ObservableCollection<MemberInquiryForClaimResponseModel>> GetMemberInquiryForClaimApi(InsuredTypes insuredType,Action<object> success, Action<object> failed)
        {
            // The returned collection is always this empty one. The filled list is delivered only
            // through success, as a collection parsed from the body.
            var apiResult = new ObservableCollection<MemberInquiryForClaimResponseModel>();
            try
            {
                string url = string.Format("{0}/Benefit/GetMemberListInquiryForClaim?insuredType={1}", WebServiceDetails.BaseUri, ((int)insuredType).ToString());

                var headerList = new System.Collections.Generic.Dictionary<string, string>();
                headerList.Add("ApiUserToken", LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken);
                headerList.Add("Authorization", WebServiceDetails.BasicAuth);
                headerList.Add("api-version", "3");
                var urlResult = _apiProvider.Get<ObservableCollection<MemberInquiryForClaimResponseModel>>(url, headerList);
                var rawResult = urlResult.RawResult;
                ObservableCollection<MemberInquiryForClaimResponseModel> response = null;

                if (urlResult.IsSuccessful)
                {
                    if (urlResult.RawResult != null)
                    {
                        response = JsonConvert.DeserializeObject<ObservableCollection<MemberInquiryForClaimResponseModel>>(rawResult);
                        success(response);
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
                // Unlike the benefit calls, an exception here reports through failed with an empty
                // string and leaves the loading overlay untouched.
                failed("");
            }

            return apiResult;
        }
        #endregion
    }
}
