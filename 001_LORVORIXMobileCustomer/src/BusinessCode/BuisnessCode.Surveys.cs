/*
 * Wraps several REST calls to the shared WebServiceDetails.BaseUri for app version, survey groups,
 * survey answers and earned points, each sent through the shared _apiProvider with the same header
 * set. Every method builds a URL and a header dictionary, makes one request and checks
 * IsSuccessful. On success it deserializes RawResult with Json.NET and passes the model to the
 * success callback; otherwise failed gets an empty string. The task each method returns holds a
 * newly built empty model or collection, so callers receive the response only through the
 * callbacks. Overloads that take a CancellationToken pass it on to the provider's Get and
 * otherwise match their token-free twin.
 */
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.ServiceProviders;
using System.Collections.Generic;
using Xamarin.Essentials;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using LORVORIX.MobileCustomer.ServiceClasses;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Helpers;
using PanCardView.Extensions;
using System.Threading;

namespace LORVORIX.MobileCustomer.BusinessCode
{
    public partial class BuisnessCode : IBusinessCode
    {

        /// <summary>
        /// Asks the service about this build of the app; unlike the survey and points calls below,
        /// no api-version header is sent.
        /// </summary>
        public async Task<AppVersionResponseModel> GetAppVersionApi(Action<object> success, Action<object> failed)
        {
            AppVersionResponseModel ret = new AppVersionResponseModel();

            try
            {
                // The starting "0" is always replaced, so the query only ever carries "1" on iOS
                // or "2" on any other runtime platform.
                string OS = "0";
                if (Device.RuntimePlatform == Device.iOS)
                    OS = "1";
                else
                    OS = "2";
                // AppInfo.VersionString is the installed build's display version, so the server
                // compares against what is running, e.g. BaseUri/ServiceVersion?version=2.4&os=1
                // on an iPhone running 2.4.
                var ApiUrl = string.Format("{0}/ServiceVersion?version={1}&os={2}", WebServiceDetails.BaseUri, AppInfo.VersionString, OS);

                //OS - version
                var headers = new Dictionary<string, string>();
                // ApiUserToken carries the general access token stored in Settings, and
                // Authorization carries the fixed basic-auth value, and every call in this class
                // sends both.
                headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                // The provider's Get is used synchronously here; the typed result it may hold is
                // ignored and only RawResult is parsed below.
                var response = _apiProvider.Get<AppVersionResponseModel>(ApiUrl, headers);

                var Result = response.RawResult;

                AppVersionResponseModel resp = null;

                object errorRet = "";

                // The failure path passes errorRet, an empty string, so a failed callback cannot
                // tell an HTTP failure from an empty body.
                if (response.IsSuccessful)
                {
                    // Deserialization runs before the null check, and Json.NET returns null for a
                    // null string, so on a null body success is skipped and failed gets the empty
                    // string.
                    resp = JsonConvert.DeserializeObject<AppVersionResponseModel>(Result);
                    if (response.RawResult != null)
                        success(resp);
                    else
                        failed(errorRet);
                }
                else
                    failed(errorRet);

            }
            catch (Exception ex)
            {
                // Any exception only dismisses the loading dialog; neither callback runs, so a
                // caller waiting on the callbacks gets no reply.
                UserDialogs.Instance.HideLoading();
            }

            // ret is never assigned after construction, so this returns the fresh model built at
            // the top, not the server's answer.
            return ret;
        }

        /// <summary>
        /// Same request and callback rules as the overload above, with the token passed to the
        /// provider so the caller can abandon the call.
        /// </summary>
        public async Task<AppVersionResponseModel> GetAppVersionApi(Action<object> success, Action<object> failed, CancellationToken cancellationToken)
        {
            AppVersionResponseModel ret = new AppVersionResponseModel();

            try
            {
                string OS = "0";
                if (Device.RuntimePlatform == Device.iOS)
                    OS = "1";
                else
                    OS = "2";
                var ApiUrl = string.Format("{0}/ServiceVersion?version={1}&os={2}", WebServiceDetails.BaseUri, AppInfo.VersionString, OS);

                //OS - version
                var headers = new Dictionary<string, string>();
                headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                // Whatever the provider does on cancellation, an exception thrown from it lands in
                // the catch below, which hides the loading dialog and calls neither callback.
                var response = _apiProvider.Get<AppVersionResponseModel>(ApiUrl, cancellationToken, headers);

                var Result = response.RawResult;

                AppVersionResponseModel resp = null;

                object errorRet = "";

                if (response.IsSuccessful)
                {
                    resp = JsonConvert.DeserializeObject<AppVersionResponseModel>(Result);
                    if (response.RawResult != null)
                        success(resp);
                    else
                        failed(errorRet);
                }
                else
                    failed(errorRet);

            }
            catch (Exception ex)
            {
                // As in the token-free overload, errors are swallowed after hiding the dialog.
                UserDialogs.Instance.HideLoading();
            }

            return ret;
        }

        /// <summary>
        /// Fetches one survey group; on any exception failed is called with an empty string, so the
        /// caller always hears back through one of the callbacks.
        /// </summary>
        public async Task<SurveyGroupModel> GetSingleSurveyGroupApi(Action<object> success, Action<object> failed)
        {
            SurveyGroupModel ret = new SurveyGroupModel();

            try
            {
                // The same /SurveyGroups path also takes the answer POST below; only the HTTP
                // method tells the two apart.
                var ApiUrl = string.Format("{0}/SurveyGroups", WebServiceDetails.BaseUri);

                var headers = new Dictionary<string, string>();
                headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                // The survey and points endpoints are asked for version 2 of the API through this
                // header.
                headers.Add("api-version", "2");
                var response = _apiProvider.Get<SurveyGroupModel>(ApiUrl, headers);

                var Result = response.RawResult;

                SurveyGroupModel resp = null;

                object errorRet = "";

                if (response.IsSuccessful)
                {
                    resp = JsonConvert.DeserializeObject<SurveyGroupModel>(Result);
                    if (response.RawResult != null)
                    {
                        success(resp);
                    }
                    else
                        failed(errorRet);
                }
                else
                    failed(errorRet);

            }
            catch (Exception ex)
            {
                // Exceptions here are reported as failures rather than only closing a dialog,
                // unlike the version and points calls.
                failed("");
            }

            return ret;
        }

        /// <summary>
        /// Cancellable form of the single survey group fetch; a cancellation that surfaces as an
        /// exception reaches failed("").
        /// </summary>
        public async Task<SurveyGroupModel> GetSingleSurveyGroupApi(Action<object> success, Action<object> failed, CancellationToken cancellationToken)
        {
            SurveyGroupModel ret = new SurveyGroupModel();

            try
            {
                var ApiUrl = string.Format("{0}/SurveyGroups", WebServiceDetails.BaseUri);

                var headers = new Dictionary<string, string>();
                headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                headers.Add("api-version", "2");
                var response = _apiProvider.Get<SurveyGroupModel>(ApiUrl, cancellationToken, headers);

                var Result = response.RawResult;

                SurveyGroupModel resp = null;

                object errorRet = "";

                if (response.IsSuccessful)
                {
                    resp = JsonConvert.DeserializeObject<SurveyGroupModel>(Result);
                    if (response.RawResult != null)
                    {
                        success(resp);
                    }
                    else
                        failed(errorRet);
                }
                else
                    failed(errorRet);

            }
            catch (Exception ex)
            {
                failed("");
            }

            return ret;
        }

        /// <summary>
        /// Fetches every survey group as one JSON array, delivered to success as an
        /// ObservableCollection the UI can bind to.
        /// </summary>
        public async Task<ObservableCollection<SurveyGroupModel>> GetAllSurveyGroupApi(Action<object> success, Action<object> failed)
        {
            ObservableCollection<SurveyGroupModel> ret = new ObservableCollection<SurveyGroupModel>();

            try
            {
                // GetAll is a separate route from the single-group GET on /SurveyGroups.
                var ApiUrl = string.Format("{0}/SurveyGroups/GetAll", WebServiceDetails.BaseUri);

                var headers = new Dictionary<string, string>();
                headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                headers.Add("api-version", "2");
                var response = _apiProvider.Get<ObservableCollection<SurveyGroupModel>>(ApiUrl, headers);

                var Result = response.RawResult;

                ObservableCollection<SurveyGroupModel> resp = null;

                object errorRet = "";

                if (response.IsSuccessful)
                {
                    // An empty JSON array yields an empty collection, which still counts as
                    // success because only a null body sends the call to failed.
                    resp = JsonConvert.DeserializeObject<ObservableCollection<SurveyGroupModel>>(Result);
                    if (response.RawResult != null)
                        success(resp);
                    else
                        failed(errorRet);
                }
                else
                    failed(errorRet);

            }
            catch (Exception ex)
            {
                failed("");
            }

            return ret;
        }

        /// <summary>
        /// Sends the user's survey answers and hands success whatever SurveyGroupAnswerRequestModel
        /// the server echoes back.
        /// </summary>
        public async Task<SurveyGroupAnswerRequestModel> PostSurveyGroupAnswerApi(SurveyGroupAnswerRequestModel requset,
            Action<object> success, Action<object> failed)
        {
            SurveyGroupAnswerRequestModel ret = new SurveyGroupAnswerRequestModel();

            try
            {
                // The POST targets the same path as the single-group GET.
                var ApiUrl = string.Format("{0}/SurveyGroups", WebServiceDetails.BaseUri);

                var headers = new Dictionary<string, string>();
                headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                headers.Add("api-version", "2");

                // Post returns a task and .Result waits on it, so this method finishes its work
                // synchronously despite being async; an exception from the post is caught below.
                var response = _apiProvider.Post<SurveyGroupAnswerRequestModel, SurveyGroupAnswerRequestModel>(ApiUrl, requset, headers).Result;

                SurveyGroupAnswerRequestModel resp = null;

                object errorRet = "";

                if (response.IsSuccessful)
                {
                    // The reply is parsed as the request type, so fields the server does not send
                    // stay at their defaults.
                    resp = JsonConvert.DeserializeObject<SurveyGroupAnswerRequestModel>(response.RawResult);
                    if (response.RawResult != null)
                        success(resp);
                    else
                        failed(errorRet);
                }
                else
                    failed(errorRet);

            }
            catch (Exception ex)
            {
                // Any exception, including one wrapped by .Result, is reported as failed with an
                // empty string.
                failed("");
            }

            return ret;
        }

        /// <summary>
        /// Loads the earned-points list; its error handling follows the version call, not the
        /// survey calls.
        /// </summary>
        public async Task<ObservableCollection<PointModel>> GetPointEarnAllApi(Action<object> success, Action<object> failed)
        {
            ObservableCollection<PointModel> ret = new ObservableCollection<PointModel>();

            try
            {
                // The points-earn/all route sits under the same base URI and takes the api-version
                // 2 header.
                var ApiUrl = string.Format("{0}/points-earn/all", WebServiceDetails.BaseUri);

                var headers = new Dictionary<string, string>();
                headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                headers.Add("api-version", "2");
                var response = _apiProvider.Get<ObservableCollection<PointModel>>(ApiUrl, headers);

                var Result = response.RawResult;

                ObservableCollection<PointModel> resp = null;

                object errorRet = "";

                if (response.IsSuccessful)
                {
                    resp = JsonConvert.DeserializeObject<ObservableCollection<PointModel>>(Result);
                    if (response.RawResult != null)
                        success(resp);
                    else
                        failed(errorRet);
                }
                else
                    failed(errorRet);

            }
            catch (Exception ex)
            {
                // Only the loading dialog is hidden here; no callback fires when an exception
                // occurs.
                UserDialogs.Instance.HideLoading();
            }

            // The empty collection created at the top is returned; the loaded points reach the
            // caller only through success.
            return ret;
        }
    }
}
