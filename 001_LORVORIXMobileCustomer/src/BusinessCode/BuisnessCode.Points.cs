/*
 * Fetches loyalty-point, greeting and feed data for the customer app and hands it to
 * caller-supplied callbacks. The network methods build an absolute URL from
 * WebServiceDetails.BaseUri and attach the same three headers. They call _apiProvider.Get
 * synchronously and, on a successful response, deserialize RawResult with Json.NET and pass the
 * object to success; an unsuccessful response calls failed. Any exception is caught, and its only
 * effect is hiding the Acr.UserDialogs loading indicator; neither callback runs in that case. The
 * value each method returns is the empty model created at its start, so the callbacks are the path
 * by which data reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ServiceClasses;
using LORVORIX.MobileCustomer.ServiceProviders;
using Newtonsoft.Json;
using Xamarin.Auth;

namespace LORVORIX.MobileCustomer.BusinessCode
{
    public partial class BuisnessCode : IBusinessCode
    {
        /// <summary>
        /// Requests the full points-burn list. The provider's Get returns its ApiResult directly
        /// rather than a Task, so the request blocks the calling thread. The awaited
        /// Task.FromResult then completes at once, so the method finishes before its caller's await
        /// resumes.
        /// </summary>
        public async Task<ObservableCollection<PointModel>> GetPointBurnAllApi(Action<object> success, Action<object> failed)
        {
            ObservableCollection<PointModel> result = new ObservableCollection<PointModel>();

            try
            {
                var url = $"{WebServiceDetails.BaseUri}" + "/points-burn/all";
                // A new dictionary per call reads Settings.GeneralAccessToken at call time, so a
                // token stored between calls is picked up. Dictionary.Add throws on a duplicate
                // key, so each header name can be added only once.
                IDictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                // The points endpoints ask for API version 2; GetNewFeedApi below asks for version
                // 1.
                headers.Add("api-version", "2");
                LORVORIX.MobileCustomer.Models.ApiResult<ObservableCollection<PointModel>>   obj1 = _apiProvider.Get<ObservableCollection<PointModel>>(url, headers);
                var json = obj1.RawResult;
                ObservableCollection<PointModel> outp = null;
                        var errormessage = "";
                // IsSuccessful selects the branch. RawResult is parsed as a JSON array into
                // PointModel items; for example, a two-element array yields a collection with
                // Count 2.
                if (obj1.IsSuccessful)
                {
                    // By default Json.NET falls back to case-insensitive name matching, so
                    // camelCase JSON keys fill PascalCase properties.
                    outp =
                        JsonConvert.DeserializeObject<ObservableCollection<PointModel>>(json);

                    if (obj1.RawResult != null)
                    {

                        // success receives the collection typed as object, so the handler must
                        // cast it back to ObservableCollection<PointModel>.
                        success(outp);
                    }
                    else { failed(""); }
                }
                else
                {
                    
                    // An unsuccessful response passes an empty string to failed, carrying no
                    // server detail.
                    failed("");
                }
            }
            catch (Exception e)
            {
                // Exceptions from the request or from deserialization end here. Neither callback
                // is invoked, and hiding the shared loading dialog is the only visible outcome.
                UserDialogs.Instance.HideLoading();
            }

            // The returned collection is the empty one created at the top; data reaches the caller
            // only through success.
            return await Task.FromResult(result);

        }

        /// <summary>
        /// Follows the same flow as GetPointBurnAllApi against the points-earn endpoint and
        /// deserializes into the same PointModel collection type.
        /// </summary>
        public async Task<ObservableCollection<PointModel>> GetPointEarnApi(Action<object> success, Action<object> failed)
        {
            ObservableCollection<PointModel> result = new ObservableCollection<PointModel>();

                try
                {
                    var url = $"{WebServiceDetails.BaseUri}" + "/points-earn";
                IDictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                headers.Add("api-version", "2");
                LORVORIX.MobileCustomer.Models.ApiResult<ObservableCollection<PointModel>> obj1 = _apiProvider.Get<ObservableCollection<PointModel>>(url, headers);
                  var json = obj1.RawResult;
                    ObservableCollection<PointModel> outp = null;
                    var errormessage = "";
                    if (obj1.IsSuccessful)
                    {
                        outp =
                            JsonConvert.DeserializeObject<ObservableCollection<PointModel>>(json);

                        if (obj1.RawResult != null)
                        {

                            success(outp);
                        }
                        else { failed(""); }
                    }
                    else
                    {
                        
                        failed("");
                    }
                }
                catch (Exception e)
                {
                    UserDialogs.Instance.HideLoading();
                }



            return await Task.FromResult(result);

        }


        /// <summary>
        /// Follows the same flow against the points-burn route without the all suffix, a separate
        /// route from GetPointBurnAllApi that yields the same PointModel list shape.
        /// </summary>
        public async Task<ObservableCollection<PointModel>> GetPointBurnApi(Action<object> success, Action<object> failed)
        {
            ObservableCollection<PointModel> result = new ObservableCollection<PointModel>();

            try
            {
                var url = $"{WebServiceDetails.BaseUri}" + "/points-burn";
                IDictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                headers.Add("api-version", "2");
                LORVORIX.MobileCustomer.Models.ApiResult<ObservableCollection<PointModel>> obj1 = _apiProvider.Get<ObservableCollection<PointModel>>(url, headers);
                var json = obj1.RawResult;
                ObservableCollection<PointModel> outp = null;
                var errormessage = "";
                if (obj1.IsSuccessful)
                {
                    outp =
                        JsonConvert.DeserializeObject<ObservableCollection<PointModel>>(json);

                    if (obj1.RawResult != null)
                    {

                        success(outp);
                    }
                    else { failed(""); }
                }
                else
                {
                    failed("");
                }
            }
            catch (Exception e)
            {
                UserDialogs.Instance.HideLoading();
            }

            return await Task.FromResult(result);

        }

        /// <summary>
        /// Fetches the Loyalty resource as a single PointLoyaltyModel object rather than a list, so
        /// the response body must be a JSON object, not an array.
        /// </summary>
        public async Task<PointLoyaltyModel> GetLoyaltyPointApi(Action<object> success, Action<object> failed)
        {
            var result = new PointLoyaltyModel();

            try
            {
                var url = $"{WebServiceDetails.BaseUri}" + "/Loyalty";
                IDictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                headers.Add("api-version", "2");
                // The type argument names the expected shape for the provider, but the object
                // passed to success is produced by deserializing RawResult below.
                LORVORIX.MobileCustomer.Models.ApiResult<PointLoyaltyModel> obj1 = _apiProvider.Get<PointLoyaltyModel>(url, headers);
                var json = obj1.RawResult;
                PointLoyaltyModel outp = null;
                var errormessage = "";
                if (obj1.IsSuccessful)
                {
                    outp =
                        JsonConvert.DeserializeObject<PointLoyaltyModel>(json);

                    if (obj1.RawResult != null)
                    {
                        success(outp);
                    }
                    else { failed(errormessage); }
                }
                else
                {
                    // errormessage is still the empty string here, so failed receives the same
                    // empty value as in the points methods.
                    failed(errormessage);
                }
            }
            catch (Exception e)
            {
                UserDialogs.Instance.HideLoading();
            }

            return await Task.FromResult(result);
        }

        /// <summary>
        /// This overload forwards cancellationToken to the provider's Get. Whatever the provider
        /// does on cancellation, any exception it raises lands in the catch below and is not passed
        /// to failed.
        /// </summary>
        public async Task<PointLoyaltyModel> GetLoyaltyPointApi(Action<object> success, Action<object> failed, CancellationToken cancellationToken)
        {
            var result = new PointLoyaltyModel();

            try
            {
                var url = $"{WebServiceDetails.BaseUri}" + "/Loyalty";
                IDictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                headers.Add("api-version", "2");
                LORVORIX.MobileCustomer.Models.ApiResult<PointLoyaltyModel> obj1 = _apiProvider.Get<PointLoyaltyModel>(url, cancellationToken, headers);
                var json = obj1.RawResult;
                PointLoyaltyModel outp = null;
                var errormessage = "";
                if (obj1.IsSuccessful)
                {
                    outp =
                        JsonConvert.DeserializeObject<PointLoyaltyModel>(json);

                    if (obj1.RawResult != null)
                    {
                        success(outp);
                    }
                    else { failed(errormessage); }
                }
                else
                {
                    failed(errormessage);
                }
            }
            catch (Exception e)
            {
                UserDialogs.Instance.HideLoading();
            }

            return await Task.FromResult(result);
        }


        /// <summary>
        /// Produces a greeting without any network request. A fixed JSON array holding one record
        /// is deserialized into SayHiModel and passed to success, and this method never calls
        /// failed.
        /// </summary>
        public async Task<ObservableCollection<SayHiModel>> GetSayHiApi(Action<object> success, Action<object> failed)
        {
            ObservableCollection<SayHiModel> result = new ObservableCollection<SayHiModel>();


            try
            {
                // The embedded literal must stay valid JSON that matches SayHiModel's properties.
                // A malformed edit makes DeserializeObject throw, which the catch absorbs, so
                // success never fires.
                var json = "[{\"id\":\"00000000-0000-0000-0000-000000000000\",\"createdDate\":\"2020-02-17T11:21:27.7833333\",\"modifiedDate\":\"2020-02-25T21:16:21.0443932\",\"version\":7,\"order\":0,\"view\":0,\"titleTH\":\"สวัสดีค่ะ\",\"titleEN\":\"Hello,\",\"status\":false,\"remark\":null,\"visibility\":null}]";

                ObservableCollection<SayHiModel> outp = null;

                outp = JsonConvert.DeserializeObject<ObservableCollection<SayHiModel>>(json);
                success(outp);
            }
            catch (Exception e)
            {
                UserDialogs.Instance.HideLoading();
            }

            return await Task.FromResult(result);
        }

        /// <summary>
        /// This token-taking overload has the same body; it parses the same embedded literal and
        /// makes no request the token could cancel.
        /// </summary>
        public async Task<ObservableCollection<SayHiModel>> GetSayHiApi(Action<object> success, Action<object> failed, CancellationToken cancellationToken)
        {
            ObservableCollection<SayHiModel> result = new ObservableCollection<SayHiModel>();


            try
            {
                var json = "[{\"id\":\"00000000-0000-0000-0000-000000000000\",\"createdDate\":\"2020-02-17T11:21:27.7833333\",\"modifiedDate\":\"2020-02-25T21:16:21.0443932\",\"version\":7,\"order\":0,\"view\":0,\"titleTH\":\"สวัสดีค่ะ\",\"titleEN\":\"Hello,\",\"status\":false,\"remark\":null,\"visibility\":null}]";

                ObservableCollection<SayHiModel> outp = null;

                outp = JsonConvert.DeserializeObject<ObservableCollection<SayHiModel>>(json);
                success(outp);
            }
            catch (Exception e)
            {
                UserDialogs.Instance.HideLoading();
            }

            return await Task.FromResult(result);
        }  

        /// <summary>
        /// Fetches the NewFeed resource as one NewFeedModel object, following the same success and
        /// failure paths as the loyalty call.
        /// </summary>
        public async Task<NewFeedModel> GetNewFeedApi(Action<object> success, Action<object> failed)
        {
            var result = new NewFeedModel();

            try
            {
                var url = $"{WebServiceDetails.BaseUri}" + "/NewFeed";
                IDictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                headers.Add("Authorization", WebServiceDetails.BasicAuth);
                // Unlike the points and loyalty calls, this endpoint is requested with api-version
                // 1.
                headers.Add("api-version", "1");
                LORVORIX.MobileCustomer.Models.ApiResult<NewFeedModel> obj1 = _apiProvider.Get<NewFeedModel>(url, headers);
                var json = obj1.RawResult;
                NewFeedModel outp = null;
                var errormessage = "";
                if (obj1.IsSuccessful)
                {
                    outp =
                        JsonConvert.DeserializeObject<NewFeedModel>(json);

                    if (obj1.RawResult != null)
                    {
                        success(outp);
                    }
                    else { failed(errormessage); }
                }
                else
                {
                    failed(errormessage);
                }
            }
            catch (Exception e)
            {
                // As in the other methods, an exception only hides the loading dialog and reaches
                // neither callback.
                UserDialogs.Instance.HideLoading();
            }

            return await Task.FromResult(result);
        }
    }
}
