/*
 * Wraps calls to the customer web service for news, FAQ entries, personal details, related-member
 * details, and one-time-password request and verification. Each method builds a URL from
 * WebServiceDetails.BaseUri, adds the general access token and basic auth headers, and calls
 * _apiProvider. On a successful response it deserializes the raw JSON with Newtonsoft and hands
 * the object to the success callback; on an unsuccessful one it calls failed with an empty string.
 * Callers get data only through these callbacks, because each method returns a newly created model
 * instead. If an exception is thrown, the method hides the loading dialog, shows a generic alert,
 * and calls neither callback.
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
    public partial class BuisnessCode : IBusinessCode
    {
        public async Task<GetNewsModel> GetNewsApi(Action<object> success, Action<object> failed)
        {
            // This instance is returned unchanged; the deserialized news is never assigned to it,
            // so callers must read the data in the success callback.
            GetNewsModel getNewsModel = new GetNewsModel();

            try {
                //call api for news
                var apiUrl = $"{WebServiceDetails.BaseUri}/News";
                // News and both Otp endpoints send only these two headers, while the Faq and
                // Personal calls also send api-version 2.
                var headers = new Dictionary<string, string>()
                {
                    {"ApiUserToken", Settings.GeneralAccessToken},
                    {"Authorization", WebServiceDetails.BasicAuth }
                };
                // Get is used without await, and no await occurs anywhere in the method, so it
                // finishes synchronously before its task is returned.
                var apiResult = _apiProvider.Get<GetNewsModel>(apiUrl, headers);
                string rawResult = apiResult.RawResult;
                GetNewsModel news = null;
                // The body is parsed only when IsSuccessful is true, so on failure the response
                // content never reaches the caller.
                if (apiResult.IsSuccessful)
                {
                    news = JsonConvert.DeserializeObject<GetNewsModel>(rawResult);
                    if (apiResult.RawResult != null)
                    {
                        success(news);
                    }
                    else
                    {
                        // Failure is signalled with an empty string, so the failed handler gets no
                        // status or error detail.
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
                    // Neither callback runs on this path, so the loading dialog is cleared here
                    // before the generic alert appears.
                    UserDialogs.Instance.HideLoading();
                    UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }

            return getNewsModel;
        }


        public async Task<ObservableCollection<FaqModel>> GetFaqApi(Action<object> success, Action<object> failed)
        {
            ObservableCollection<FaqModel> getFaqModel = new ObservableCollection<FaqModel>();

            try
            {
                var apiUrl = $"{WebServiceDetails.BaseUri}/Faq";
                // Requests version 2 of the Faq endpoint; the body is read as a JSON list of
                // FaqModel entries and delivered as an ObservableCollection.
                var headers = new Dictionary<string, string>()
                {
                   { "ApiUserToken", Settings.GeneralAccessToken},
                   { "Authorization", WebServiceDetails.BasicAuth },
                   { "api-version", "2"}
                };
                var apiResult = _apiProvider.Get<ObservableCollection<FaqModel>>(apiUrl, headers);
                string rawResult = apiResult.RawResult;
                ObservableCollection<FaqModel> news = null;
                if (apiResult.IsSuccessful)
                {
                    // The success callback receives this collection, not getFaqModel, so UI
                    // binding must use the object passed to success.
                    news = JsonConvert.DeserializeObject<ObservableCollection<FaqModel>>(rawResult);
                    if (apiResult.RawResult != null)
                    {
                        success(news);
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

            // This is always the empty collection created at the top of the method.
            return getFaqModel;
        }

        public async Task<UserInfoResponseModel> GetUserInfoApi(Action<object> success, Action<object> failed)
        {
            UserInfoResponseModel user = new UserInfoResponseModel();

            try
            {
                // Fetches personal details at api-version 2 without a cancellation token; the
                // overload further down sends the same request with one.
                var apiUrl = $"{WebServiceDetails.BaseUri}/Personal";
                var headers = new Dictionary<string, string>()
                {
                    {"ApiUserToken", Settings.GeneralAccessToken},
                    {"Authorization", WebServiceDetails.BasicAuth },
                    {"api-version", "2"}
                };
               var apiResult = _apiProvider.Get<UserInfoResponseModel>(apiUrl, headers);
               
                string rawResult = apiResult.RawResult;
                UserInfoResponseModel profile = null;
                if (apiResult.IsSuccessful)
                {
                    // The profile is built from the raw body and passed as object, so the success
                    // handler must cast it back to UserInfoResponseModel.
                    profile = JsonConvert.DeserializeObject<UserInfoResponseModel>(rawResult);
                    if (apiResult.RawResult != null)
                    {
                        success(profile);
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

            return user;
        }

        public async Task<UserInfoResponseModel> GetRelateInfoApi(string mainMemberNo, string memberNo, Action<object> success, Action<object> failed)
        {
            UserInfoResponseModel user = new UserInfoResponseModel();

            try
            {
                // Both member numbers go into the query string exactly as passed; for example,
                // mainMemberNo 100 and memberNo 101 give
                // /Personal/GetRelateInfo?mainMemberNo=100&memberNo=101.
                var apiUrl = $"{WebServiceDetails.BaseUri}/Personal/GetRelateInfo?mainMemberNo={mainMemberNo}&memberNo={memberNo}";
                var headers = new Dictionary<string, string>()
                {
                    {"ApiUserToken", Settings.GeneralAccessToken},
                    {"Authorization", WebServiceDetails.BasicAuth },
                    {"api-version", "2"}
                };
                var apiResult = _apiProvider.Get<UserInfoResponseModel>(apiUrl, headers);
                string rawResult = apiResult.RawResult;
                UserInfoResponseModel profile = null;
                if (apiResult.IsSuccessful)
                {
                    profile = JsonConvert.DeserializeObject<UserInfoResponseModel>(rawResult);
                    if (apiResult.RawResult != null)
                    {
                        // The related member's details arrive in the same UserInfoResponseModel
                        // shape as the caller's own profile.
                        success(profile);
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

            return user;
        }

        /// <summary>
        /// Same request as the two-argument GetUserInfoApi, but the token is passed to the
        /// provider; if cancellation surfaces as an exception, the catch below shows the generic
        /// alert and does not call failed.
        /// </summary>
        public async Task<UserInfoResponseModel> GetUserInfoApi(Action<object> success, Action<object> failed, CancellationToken canceleationToken)
        {
            UserInfoResponseModel user = new UserInfoResponseModel();

            try
            {
                var apiUrl = $"{WebServiceDetails.BaseUri}/Personal";
                var headers = new Dictionary<string, string>()
                {
                    {"ApiUserToken", Settings.GeneralAccessToken},
                    {"Authorization", WebServiceDetails.BasicAuth },
                    {"api-version", "2"}
                };
                // The argument order differs from the other Get calls, with the token placed
                // before the headers.
                var apiResult = _apiProvider.Get<UserInfoResponseModel>(apiUrl,canceleationToken, headers);
                string rawResult = apiResult.RawResult;
                UserInfoResponseModel profile = null;
                if (apiResult.IsSuccessful)
                {
                    profile = JsonConvert.DeserializeObject<UserInfoResponseModel>(rawResult);
                    if (apiResult.RawResult != null)
                    {
                        success(profile);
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

            return user;
        }

        public async Task<ResponseOtpModel> RequestOtpApi(RequestOtpModel request, Action<object> success, Action<object> failed)
        {
            ResponseOtpModel file = new ResponseOtpModel();
            try
            {
                var apiUrl = $"{WebServiceDetails.BaseUri}/Otp/RequestOtp";
                var headers = new Dictionary<string, string>()
                {
                    {"ApiUserToken", Settings.GeneralAccessToken},
                    {"Authorization", WebServiceDetails.BasicAuth }
                };
             // Post returns a task, and .Result blocks the calling thread until the response
             // arrives; a faulted task throws an AggregateException, which the catch below
             // handles.
             var  apiResult= _apiProvider.Post<ResponseOtpModel,RequestOtpModel>(apiUrl,request,headers).Result;
                ResponseOtpModel resultFile=null;
                ResponseOtpModel otpResponse = new ResponseOtpModel();
                if (apiResult.IsSuccessful)
                {
                    // The deserialized OTP response goes straight to success, with no separate
                    // check of the raw body first.
                    resultFile = JsonConvert.DeserializeObject<ResponseOtpModel>(apiResult.RawResult);
                    success(resultFile);
                }
                else
                {
                    // This failure path hides the loading dialog before calling failed, which the
                    // Get-based methods leave to their callers.
                    UserDialogs.Instance.HideLoading();
                    failed("");
                }
            }
            catch (Exception)
            {

                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
            return file;

        }
        /// <summary>
        /// Follows the same pattern as RequestOtpApi: it posts the verification request, blocks on
        /// the task, and reports only through the callbacks.
        /// </summary>
        public async Task<VerifyOtpResponseModel> VerifyOtpApi(VerifyOtpRequestModel request, Action<object> success, Action<object> failed)
        {
            VerifyOtpResponseModel file = new VerifyOtpResponseModel();
            try
            {
                var apiUrl = $"{WebServiceDetails.BaseUri}/Otp/VerifyOtp";
                var headers = new Dictionary<string, string>()
                {
                    {"ApiUserToken", Settings.GeneralAccessToken},
                    {"Authorization", WebServiceDetails.BasicAuth }
                };
                var apiResult = _apiProvider.Post<VerifyOtpResponseModel,VerifyOtpRequestModel >(apiUrl, request, headers).Result;
                VerifyOtpResponseModel resultFile=null;
                VerifyOtpResponseModel otpResponse = new VerifyOtpResponseModel();
                if (apiResult.IsSuccessful)
                {
                    // The verification outcome reaches callers only through this deserialized
                    // object in success.
                    resultFile = JsonConvert.DeserializeObject<VerifyOtpResponseModel>(apiResult.RawResult);
                    success(resultFile);
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    failed("");
                }
            }
            catch (Exception)
            {

                // Any exception here, including one wrapped by .Result, ends in the generic alert
                // without calling failed.
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
            // The newly created instance is returned unchanged whatever the verification outcome.
            return file;

        }

    }
}
