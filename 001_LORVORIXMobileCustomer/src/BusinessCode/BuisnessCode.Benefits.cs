/*
 * Calls the remote member-benefit, value-added-service and consent endpoints and hands each parsed
 * reply back through caller-supplied callbacks. Most methods follow the same path: build a URL on
 * WebServiceDetails.BaseUri, add header values taken from Settings and WebServiceDetails, send
 * through the shared _apiProvider field, then check IsSuccessful and RawResult before invoking
 * success or failed. Where a reply is parsed, Json.NET reads RawResult into the model type and
 * success receives that object. Failures mostly call failed with an empty string, but the consent
 * calls pass an empty model instead, and some exception paths only touch Acr.UserDialogs. The two
 * app-availability checks replace _apiProvider with a new ApiProvider, so later calls in this
 * class use that instance.
 */
using System;
using System.Collections.ObjectModel;
using LORVORIX.MobileCustomer.ServiceProviders;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ServiceClasses;
using Newtonsoft.Json;
using LORVORIX.MobileCustomer.Helpers;
using System.Net;
using System.Net.Http;
using System.Threading;
using Acr.UserDialogs;
using System.Collections.Generic;

namespace LORVORIX.MobileCustomer.BusinessCode
{
    public partial class BuisnessCode : IBusinessCode
    {
        /// <summary>
        /// Posts the inquiry to Benefit/MemberBenefit with api-version 3 and passes one
        /// BenefitResponseModel to success. An unsuccessful status, a null body and any thrown
        /// exception all end in failed("").
        /// </summary>
        public async Task<ObservableCollection<BenefitResponseModel>> MemberBenefit(MemberInquiryModelRequest request, Action<object> success, Action<object> failed)
        {
            ObservableCollection<BenefitResponseModel> BenefitList = new ObservableCollection<BenefitResponseModel>();

            try
            {
                string url = string.Format("{0}/Benefit/MemberBenefit", WebServiceDetails.BaseUri);

                Dictionary<string, string> headers = new Dictionary<string, string>();

                // All three benefit inquiries send the same three headers: the user token stored
                // in Settings, the Authorization value from WebServiceDetails and api-version 3.
                headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                headers.Add("api-version", "3");

                // The provider is asked for a typed reply, but only RawResult is read below and
                // parsed again, so the JSON must fit BenefitResponseModel.
                var result = await _apiProvider.Post<BenefitResponseModel, MemberInquiryModelRequest>(url, request, headers);

                BenefitResponseModel benefitResponse = null;
                if (result.IsSuccessful)
                {
                    // A successful status with no body counts as a failure, so success is never
                    // called with a missing reply.
                    if (result.RawResult != null)
                    {
                        benefitResponse = JsonConvert.DeserializeObject<BenefitResponseModel>(result.RawResult);

                        success(benefitResponse);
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
                // Network errors and JSON parse errors from the steps above both land here, and
                // failed gets the same empty string as the other failure branches.
                failed("");
            }

            return BenefitList;
        }

        /// <summary>
        /// Uses the same request model as MemberBenefit but expects a JSON array from
        /// Benefit/MemberListInquiryByPolicy; success receives an ObservableCollection of the
        /// members found.
        /// </summary>
        public async Task<ObservableCollection<MemberInquiryDataInfoResponseModel>> MemberListInquiryByPolicyApi(MemberInquiryModelRequest request, Action<object> success, Action<object> failed)
        {
            ObservableCollection<MemberInquiryDataInfoResponseModel> MemberListInquiryByPolicyList = new ObservableCollection<MemberInquiryDataInfoResponseModel>();

            try
            {
                string url = string.Format("{0}/Benefit/MemberListInquiryByPolicy", WebServiceDetails.BaseUri);

                Dictionary<string, string> headers = new Dictionary<string, string>();

                headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                headers.Add("api-version", "3");

                var result = await _apiProvider.Post<ObservableCollection<MemberInquiryDataInfoResponseModel>, MemberInquiryModelRequest>(url, request, headers);

                ObservableCollection<MemberInquiryDataInfoResponseModel> memberListInquiryByPolicyResponse = null;
                if (result.IsSuccessful)
                {
                    if (result.RawResult != null)
                    {
                        // A body of the literal text null deserializes to null with Json.NET, and
                        // that null is still passed to success because only RawResult itself is
                        // checked.
                        memberListInquiryByPolicyResponse = JsonConvert.DeserializeObject<ObservableCollection<MemberInquiryDataInfoResponseModel>>(result.RawResult);

                        success(memberListInquiryByPolicyResponse);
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

            return MemberListInquiryByPolicyList;
        }

        /// <summary>
        /// Posts to Benefit/MemberInquiryBenefitAndCard and passes a single
        /// BenefitAndCardResponseModel to success; the non-exception failure branches match
        /// MemberBenefit.
        /// </summary>
        public async Task<BenefitAndCardResponseModel> MemberInquiryBenefitAndCardApi(MemberInquiryModelRequest request, Action<object> success, Action<object> failed)
        {
            BenefitAndCardResponseModel BenefitAndCardList = new BenefitAndCardResponseModel();
            try
            {
                string url = string.Format("{0}/Benefit/MemberInquiryBenefitAndCard", WebServiceDetails.BaseUri);

                Dictionary<string, string> headers = new Dictionary<string, string>();

                headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                headers.Add("api-version", "3");

                var result = await _apiProvider.Post<BenefitAndCardResponseModel, MemberInquiryModelRequest>(url, request, headers);

                BenefitAndCardResponseModel BenefitAndCardResponse = null;
                if (result.IsSuccessful)
                {
                    if (result.RawResult != null)
                    {
                        BenefitAndCardResponse = JsonConvert.DeserializeObject<BenefitAndCardResponseModel>(result.RawResult);

                        success(BenefitAndCardResponse);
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
                // On an exception this method only dismisses the loading indicator.
                UserDialogs.Instance.HideLoading();
            }

            return BenefitAndCardList;
        }

        /// <summary>
        /// Fetches the value-added-service list with a GET to /Vas. No request body is sent, and
        /// the api-version header here is 2, not 3.
        /// </summary>
        public async Task<ObservableCollection<VasReponseModel>> GetVasApi(Action<object> success, Action<object> failed)
        {
            ObservableCollection<VasReponseModel> VasList = new ObservableCollection<VasReponseModel>();
            try
            {
                string url = string.Format("{0}/Vas", WebServiceDetails.BaseUri);

                Dictionary<string, string> headers = new Dictionary<string, string>();

                headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                headers.Add("api-version", "2");

                var result = await _apiProvider.Get<ObservableCollection<VasReponseModel>>(url, headers);

                // The raw body is read before the status check and is what gets deserialized
                // below.
                string jsonResult = result.RawResult;

                ObservableCollection<VasReponseModel> VasResponse = null;
                if (result.IsSuccessful)
                {
                    if (result.RawResult != null)
                    {
                        VasResponse = JsonConvert.DeserializeObject<ObservableCollection<VasReponseModel>>(jsonResult);

                        success(VasResponse);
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
                // On an exception this path hides the loading indicator and shows a generic alert
                // with an OK button.
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");

            }

            return VasList;
        }

        /// <summary>
        /// Same request, parsing and error handling as the overload above; the only change is that
        /// the cancellation token is handed to the provider's Get.
        /// </summary>
        public async Task<ObservableCollection<VasReponseModel>> GetVasApi(Action<object> success, Action<object> failed, CancellationToken cancellationToken)
        {
            ObservableCollection<VasReponseModel> VasList = new ObservableCollection<VasReponseModel>();
            try
            {
                string url = string.Format("{0}/Vas", WebServiceDetails.BaseUri);

                Dictionary<string, string> headers = new Dictionary<string, string>();

                headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                headers.Add("api-version", "2");

                var result = await _apiProvider.Get<ObservableCollection<VasReponseModel>>(url, cancellationToken, headers);

                string jsonResult = result.RawResult;

                ObservableCollection<VasReponseModel> VasResponse = null;
                if (result.IsSuccessful)
                {
                    if (result.RawResult != null)
                    {
                        VasResponse = JsonConvert.DeserializeObject<ObservableCollection<VasReponseModel>>(jsonResult);

                        success(VasResponse);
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
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");

            }

            return VasList;
        }

        /// <summary>
        /// Asks whether a telemedicine app is available for the signed-in member. Success receives
        /// the raw JSON string unparsed, so the caller must deserialize it.
        /// </summary>
        public async Task CheckAnyTelemedAppAvailableApi(Action<object> success, Action<object> failed)
        {
            try
            {
                Dictionary<string, string> headers = new Dictionary<string, string>();

                headers.Add("ApiUserToken", Settings.GeneralAccessToken);

                // Unlike the other calls, this one sends only the user token with no
                // Authorization or api-version header, and puts the member identifiers from
                // Settings into the query string. No policy number is stored, so policyNo goes
                // empty.
                string url = string.Format("{0}/Benefit/CheckAnyTelemedAppAvailable?mobileNo={1}&policyNo={2}&email={3}&membershipNo={4}", WebServiceDetails.BaseUri, WebUtility.UrlEncode(Settings.GeneralMobileNo), string.Empty, WebUtility.UrlEncode(Settings.GeneralEmailAddress), WebUtility.UrlEncode(Settings.GeneralMemberNo));

                // Assigns a new provider to the shared field before the call; every later method
                // in this class then sends through this instance.
                _apiProvider = new ApiProvider();

                // The untyped Get is used here because the body goes to success as text.
                var result = await _apiProvider.Get(url, headers);

                if (result.IsSuccessful)
                {
                    if (result.RawResult != null)
                    {
                        success(result.RawResult);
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
        /// Counterpart of the telemedicine check for virtual apps. Unlike that check, success
        /// receives a parsed TelemedAppsCheckAnyResponse.
        /// </summary>
        public async Task CheckAnyVirtualAppAvailableApi(Action<object> success, Action<object> failed)
        {
            try
            {
                Dictionary<string, string> headers = new Dictionary<string, string>();

                headers.Add("ApiUserToken", Settings.GeneralAccessToken);

                // Same target, header set and query string as the telemedicine check; only the
                // endpoint path differs.
                string url = string.Format("{0}/Benefit/CheckAnyVirtualAppAvailable?mobileNo={1}&policyNo={2}&email={3}&membershipNo={4}", WebServiceDetails.BaseUri, WebUtility.UrlEncode(Settings.GeneralMobileNo), string.Empty, WebUtility.UrlEncode(Settings.GeneralEmailAddress), WebUtility.UrlEncode(Settings.GeneralMemberNo));

                // Replaces the shared provider exactly as the telemedicine check does.
                _apiProvider = new ApiProvider();

                var result = await _apiProvider.Get(url, headers);

                if (result.IsSuccessful)
                {
                    if (result.RawResult != null)
                    {
                        // Parsing happens inside the try, so malformed JSON reaches the catch
                        // below and becomes failed("").
                        success(JsonConvert.DeserializeObject<TelemedAppsCheckAnyResponse>(result.RawResult));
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
        /// Posts the member's consent to /Consent with api-version 2 and passes the parsed
        /// ConsentResponseModel to success.
        /// </summary>
        public async Task<ConsentResponseModel> SaveConsentApi(ConsentRequestModel request, Action<object> success, Action<object> failed)
        {
            ConsentResponseModel SaveConsentResponseList = new ConsentResponseModel();
            try
            {


                string url = string.Format("{0}/Consent", WebServiceDetails.BaseUri);

                Dictionary<string, string> headers = new Dictionary<string, string>();

                headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                headers.Add("api-version", "2");

                var result = await _apiProvider.Post<ConsentResponseModel, ConsentRequestModel>(url, request, headers);

                ConsentResponseModel ConsentResponse = null;
                if (result.IsSuccessful)
                {
                    // RawResult is not checked for null here. If it is null, Json.NET throws
                    // ArgumentNullException, and the catch sends the empty model to failed instead
                    // of calling success.
                    ConsentResponse = JsonConvert.DeserializeObject<ConsentResponseModel>(result.RawResult);

                    success(ConsentResponse);
                }
                else
                {
                    // The loading indicator is hidden before failed runs, so a failure handler
                    // that shows its own dialog does not open over the spinner.
                    UserDialogs.Instance.HideLoading();
                    failed("");
                }


            }
            catch (Exception ex)
            {
                // Here failed receives an empty ConsentResponseModel rather than a string, so this
                // method's failure handler must accept either type. The indicator is hidden only
                // after the handler returns.
                failed(SaveConsentResponseList);
                UserDialogs.Instance.HideLoading();
            }

            return SaveConsentResponseList;
        }

        /// <summary>
        /// Fetches the consent texts for a given version. The value is placed into the query string
        /// without encoding, so version "2" gives {BaseUri}/Consent?version=2.
        /// </summary>
        public async Task<ObservableCollection<ConsentDataResponseModel>> GetConsentApi(string version, Action<object> success, Action<object> failed)
        {
            ObservableCollection<ConsentDataResponseModel> ConsentDataList = new ObservableCollection<ConsentDataResponseModel>();
            try
            {
                string url = string.Format("{0}/Consent?version={1}", WebServiceDetails.BaseUri, version);

                Dictionary<string, string> headers = new Dictionary<string, string>();

                headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                headers.Add("api-version", "2");

                var result = await _apiProvider.Get<ObservableCollection<ConsentDataResponseModel>>(url, headers);

                // The body is kept for the deserialization below and read before the status is
                // checked.
                string jsonResult = result.RawResult;

                ObservableCollection<ConsentDataResponseModel> ConsentDataResponse = null;
                if (result.IsSuccessful)
                {
                    if (result.RawResult != null)
                    {
                        ConsentDataResponse = JsonConvert.DeserializeObject<ObservableCollection<ConsentDataResponseModel>>(jsonResult);

                        success(ConsentDataResponse);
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
                // As in SaveConsentApi, an exception passes an empty collection to failed instead
                // of an empty string, and the loading indicator is hidden afterwards.
                failed(ConsentDataList);
                UserDialogs.Instance.HideLoading();
            }

            return ConsentDataList;
        }
    }
}
