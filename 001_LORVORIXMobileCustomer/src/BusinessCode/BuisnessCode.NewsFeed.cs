/*
 * Calls the news-feed endpoints of a web service to fetch lists of articles, videos and podcasts,
 * fetch single items by ID, and record a view of an article or video. Each fetch method builds its
 * URL from WebServiceDetails.BaseUri, adds the user token, basic auth and api-version headers, and
 * runs a synchronous Get through the injected _apiProvider. It then parses RawResult with Json.NET
 * and passes the object to the success callback, or calls failed with an empty string. The
 * view-recording methods build their own RestClient and await a PATCH instead. Results reach
 * callers only through the callbacks; the returned task holds a newly constructed response object
 * that these methods never fill.
 */
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ServiceClasses;
using LORVORIX.MobileCustomer.ServiceProviders;
using GalaSoft.MvvmLight.Views;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.Settings.Abstractions;
using Rg.Plugins.Popup.Services;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Xamarin.Auth;
using Xamarin.Forms;
using static RestSharp.Method;
using IApiProvider = LORVORIX.MobileCustomer.ServiceProviders.IApiProvider;

namespace LORVORIX.MobileCustomer.BusinessCode
{
    public partial class BuisnessCode :IBusinessCode
    {
        /// <summary>
        /// Fetches the article list. Nothing in the body is awaited, so the whole request runs
        /// synchronously on the caller's thread before the task is returned, and both callbacks are
        /// invoked on that thread.
        /// </summary>
        public async Task<ArticlesResponse> GetNewFeedArticlesApi(Action<object> success, Action<object> failed)
        {
            // Returned unchanged on every path, including after an exception, so callers must read
            // the data from the success callback rather than the task result.
            var resmodel = new ArticlesResponse();
            try
            {
                var apiurl = string.Format("{0}/NewFeed/GetArticles", WebServiceDetails.BaseUri);
                Dictionary<string, string> headers = new Dictionary<string, string>();
                {
                    // Adding the Get headers
                    headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                    // The server sees two credentials: the per-user token from Settings and the
                    // shared basic-auth value from WebServiceDetails.
                    headers.Add("Authorization", WebServiceDetails.BasicAuth);
                    // The same api-version value of "1" is sent by every method here, including
                    // the PATCH calls.
                    headers.Add("api-version", "1");
                };
                // The typed Get is used only for its status and RawResult; the body is
                // deserialized again below from the raw string.
                var responseObject = this._apiProvider.Get<ArticlesResponse>(apiurl, headers);
                var responsestring = responseObject.RawResult;
                ArticlesResponse response = null;
                if (responseObject.IsSuccessful)
                {
                    response = JsonConvert.DeserializeObject<ArticlesResponse>(responsestring);
                    // success fires only when the call succeeded and RawResult is non-null; a
                    // non-successful status and a null body both end in failed("").
                    if (responseObject.RawResult != null)
                    {
                        success(response);
                    }
                    else
                        failed("");
                }
                else
                    failed("");
            }
            catch (Exception)
            {

                // Exceptions from the Get, the deserialization or either callback land here. The
                // only action is hiding the loading dialog, so a caller waiting for a callback
                // receives none if the throw came before one ran.
                UserDialogs.Instance.HideLoading();
            }


            return resmodel;
        }

        /// <summary>
        /// Same flow as the article list, against GetVideos and deserialized as VideosResponse.
        /// </summary>
        public async Task<VideosResponse> GetNewFeedVideosApi(Action<object> success, Action<object> failed)
        {
            var resmodel = new VideosResponse();
            try
            {
                var apiurl = string.Format("{0}/NewFeed/GetVideos", WebServiceDetails.BaseUri);
                Dictionary<string, string> headers = new Dictionary<string, string>();
                {
                    // Adding the Get headers
                    headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                    headers.Add("Authorization", WebServiceDetails.BasicAuth);
                    headers.Add("api-version", "1");
                };
                var responseObject = this._apiProvider.Get<VideosResponse>(apiurl, headers);
                var responsestring = responseObject.RawResult;
                VideosResponse response = null;
                if (responseObject.IsSuccessful)
                {
                    response = JsonConvert.DeserializeObject<VideosResponse>(responsestring);
                    if (responseObject.RawResult != null)
                    {
                        success(response);
                    }
                    else
                        failed("");
                }
                else
                    failed("");
            }
            catch (Exception)
            {

                UserDialogs.Instance.HideLoading();
            }


            return resmodel;
        }

        /// <summary>
        /// Same flow again for the podcast list, parsed as PodcastsResponse.
        /// </summary>
        public async Task<PodcastsResponse> GetNewFeedPodcastsApi(Action<object> success, Action<object> failed)
        {
            var resmodel = new PodcastsResponse();
            try
            {
                var apiurl = string.Format("{0}/NewFeed/GetPodcasts", WebServiceDetails.BaseUri);
                Dictionary<string, string> headers = new Dictionary<string, string>();
                {
                    // Adding the Get headers
                    headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                    headers.Add("Authorization", WebServiceDetails.BasicAuth);
                    headers.Add("api-version", "1");
                };
                var responseObject = this._apiProvider.Get<PodcastsResponse>(apiurl, headers);
                var responsestring = responseObject.RawResult;
                PodcastsResponse response = null;
                if (responseObject.IsSuccessful)
                {
                    response = JsonConvert.DeserializeObject<PodcastsResponse>(responsestring);
                    if (responseObject.RawResult != null)
                    {
                        success(response);
                    }
                    else
                        failed("");
                }
                else
                    failed("");
            }
            catch (Exception)
            {

                UserDialogs.Instance.HideLoading();
            }


            return resmodel;
        }

        /// <summary>
        /// Fetches one article. The ID is appended to the path as a query value without escaping.
        /// </summary>
        public async Task<AnArticleResponse> GetNewFeedArticleByIDApi(string ID,Action<object> success, Action<object> failed)
        {
            var resmodel = new AnArticleResponse();
            try
            {
                var apiurl = string.Format("{0}/NewFeed/GetArticleByID?ID="+ID, WebServiceDetails.BaseUri);
                Dictionary<string, string> headers = new Dictionary<string, string>();
                {
                    // Adding the Get headers
                    headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                    headers.Add("Authorization", WebServiceDetails.BasicAuth);
                    headers.Add("api-version", "1");
                };
                var responseObject = this._apiProvider.Get<AnArticleResponse>(apiurl, headers);
                var responsestring = responseObject.RawResult;
                AnArticleResponse response = null;
                if (responseObject.IsSuccessful)
                {
                    response = JsonConvert.DeserializeObject<AnArticleResponse>(responsestring);
                    if (responseObject.RawResult != null)
                    {
                        success(response);
                    }
                    else
                        failed("");
                }
                else
                    failed("");
            }
            catch (Exception)
            {

                UserDialogs.Instance.HideLoading();
            }


            return resmodel;
        }

        /// <summary>
        /// Fetches one video by ID. The success callback receives an AMediaResponse rather than a
        /// video-specific type.
        /// </summary>
        public async Task<AMediaResponse> GetNewFeedVideoByIDApi(string ID, Action<object> success, Action<object> failed)
        {
            var resmodel = new AMediaResponse();
            try
            {
                var apiurl = string.Format("{0}/NewFeed/GetVideoByID?ID=" + ID, WebServiceDetails.BaseUri);
                Dictionary<string, string> headers = new Dictionary<string, string>();
                {
                    // Adding the Get headers
                    headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                    headers.Add("Authorization", WebServiceDetails.BasicAuth);
                    headers.Add("api-version", "1");
                };
                var responseObject = this._apiProvider.Get<AMediaResponse>(apiurl, headers);
                var responsestring = responseObject.RawResult;
                AMediaResponse response = null;
                if (responseObject.IsSuccessful)
                {
                    response = JsonConvert.DeserializeObject<AMediaResponse>(responsestring);
                    if (responseObject.RawResult != null)
                    {
                        success(response);
                    }
                    else
                        failed("");
                }
                else
                    failed("");
            }
            catch (Exception)
            {

                UserDialogs.Instance.HideLoading();
            }


            return resmodel;
        }

        /// <summary>
        /// Podcasts share AMediaResponse with videos, so the same parsing and handling code applies
        /// to both single-item results.
        /// </summary>
        public async Task<AMediaResponse> GetNewFeedPodcastByIDApi(string ID, Action<object> success, Action<object> failed)
        {
            var resmodel = new AMediaResponse();
            try
            {
                var apiurl = string.Format("{0}/NewFeed/GetPodcastByID?ID=" + ID, WebServiceDetails.BaseUri);
                Dictionary<string, string> headers = new Dictionary<string, string>();
                {
                    // Adding the Get headers
                    headers.Add("ApiUserToken", Settings.GeneralAccessToken);
                    headers.Add("Authorization", WebServiceDetails.BasicAuth);
                    headers.Add("api-version", "1");
                };
                var responseObject = this._apiProvider.Get<AMediaResponse>(apiurl, headers);
                var responsestring = responseObject.RawResult;
                AMediaResponse response = null;
                if (responseObject.IsSuccessful)
                {
                    response = JsonConvert.DeserializeObject<AMediaResponse>(responsestring);
                    if (responseObject.RawResult != null)
                    {
                        success(response);
                    }
                    else
                        failed("");
                }
                else
                    failed("");
            }
            catch (Exception)
            {

                UserDialogs.Instance.HideLoading();
            }


            return resmodel;
        }

        /// <summary>
        /// Records a view of an article. Unlike the fetch methods, it creates a new RestClient for
        /// each call and actually awaits the network request.
        /// </summary>
        public async Task<AMediaResponse> NewFeedAddViewArticleByIDApi(string ID, Action<object> success, Action<object> failed)
        {
            var resmodel = new AMediaResponse();
            
            try
            {
                // The full URL, including the ID query, is the client's base URL, and the request
                // itself carries no resource path.
                var VATHostClient = new RestClient(String.Format("{0}/NewFeed/AddViewArticleByID?ID=" + ID, WebServiceDetails.BaseUri));

                // PATCH comes from the static import of RestSharp.Method.
                var request = new RestRequest(PATCH);
                request.RequestFormat = DataFormat.Json;

                request.AddHeader("Content-Type", "application/json");
                request.AddHeader("api-version", "1");
                request.AddHeader("Authorization", WebServiceDetails.BasicAuth);
                request.AddHeader("ApiUserToken", Settings.GeneralAccessToken);
                // In RestSharp, AddHeader stores headers in Parameters, so this clear drops the
                // four headers added above. Only Authorization is then re-added, as an HttpHeader
                // parameter.
                request.Parameters.Clear();
                request.AddParameter("Authorization", WebServiceDetails.BasicAuth, ParameterType.HttpHeader);

                // exMsg is never assigned again, so failed always receives an empty string,
                // matching the fetch methods.
                var exMsg = "";
             
                    // ExecuteTaskAsync completes with a response object for HTTP error statuses,
                    // so those arrive at the IsSuccessful check rather than the catch.
                    var response = await VATHostClient.ExecuteTaskAsync(request);
                    AMediaResponse vATResCopy = null;
                    // IsSuccessful needs a completed transport and a 2xx status. On success the
                    // body is parsed as AMediaResponse and passed on; an empty body parses to null
                    // and success receives null.
                    if (response.IsSuccessful)
                    {
                    vATResCopy = JsonConvert.DeserializeObject<AMediaResponse>(response.Content);
                        success(vATResCopy);
                }
                    else
                    {
                        failed(exMsg);
                    }
             

            }

            catch (System.Exception)
            {
                // As in the fetch methods, any throw here, including one from a callback, only
                // hides the loading dialog and reports nothing through the callbacks.
                UserDialogs.Instance.HideLoading();
            }
            return resmodel;
        }

        /// <summary>
        /// Records a view of a video. It mirrors the article version step for step, differing only
        /// in the AddViewVideoByID endpoint.
        /// </summary>
        public async Task<AMediaResponse> NewFeedAddViewVideoByIDApi(string ID, Action<object> success, Action<object> failed)
        {
            var resmodel = new AMediaResponse();

            try
            {
                var VATHostClient = new RestClient(String.Format("{0}/NewFeed/AddViewVideoByID?ID=" + ID, WebServiceDetails.BaseUri));

                var request = new RestRequest(PATCH);
                request.RequestFormat = DataFormat.Json;

                request.AddHeader("Content-Type", "application/json");
                request.AddHeader("api-version", "1");
                request.AddHeader("Authorization", WebServiceDetails.BasicAuth);
                request.AddHeader("ApiUserToken", Settings.GeneralAccessToken);
                // Clearing the parameters here likewise leaves Authorization as the only header
                // the request carries.
                request.Parameters.Clear();
                request.AddParameter("Authorization", WebServiceDetails.BasicAuth, ParameterType.HttpHeader);

                var exMsg = "";

                var response = await VATHostClient.ExecuteTaskAsync(request);
                AMediaResponse vATResCopy = null;
                if (response.IsSuccessful)
                {
                    // The body is parsed as AMediaResponse, the same type used for single videos
                    // and podcasts.
                    vATResCopy = JsonConvert.DeserializeObject<AMediaResponse>(response.Content);
                    success(vATResCopy);
                }
                else
                {
                    // A non-2xx status sends the unchanged empty exMsg to failed.
                    failed(exMsg);
                }


            }

            catch (System.Exception)
            {
                UserDialogs.Instance.HideLoading();
            }
            return resmodel;
        }
    }
}
