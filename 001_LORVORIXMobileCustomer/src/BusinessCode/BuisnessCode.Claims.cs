/*
 * Wraps the claim, bank, tax, personal-update, gift-box and passcode web calls. Each method builds
 * a URL from WebServiceDetails.BaseUri, sends the stored access token and basic auth as headers,
 * and calls _apiProvider. It then reports the outcome through the success or failed callbacks. The
 * parsed response reaches the caller only through those callbacks, because the awaited return
 * value is always the empty model created at the start. Failure handling differs between methods:
 * the payload given to failed, and whether the loading indicator is hidden or an alert is shown,
 * vary as noted on each method.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Threading.Tasks;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ServiceClasses;
using LORVORIX.MobileCustomer.ServiceProviders;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace LORVORIX.MobileCustomer.BusinessCode
{
    public partial class BuisnessCode : IBusinessCode
    {
     /// <summary>
     /// Posts a claim request to the Claim endpoint. On success, the parsed response body goes to
     /// success; on a non-success status, the body is still parsed as ClaimResponseModel and given
     /// to failed, so callers can read server error fields from it.
     /// </summary>
     public async Task<ClaimResponseModel> ClaimApi(ClaimRequestModel request, Action<object> success, Action<object> failed)
        {
          // This new empty model is what the method returns on every path and what failed receives
          // if an exception is thrown.
          var _result = new ClaimResponseModel();
            try
            {

                var apiURL = string.Format("{0}/Claim", WebServiceDetails.BaseUri);
                // Every call in this class sends these two headers: the token from
                // Settings.GeneralAccessToken and the fixed basic-auth value. Some methods add an
                // api-version header; this one sends none.
                var headers = new Dictionary<string, string>()
                {
                    { "ApiUserToken", LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken },
                        { "Authorization", WebServiceDetails.BasicAuth },
                  
                };

                var _apiResult = _apiProvider.Post<ClaimResponseModel, ClaimRequestModel>(apiURL, request, headers).Result;

                ClaimResponseModel _result_1 = null;
                var _errorResult =  new ClaimResponseModel();
                // IsSuccessful alone picks the branch. The raw body is deserialized in both
                // branches, so a body that does not parse as this model throws and lands in the
                // catch block.
                if (_apiResult.IsSuccessful)
                {
                    _result_1 = JsonConvert.DeserializeObject<ClaimResponseModel>(_apiResult.RawResult);
                    success (_result_1);
                }
                else
                {
                    _result_1  = JsonConvert.DeserializeObject<ClaimResponseModel>(_apiResult.RawResult);
                    failed(_result_1);
                }


            }
           
         
          catch (Exception)
            {
                // The exception path calls failed before hiding the loading indicator. A failed
                // handler therefore runs while the indicator is still showing.
                failed(_result);
                UserDialogs.Instance.HideLoading();
                               
            }
            return _result;
        }

     /// <summary>
     /// Posts the same ClaimRequestModel as ClaimApi, but to Claim/ClaimSubmission, and parses the
     /// body as ClaimContent. Success, error and exception handling follow ClaimApi.
     /// </summary>
     public async Task<ClaimContent> ClaimSubmissionApi(ClaimRequestModel request, Action<object> success, Action<object> failed)
        {
          var _result = new ClaimContent();
            try
            {

                var apiURL = string.Format("{0}/Claim/ClaimSubmission", WebServiceDetails.BaseUri);
                // This call adds api-version "3". The bank-account and personal-update calls send
                // "2", and the other calls send no version header.
                var headers = new Dictionary<string, string>()
                {
                    { "ApiUserToken", LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken },
                        { "Authorization", WebServiceDetails.BasicAuth },
                        { "api-version", "3" }

                };

                var _apiResult = _apiProvider.Post<ClaimContent, ClaimRequestModel>(apiURL, request, headers).Result;

                ClaimContent _result_1 = null;
                var _errorResult =  new ClaimContent();
                if (_apiResult.IsSuccessful)
                {
                    _result_1 = JsonConvert.DeserializeObject<ClaimContent>(_apiResult.RawResult);
                    success (_result_1);
                }
                else
                {
                    _result_1  = JsonConvert.DeserializeObject<ClaimContent>(_apiResult.RawResult);
                    failed(_result_1);
                }


            }
           
         
          catch (Exception)
            {
               failed(_result);
               UserDialogs.Instance.HideLoading();
            }
            // The empty ClaimContent is returned whichever branch ran; the server's answer only
            // reaches the caller through the callbacks.
            return _result;
        }

        /// <summary>
        /// As in ClaimApi, an exception here passes the empty model to failed and hides the
        /// loading indicator.
        /// </summary>
        public async Task<BankAccountContent> SendBankAccountApi(BankAccountRequestModel request, Action<object> success, Action<object> failed)
        {
          var _result = new BankAccountContent();
            try
            {
                
                var apiURL = string.Format("{0}/Claim/BankAccount", WebServiceDetails.BaseUri);
                // The api-version here is "2", unlike the "3" used by ClaimSubmissionApi.
                var headers = new Dictionary<string, string>()
                {
                    { "ApiUserToken", LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken },
                        { "Authorization", WebServiceDetails.BasicAuth },
                        { "api-version", "2" }

                };

                var _apiResult = _apiProvider.Post<BankAccountContent, BankAccountRequestModel>(apiURL, request, headers).Result;

                BankAccountContent _result_2 = null;
                var _errorResult =  new BankAccountContent();
                if (_apiResult.IsSuccessful)
                {
                    // Both branches parse the body as BankAccountContent. The failed callback can
                    // therefore read the server's error content in the same shape as a success.
                    _result_2 = JsonConvert.DeserializeObject<BankAccountContent>(_apiResult.RawResult);
                    success (_result_2);
                }
                else
                {
                    _result_2  = JsonConvert.DeserializeObject<BankAccountContent>(_apiResult.RawResult);
                    failed(_result_2);
                }
            }
            catch (Exception)
            {
                // As in ClaimApi, failed gets the empty model when an exception is thrown.
                failed(_result);
                UserDialogs.Instance.HideLoading();
                 
            }
            return _result;
        }

        /// <summary>
        /// Fetches the bank list with a GET to api/Bank. Unlike the claim calls, failed receives an
        /// empty string rather than a model. An exception invokes neither callback and only hides
        /// the loading indicator.
        /// </summary>
        public async Task<ObservableCollection<BankNameModel>> GetBankNameApi(Action<object> success, Action<object> failed)
        {
          var _result = new ObservableCollection<BankNameModel>();
            try
            {
              
                var apiURL = string.Format("{0}/api/Bank", WebServiceDetails.BaseUri);

                var headers = new Dictionary<string, string>()
                {
                    { "ApiUserToken", LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken },
                        { "Authorization", WebServiceDetails.BasicAuth }
                };

                // Get is used without waiting on a task. Its returned object exposes RawResult and
                // IsSuccessful directly.
                var _apiResult = _apiProvider.Get<ObservableCollection<BankNameModel>>(apiURL, headers);
                var apiResultRawData = _apiResult.RawResult;

                ObservableCollection<BankNameModel> _errorResult = null;
                if (_apiResult.IsSuccessful)
                {
                    // The list parsed from the raw body is what success receives. The variable
                    // name does not mean an error here.
                    _errorResult =  JsonConvert.DeserializeObject<ObservableCollection<BankNameModel>>(apiResultRawData);
                    if(_apiResult.RawResult != null)
                    {
                        success(_errorResult);
                    }
                    else {
                        failed("");
                    }
                    
                }
                else
                {
                    // A non-success status sends an empty string to failed. A handler that casts
                    // the argument to a model must allow for this string.
                    failed("");
                }
            }
            catch (Exception)
            {
                // No callback runs when an exception is caught. A caller waiting on success or
                // failed gets neither, and sees only the returned empty collection.
                UserDialogs.Instance.HideLoading();

            }
            return _result;
        }

         /// <summary>
         /// GETs the Tax endpoint and passes the parsed TaxModel to success. As in GetBankNameApi,
         /// a non-success status or a null raw body sends an empty string to failed.
         /// </summary>
         public async Task<TaxModel> GetTaxApi(Action<object> success, Action<object> failed)
        {
          var _result = new TaxModel();
            try
            {
              
                var apiURL = string.Format("{0}/Tax", WebServiceDetails.BaseUri);

                var headers = new Dictionary<string, string>()
                {
                    { "ApiUserToken", LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken },
                        { "Authorization", WebServiceDetails.BasicAuth }
                };

                var _apiResult = _apiProvider.Get<TaxModel>(apiURL, headers);
                var apiResultRawData = _apiResult.RawResult;

                TaxModel _errorResult = null;
                if (_apiResult.IsSuccessful)
                {

                    
                    _errorResult =   JsonConvert.DeserializeObject<TaxModel>(apiResultRawData);
                    if(_apiResult.RawResult != null)
                    {
                        success(_errorResult);
                    }
                    else {
                        failed("");
                    }
                    
                }
                else
                {
                    failed("");
                }
            }
            catch (Exception _exception)
            {
                UserDialogs.Instance.HideLoading();
                // On an exception the indicator is hidden and a generic alert is shown. Neither
                // callback is invoked.
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                
            }
            return _result;
        }

        /// <summary>
        /// Posts a TaxContent to the same Tax endpoint that GetTaxApi reads, and parses the reply
        /// as TaxModel. The error body is not parsed: a non-success status gives failed an empty
        /// string.
        /// </summary>
        public async Task<TaxModel> PostTaxApi(TaxContent request, Action<object> success, Action<object> failed)
        {
          var _result = new TaxModel();
            try
            {

                var apiURL = string.Format("{0}/Tax", WebServiceDetails.BaseUri);
                var headers = new Dictionary<string, string>()
                {
                    { "ApiUserToken", LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken },
                        { "Authorization", WebServiceDetails.BasicAuth },
                  
                };

                var _apiResult = _apiProvider.Post<TaxModel, TaxContent>(apiURL, request, headers).Result;

                TaxModel _result_1 = null;
                var _errorResult =  new TaxModel();
                if (_apiResult.IsSuccessful)
                {
                    _result_1 = JsonConvert.DeserializeObject<TaxModel>(_apiResult.RawResult);
                    success (_result_1);
                }
                else
                {
                    // Here the loading indicator is hidden before failed runs, whereas the claim
                    // methods leave hiding to the caller on a non-success status.
                    UserDialogs.Instance.HideLoading();
                    failed("");
                }


            }
           
         
          catch (Exception)
            {
                // As in GetTaxApi, an exception produces an alert and no callback.
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
            }
            return _result;
        }

        /// <summary>
        /// Sends the personal-details update as a PUT to Personal with api-version "2". The error
        /// body is parsed and passed to failed in the same way as in ClaimApi.
        /// </summary>
        public async Task<PersonalUpdateResponseModel> PersonalUpdateRequestApi(PersonalUpdateRequestModel request, Action<object> success, Action<object> failed)
        {
            var _result = new PersonalUpdateResponseModel();
            try
            {

                var apiURL = string.Format("{0}/Personal", WebServiceDetails.BaseUri);
                var headers = new Dictionary<string, string>()
                {
                    { "ApiUserToken", LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken },
                    { "Authorization", WebServiceDetails.BasicAuth },
                    { "api-version", "2" }

                };

                var _apiResult = _apiProvider.Put<PersonalUpdateResponseModel, PersonalUpdateRequestModel>(apiURL, request, headers);
                var _flag = _apiResult.Result;
                PersonalUpdateResponseModel _result_1 = null;
                var _errorResult = new PersonalUpdateResponseModel();
                // Success is read from the object returned by Put, after its Result has been taken
                // into _flag.
                if (_apiResult.IsSuccessful)
                {
                    _result_1 = JsonConvert.DeserializeObject<PersonalUpdateResponseModel>(_apiResult.RawResult);
                    success(_result_1);
                }
                else
                {
                    // The error branch parses the raw body as PersonalUpdateResponseModel. A body
                    // in another shape throws and falls to the catch block, which gives failed the
                    // empty model.
                    _result_1 = JsonConvert.DeserializeObject<PersonalUpdateResponseModel>(_apiResult.RawResult);
                    failed(_result_1);
                }


            }
            catch (Exception)
            {
                failed(_result);
                UserDialogs.Instance.HideLoading();
                
            }
            return _result;
        }

         /// <summary>
         /// Requests a gift-box transaction by posting req to BZB/CreateTransactionID. The request
         /// and response use the same GiftBoxResponseModel type. The language setting is added as a
         /// query parameter.
         /// </summary>
         public async Task<GiftBoxResponseModel> GetGiftBoxApi(GiftBoxResponseModel req, Action<object> success, Action<object> failed)
        {
          var _result = new GiftBoxResponseModel();
            try
            {
                // Only the exact setting "Thai" selects "TH"; any other value, including null,
                // selects "EN". Language is instance state that PassCodeApi also reads, so the
                // last gift-box call decides its value.
                if(LORVORIX.MobileCustomer.Helpers.Settings.GeneralSelectedLanguage =="Thai")
                {
                    Language="TH";
                }
                else
                {
                    Language="EN";
                }
              
                // Language is joined into the format string before formatting. With a Thai
                // setting, the URL becomes BaseUri followed by
                // "/BZB/CreateTransactionID?Language=TH".
                var apiURL = string.Format("{0}/BZB/CreateTransactionID?Language="+Language, WebServiceDetails.BaseUri);

                var headers = new Dictionary<string, string>()
                {
                    { "ApiUserToken", LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken },
                        { "Authorization", WebServiceDetails.BasicAuth }
                };

                var _apiResult =  _apiProvider.Post<GiftBoxResponseModel, GiftBoxResponseModel>(apiURL,req, headers).Result;
               
                GiftBoxResponseModel _errorResult = null;
                var result =  new GiftBoxResponseModel();
                if(_apiResult.IsSuccessful)
                {
                         // The parsed reply is passed to success, but the method still returns the
                         // empty model from the start.
                         _errorResult =  JsonConvert.DeserializeObject<GiftBoxResponseModel>(_apiResult.RawResult);
                         success(_errorResult);
                }
                else
                {
                     // A non-success status hides the indicator and gives failed an empty string.
                     // The server's error body is not parsed.
                     UserDialogs.Instance.HideLoading();
                    failed("");
                }
            }
            catch (Exception _exception)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                
            }
            return _result;
        }

         /// <summary>
         /// Same request as the other GetGiftBoxApi, except that cancellationToken is passed to the
         /// provider's Post overload. Language selection and callback handling are unchanged.
         /// </summary>
         public async Task<GiftBoxResponseModel> GetGiftBoxApi(GiftBoxResponseModel req, Action<object> success, Action<object> failed, System.Threading.CancellationToken cancellationToken)
        {
          var _result = new GiftBoxResponseModel();
            try
            {
                if(LORVORIX.MobileCustomer.Helpers.Settings.GeneralSelectedLanguage =="Thai")
                {
                    Language="TH";
                }
                else
                {
                    Language="EN";
                }
                var apiURL = string.Format("{0}/BZB/CreateTransactionID?Language="+Language, WebServiceDetails.BaseUri);

                var headers = new Dictionary<string, string>()
                {
                    { "ApiUserToken", LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken },
                        { "Authorization", WebServiceDetails.BasicAuth }
                };

                // The token goes before the body in this Post overload's argument order.
                var _apiResult = _apiProvider.Post<GiftBoxResponseModel, GiftBoxResponseModel>(apiURL, cancellationToken, req,  headers).Result;
               
                GiftBoxResponseModel _errorResult = null;
                var result =  new GiftBoxResponseModel();
                if(_apiResult.IsSuccessful)
                {
                         _errorResult =  JsonConvert.DeserializeObject<GiftBoxResponseModel>(_apiResult.RawResult);
                         success(_errorResult);
                }
                else
                {
                     UserDialogs.Instance.HideLoading();
                    failed("");
                }
            }
            catch (Exception _exception)
            {
                UserDialogs.Instance.HideLoading();
                // Any exception here, from the call or from parsing, shows the same generic alert
                // and invokes neither callback.
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                
            }
            return _result;
        }

       /// <summary>
       /// Posts requset to the PassCode endpoint, using the same type for request and reply. It
       /// handles success, failure and exceptions as GetGiftBoxApi does: parsed reply to success,
       /// an empty string to failed, and an alert on exception.
       /// </summary>
       public async Task<PassCodeResponseModel> PassCodeApi(PassCodeResponseModel requset, Action<object> success, Action<object> failed)
        {
          var _result = new PassCodeResponseModel();
            try
            {
                
                // Unlike GetGiftBoxApi, this method does not set Language itself, and uses the
                // value left by the last gift-box call.
                var apiURL = string.Format("{0}/PassCode"+Language, WebServiceDetails.BaseUri);

                var headers = new Dictionary<string, string>()
                {
                    { "ApiUserToken", LORVORIX.MobileCustomer.Helpers.Settings.GeneralAccessToken },
                        { "Authorization", WebServiceDetails.BasicAuth }
                };

                var _apiResult =  _apiProvider.Post<PassCodeResponseModel, PassCodeResponseModel>(apiURL,requset, headers).Result;
              
                PassCodeResponseModel _errorResult = null;
                var result =  new PassCodeResponseModel();
                if(_apiResult.IsSuccessful)
                {
                         _errorResult =  JsonConvert.DeserializeObject<PassCodeResponseModel>(_apiResult.RawResult);
                         success(_errorResult);
                }
                else
                {
                     UserDialogs.Instance.HideLoading();
                    // The indicator is hidden before failed runs, so failed handlers need not hide
                    // it again.
                    failed("");
                }
            }
            catch (Exception _exception)
            {
                // On an exception the indicator is hidden and an alert is shown, and the empty
                // PassCodeResponseModel is returned without any callback.
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                
            }
            return _result;
        }
        
    }
}
