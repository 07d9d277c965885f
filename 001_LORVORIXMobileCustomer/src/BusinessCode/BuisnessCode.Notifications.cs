/*
 * Calls notification, claim and organization endpoints under WebServiceDetails.BaseUri through
 * _apiProvider, sending the general access token and basic auth as headers. Each method builds its
 * URL and headers, makes the call, deserializes RawResult with Newtonsoft.Json and reports the
 * outcome through the success or failed callback. The value each method returns is the empty
 * object created on its first line, never reassigned, so callers get data only through success.
 * None of the methods contains an await, so each one runs to completion on the calling thread
 * before its returned task finishes.
 */
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ServiceClasses;
using LORVORIX.MobileCustomer.ServiceProviders;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Web;

namespace LORVORIX.MobileCustomer.BusinessCode
{
    public partial class BuisnessCode : IBusinessCode
    {

        /// <summary>
        /// Notifications the new API.
        /// </summary>
        /// <returns>The new API.</returns>
        /// <param name="success">Success.</param>
        /// <param name="failed">Failed.</param>
        public async Task<ObservableCollection<NotificationModel>> NotificationNewApi(Action<object> success, Action<object> failed)
        {
            // This collection is returned as is; the fetched notifications reach the caller only
            // as the argument to success.
            ObservableCollection<NotificationModel> responseData = new ObservableCollection<NotificationModel>();
            try
            {
                // The string has no format placeholders, so it is the plain concatenation of the
                // base URI and "/Notification/all".
                var urlAddress = string.Format(WebServiceDetails.BaseUri + "/Notification/all");


                // The three notification methods and the pending-claim method send "api-version"
                // 2; the claim status and organization methods leave that header out.
                var headers = new Dictionary<string, string>
                {
                    {"ApiUserToken",Settings.GeneralAccessToken},
                    { "Authorization",WebServiceDetails.BasicAuth },
                    { "api-version","2" },
                };
                var result = _apiProvider.Get<ObservableCollection<NotificationModel>>(urlAddress, headers);
                var rawData = result.RawResult;
                ObservableCollection<NotificationModel> resultData = null;
                // The parsed list is built from RawResult, the raw response body, not from a typed
                // result on the provider response.
                if (result.IsSuccessful)
                {
                    resultData = JsonConvert.DeserializeObject<ObservableCollection<NotificationModel>>(rawData);
                    if (result.RawResult == null)
                    {
                        failed("");
                    }
                    else
                    {
                        // success receives the deserialized
                        // ObservableCollection<NotificationModel> as an object, so handlers must
                        // cast it back.
                        success(resultData);
                    }

                }
                else
                {
                    // A failed callback here gets an empty string, not an error object or status.
                    failed("");
                }
            }
            catch (Exception e)
            {
                // When an exception is caught, neither callback runs; the only effect is hiding
                // the global loading indicator.
                UserDialogs.Instance.HideLoading();
            }
            return responseData;
        }

        /// <summary>
        /// Gets the notification count API.
        /// </summary>
        /// <returns>The notification count API.</returns>
        /// <param name="success">Success.</param>
        /// <param name="failed">Failed.</param>
        public async Task<NotificationCountModel> GetNotificationCountApi(Action<object> success, Action<object> failed)
        {
            // As in the method above, this empty model is what the task returns; the real count
            // goes to success.
            NotificationCountModel responseData = new NotificationCountModel();
            try
            {
                // This differs from the list URL only by the missing "/all", and the body is read
                // as a NotificationCountModel.
                var urlAddress = string.Format(WebServiceDetails.BaseUri + "/Notification");


                var headers = new Dictionary<string, string>
                {
                    {"ApiUserToken",Settings.GeneralAccessToken},
                    { "Authorization",WebServiceDetails.BasicAuth },
                    { "api-version","2" },
                };
                var result = _apiProvider.Get<NotificationCountModel>(urlAddress, headers);
                var rawData = result.RawResult;
                NotificationCountModel resultData = null;
                if (result.IsSuccessful)
                {
                    resultData = JsonConvert.DeserializeObject<NotificationCountModel>(rawData);
                    if (result.RawResult == null)
                    {
                        failed("");
                    }
                    else
                    {
                        // On success the handler receives the NotificationCountModel built from
                        // the response body.
                        success(resultData);
                    }

                }
                else
                {
                    failed("");
                }
            }
            catch (Exception e)
            {
                // When an exception is caught, no callback runs, so a caller that waits for one is
                // not notified.
                UserDialogs.Instance.HideLoading();
            }
            return responseData;
        }

        /// <summary>
        /// Gets the notification count API.
        /// </summary>
        /// <returns>The notification count API.</returns>
        /// <param name="success">Success.</param>
        /// <param name="failed">Failed.</param>
        public async Task<NotificationCountModel> GetNotificationCountApi(Action<object> success, Action<object> failed, System.Threading.CancellationToken cancellationToken)
        {
            // This overload matches the one above except that it passes a cancellation token to
            // the provider.
            NotificationCountModel responseData = new NotificationCountModel();
            try
            {
                var urlAddress = string.Format(WebServiceDetails.BaseUri + "/Notification");


                var headers = new Dictionary<string, string>
                {
                    {"ApiUserToken",Settings.GeneralAccessToken},
                    { "Authorization",WebServiceDetails.BasicAuth },
                    { "api-version","2" },
                };
                // The token goes into the provider call between the URL and the headers; any
                // exception the provider raises, a cancellation included, is handled by the catch
                // below.
                var result = _apiProvider.Get<NotificationCountModel>(urlAddress, cancellationToken, headers);
                var rawData = result.RawResult;
                NotificationCountModel resultData = null;
                if (result.IsSuccessful)
                {
                    resultData = JsonConvert.DeserializeObject<NotificationCountModel>(rawData);
                    if (result.RawResult == null)
                    {
                        failed("");
                    }
                    else
                    {
                        success(resultData);
                    }

                }
                else
                {
                    failed("");
                }
            }
            catch (Exception e)
            {
                // As in the other overload, a caught exception only hides the loading indicator.
                UserDialogs.Instance.HideLoading();
            }
            return responseData;
        }


        /// <summary>
        /// Notifications the update API.
        /// </summary>
        /// <returns>The update API.</returns>
        /// <param name="request">Request.</param>
        /// <param name="success">Success.</param>
        /// <param name="failed">Failed.</param>
        public async Task<ObservableCollection<NotificationModel>> NotificationUpdateListApi(ObservableCollection<NotificationUpdateRequestModel> request, Action<object> success, Action<object> failed)
        {
            // The returned collection stays empty; updated notifications are given only to
            // success.
            ObservableCollection<NotificationModel> responseData = new ObservableCollection<NotificationModel>();
            try
            {
                var urlAddress = string.Format(WebServiceDetails.BaseUri + "/Notification/List");


                var headers = new Dictionary<string, string>
                {
                    {"ApiUserToken",Settings.GeneralAccessToken},
                    { "Authorization",WebServiceDetails.BasicAuth },
                    { "api-version","2" },
                };
                // The request list is sent as the PUT body to "/Notification/List", and the
                // response body is read as a list of NotificationModel.
                var result = _apiProvider.Put<ObservableCollection<NotificationModel>, ObservableCollection<NotificationUpdateRequestModel>>(urlAddress, request, headers);
                var rawData = result.Result;
                ObservableCollection<NotificationModel> resultData = null;
                ObservableCollection<NotificationModel> notificationModel = new ObservableCollection<NotificationModel>();
                if (result.IsSuccessful)
                {
                    // This method does not check RawResult for null before deserializing and
                    // passing the result to success.
                    resultData = JsonConvert.DeserializeObject<ObservableCollection<NotificationModel>>(result.RawResult);
                    success(resultData);
                }
                else
                {
                    // On a failed response this method hides the loading indicator before calling
                    // failed, unlike the read methods above.
                    UserDialogs.Instance.HideLoading();
                    failed("");
                }
            }
            catch (Exception e)
            {
                // Unlike the read methods, the catch here also calls failed, so callers hear about
                // exceptions as well as failed responses.
                UserDialogs.Instance.HideLoading();
                failed("");
            }
            return responseData;
        }

        /// <summary>
        /// Claims the status API.
        /// </summary>
        /// <returns>The status API.</returns>
        /// <param name="success">Success.</param>
        /// <param name="failed">Failed.</param>
        /// <param name="memberNo">Member no.</param>
        /// <param name="PolicyNo">Policy no.</param>
        /// <param name="searchLimit">Search limit.</param>
        public async Task<ClaimStatusModel> ClaimStatusApi(Action<object> success, Action<object> failed, string memberNo, string PolicyNo, string searchLimit)
        {
            // The returned model stays empty; claim data reaches the caller only through success.
            ClaimStatusModel responseData = new ClaimStatusModel();
            try
            {
                // searchLimit is appended as is, with no encoding. For example, "10" gives BaseUri
                // + "/Claim?searchLimit=10".
                var urlAddress = string.Format(WebServiceDetails.BaseUri + "/Claim?searchLimit=" + searchLimit);


                // Only the token and Authorization headers are sent here; no "api-version" header.
                var headers = new Dictionary<string, string>
                {
                    {"ApiUserToken",Settings.GeneralAccessToken},
                    { "Authorization",WebServiceDetails.BasicAuth },


                };
                var result = _apiProvider.Get<ClaimStatusModel>(urlAddress, headers);
                var rawData = result.RawResult;
                ClaimStatusModel resultData = null;
                if (result.IsSuccessful)
                {
                    resultData = JsonConvert.DeserializeObject<ClaimStatusModel>(rawData);
                    if (result.RawResult == null)
                    {
                        failed("");
                    }
                    else
                    {
                        // success receives the deserialized ClaimStatusModel.
                        success(resultData);
                    }

                }
                else
                {
                    failed("");
                }
            }
            catch (Exception e)
            {
                UserDialogs.Instance.HideLoading();
                // Besides hiding the loading indicator, a caught exception shows a fixed alert;
                // neither callback runs.
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
            return responseData;
        }


        /// <summary>
        /// Claims the pending attachment API.
        /// </summary>
        /// <returns>The pending attachment API.</returns>
        /// <param name="request">Request.</param>
        /// <param name="success">Success.</param>
        /// <param name="failed">Failed.</param>
        public async Task<ClaimPendingAttachmentResponseModel> ClaimPendingAttachmentApi(ClaimPendingAttachmentRequestModel request, Action<object> success, Action<object> failed)
        {
            // The returned model stays empty. It is also the object passed to failed on the error
            // paths below.
            ClaimPendingAttachmentResponseModel responseData = new ClaimPendingAttachmentResponseModel();
            try
            {
                var urlAddress = string.Format(WebServiceDetails.BaseUri + "/Claim/PendingClaim");


                // These headers match the notification calls, including "api-version" 2.
                var headers = new Dictionary<string, string>
                {
                    {"ApiUserToken",Settings.GeneralAccessToken},
                    { "Authorization",WebServiceDetails.BasicAuth },
                    { "api-version","2" },


                };
                // The response is taken from the .Result member of Post's return value, which
                // exposes IsSuccessful and RawResult.
                var result = _apiProvider.Post<ClaimPendingAttachmentResponseModel, ClaimPendingAttachmentRequestModel>(urlAddress, request, headers).Result;
                ClaimPendingAttachmentResponseModel resultData = null;
                if (result.IsSuccessful)
                {
                    resultData = JsonConvert.DeserializeObject<ClaimPendingAttachmentResponseModel>(result.RawResult);
                    if (result.RawResult == null)
                    {
                        resultData = JsonConvert.DeserializeObject<ClaimPendingAttachmentResponseModel>(result.RawResult);
                        failed(resultData);
                    }
                    else
                    {
                        // On success the handler receives the ClaimPendingAttachmentResponseModel
                        // parsed from the response body.
                        success(resultData);
                    }

                }
                else
                {
                    // Here failed receives an empty ClaimPendingAttachmentResponseModel instead of
                    // an empty string, so handlers for this method get a model type on failure.
                    failed(responseData);
                }
            }
            catch (Exception e)
            {
                // failed runs before the loading indicator is hidden, so the handler may run while
                // it is still showing.
                failed(responseData);
                UserDialogs.Instance.HideLoading();
            }
            return responseData;
        }

        /// <summary>
        /// Gets the organization API.
        /// </summary>
        /// <returns>The organization API.</returns>
        /// <param name="success">Success.</param>
        /// <param name="failed">Failed.</param>
        public async Task<GetOrganizationModel> GetOrganizationApi(Action<object> success, Action<object> failed)
        {
            // The returned model stays empty; nearby organizations go to success.
            GetOrganizationModel responseData = new GetOrganizationModel();
            try
            {
                // The latitude and longitude come from shared values in Constants, and the radius
                // is fixed at 20. For example, values that format as 12.5 and 77.6 give
                // "/Organization/Nearby?latitude=12.5&longitude=77.6&radius=20".
                var urlAddress = string.Format(WebServiceDetails.BaseUri + "/Organization/Nearby?latitude=" + Constants.UserCurrentLattitude + "&longitude=" + Constants.UserCurrentLongitude + "&radius=20");


                // As in the claim status call, no "api-version" header is sent.
                var headers = new Dictionary<string, string>
                {
                    {"ApiUserToken",Settings.GeneralAccessToken},
                    { "Authorization",WebServiceDetails.BasicAuth },


                };
                var result = _apiProvider.Get<GetOrganizationModel>(urlAddress, headers);
                var rawData = result.RawResult;
                GetOrganizationModel resultData = null;
                if (result.IsSuccessful)
                {
                    resultData = JsonConvert.DeserializeObject<GetOrganizationModel>(rawData);
                    if (result.RawResult == null)
                    {
                        failed("");
                    }
                    else
                    {
                        // success receives the GetOrganizationModel deserialized from the response
                        // body.
                        success(resultData);
                    }
                }
                else
                {
                    // A failed response calls failed with an empty string and leaves the loading
                    // indicator alone.
                    failed("");
                }
            }
            catch (Exception e)
            {
                UserDialogs.Instance.HideLoading();
                // As in the claim status call, a caught exception shows the fixed alert and calls
                // neither callback.
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
            return responseData;
        }
    }
}
