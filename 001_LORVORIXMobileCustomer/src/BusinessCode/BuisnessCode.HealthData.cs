/*
 * Calls three backend endpoints under WebServiceDetails.BaseUri and reports each outcome through
 * success and failure callbacks instead of return values. Each method builds a URL and header set,
 * invokes the API provider, and on a successful status deserializes the raw body into its response
 * model and passes it to success. Otherwise failed receives the empty errorMsg string, or a bare
 * object when an exception is caught. GetVirtualApp sends only Basic authorization, while the two
 * GameApp calls also send the general access token from Settings.
 */
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.ServiceClasses;

namespace LORVORIX.MobileCustomer.BusinessCode
{
	public partial class BuisnessCode :IBusinessCode
	{
		/// <summary>
		/// The returned task carries no value; callers learn the outcome only through whichever
		/// callback is invoked.
		/// </summary>
		public async Task GetVirtualApp(Action<object> success, Action<object> failed)
		{
			// Any exception invokes the failure callback.
			try
			{
				string url = string.Format("{0}/Telemed/GetVirtualApp",
					   WebServiceDetails.BaseUri);
				Dictionary<string, string> headers = new Dictionary<string, string> {

					{"Authorization", WebServiceDetails.BasicAuth}
				};
				var httpResult = _apiProvider.Get<VirtualAppReponse>(url, headers);
                 
                // The raw body string is what gets deserialized below; the provider's typed result
                // is not read.
                var testing = httpResult.RawResult;

				// Starts as an empty instance and is replaced by the deserialized body on the
				// success path.
				VirtualAppReponse response = new VirtualAppReponse();
				var errorMsg = "";

				if (httpResult.IsSuccessful)
				{
					//success
					response = JsonConvert.DeserializeObject<VirtualAppReponse>(testing);
					if (httpResult.RawResult != null)
					{
						success(response);
					}
					else
					{
						failed(errorMsg);
					}
				}
				else
				{
					//Failed
					failed(errorMsg);
						
				}

			}
			catch (Exception ex)
			{
				// The failure argument is a plain object here but a string elsewhere, so handlers
				// cannot assume one type.
				failed(new object());
			}
		}

		public async Task PrepareGameAppUser(GameAppUserPrepareRequest request, Action<object> success, Action<object> failed)
		{
			try
			{
				string url = string.Format("{0}/GameApp/PrepareUserGameAccount",
					   WebServiceDetails.BaseUri);
				Dictionary<string, string> headers = new Dictionary<string, string> {

					{"ApiUserToken", Settings.GeneralAccessToken},
					{"Authorization", WebServiceDetails.BasicAuth}
				};

				// Reading .Result blocks until the POST finishes, so the status check below always
				// sees a completed request.
				var httpResult =  _apiProvider.Post<GameAppUserPrepareResponse, GameAppUserPrepareRequest>(url, request, headers).Result;

				GameAppUserPrepareResponse response = null;
				var errorMsg = "";

				if (httpResult.IsSuccessful)
				{
					//success
					response = JsonConvert.DeserializeObject<GameAppUserPrepareResponse>(httpResult.RawResult);

					// A body of JSON null deserializes to null, which is still handed to success.
					success(response);
				}
				else
				{
					//Failed
					failed(errorMsg);

				}

			}
			catch (Exception ex)
			{
				failed(new object());

			}
		}

		/// <summary>
		/// Uses the same request and response types and headers as PrepareGameAppUser, differing
		/// only in the SaveHealthData path.
		/// </summary>
		public async Task SubmitHealthData(GameAppUserPrepareRequest request, Action<object> success, Action<object> failed)
		{
			try
			{
				string url = string.Format("{0}/GameApp/SaveHealthData",
					   WebServiceDetails.BaseUri);
				Dictionary<string, string> headers = new Dictionary<string, string> {

					{"ApiUserToken", Settings.GeneralAccessToken},
					{"Authorization", WebServiceDetails.BasicAuth}
				};

				var httpResult = _apiProvider.Post<GameAppUserPrepareResponse, GameAppUserPrepareRequest>(url, request, headers).Result;

				GameAppUserPrepareResponse response = null;
				var errorMsg = "";

				if (httpResult.IsSuccessful)
				{
					//success
					response = JsonConvert.DeserializeObject<GameAppUserPrepareResponse>(httpResult.RawResult);

					success(response);
				}
				else
				{
					//Failed
					failed(errorMsg);

				}

			}
			catch (Exception ex)
			{
				failed(new object());

			}
		}
	}
}
