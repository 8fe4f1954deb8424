/*
 * Fetches up to a given number of IQ champion rows for one app and delivers them through a
 * callback. retrieve saves the app id, limit and callback, then runs startRetrieve at once, or
 * hands it to ServiceInit.login if there is no session. startRetrieve sends an asynchronous GET to
 * aa_am_iqchampion filtered by app, and checkScoreCallback deserializes the record array into
 * RowIqChampion items. Each path ends by replacing result, setting requestCompleted and queuing
 * the callback on DrabeRa.ExecuteOnMainThread, so caught exceptions become Failed results instead
 * of propagating.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using RestSharp;


namespace SelviNia
{
	public class RetrieveIqChampion {
		public DrabeRa parent;

		public string appId;
		/// <summary>
		/// Passed through as the limit query value without any bounds check.
		/// </summary>
		public int datalimit;

		public AAResult result;
		public bool   requestCompleted;
		private DrabeRaDelegate callbackFunction;

		public RetrieveIqChampion()
		{
		}

		public void retrieve(string appIdInput,int limit, DrabeRaDelegate cbf)
		{
			callbackFunction = cbf;
			appId = appIdInput;
			datalimit = limit;
			try
			{
				if(ServiceInit.session == null)
				{
					ServiceInit init = new ServiceInit();
					init.login(startRetrieve);
				}
				else
				{
					startRetrieve(null);
				}

			}	
			catch(Exception e)
			{
				Debug.Log(e.StackTrace);
				result = new AAResult();
				result.value.Add("Status", "Failed");
				result.value.Add("Error", "Error:"+e.StackTrace);
				requestCompleted = true;
				DrabeRa.ExecuteOnMainThread.Enqueue(() => {
					callbackFunction(result); 
				});
			}

		}
		/* 
		Success: Status:"Success", plus other data
		Failed: Status:"Failed", Error:"Msg of Faillure"
		*/
		public void startRetrieve(AAResult loginResult)
		{
			// Tested again because login may call this method without having created a session;
			// the loginResult argument is ignored.
			if(ServiceInit.session == null)
			{
				result = new AAResult();
				result.value.Add("Status", "Failed");
				result.value.Add("Error", "Error: Session not initiated");
				requestCompleted = true;
				DrabeRa.ExecuteOnMainThread.Enqueue(() => {
					callbackFunction(result); 
				});
				return;
			}
			try
			{
				// Example: appId a"b with limit 10 gives filter=appid%3D%22ab%22&limit=10, since
				// the quote is stripped before encoding.
				String serviceURL = "/aa_am_iqchampion?filter=appid%3D%22"+escapeFilterValue(appId)+"%22&limit="+datalimit;
				object[] theRequest = RequestService.serveRequest(serviceURL, Method.GET);
				RestClient client = (RestClient) theRequest [0];
				RestRequest request = (RestRequest) theRequest [1];
				client.ExecuteAsync(request, response => {
					checkScoreCallback(response);
				});

			}	
			catch(Exception e)
			{
				Debug.Log(e.StackTrace);
				result = new AAResult();
				result.value.Add("Status", "Failed");
				result.value.Add("Error", "Error:"+e.StackTrace);
				requestCompleted = true;
				DrabeRa.ExecuteOnMainThread.Enqueue(() => {
					callbackFunction(result); 
				});
			}
		}

		public void checkScoreCallback(IRestResponse response)
		{
			try
			{
				// Non-200 replies fail with the client error message, or with the status
				// description when that message is null.
				if (response.StatusCode != System.Net.HttpStatusCode.OK) 
				{
					result = new AAResult();
					result.value.Add("Status", "Failed");
					result.value.Add("Error", response.ErrorMessage ?? response.StatusDescription);
					requestCompleted = true;
					DrabeRa.ExecuteOnMainThread.Enqueue(() => {
						callbackFunction(result); 
					});
					return;
				}

				var deserial = new RestSharp.Deserializers.JsonDeserializer();  
				RecordIqChampion arsp = deserial.Deserialize<RecordIqChampion>(response);

				List<RowIqChampion> found = null;
				// On success the full deserialized list is stored under List; an absent or empty
				// array yields Failed.
				if (arsp != null && arsp.record  != null && arsp.record.Count > 0) {
					found = arsp.record;
				}
				if (found == null) {
					result = new AAResult();
					result.value.Add("Status", "Failed");
					result.value.Add("Error", "No record found for this member");
					requestCompleted = true;
					DrabeRa.ExecuteOnMainThread.Enqueue(() => {
						callbackFunction(result); 
					});
				} else {
					result = new AAResult();
					result.value.Add("Status", "Success");
					result.value.Add("List", found);
					requestCompleted = true;
					DrabeRa.ExecuteOnMainThread.Enqueue(() => {
						callbackFunction(result); 
					});
				}

			}	
			catch(Exception e)
			{
				Debug.Log(e.StackTrace);
				result = new AAResult();
				result.value.Add("Status", "Failed");
				result.value.Add("Error", "Error:"+e.StackTrace);
				requestCompleted = true;
				DrabeRa.ExecuteOnMainThread.Enqueue(() => {
					callbackFunction(result); 
				});
			}
		}

		/// <summary>
		/// Removes double quotes, then percent-encodes the rest; a null value becomes an empty
		/// string.
		/// </summary>
		private static string escapeFilterValue(string input)
		{
			if(input == null)
				return "";
			return Uri.EscapeDataString(input.Replace("\"", ""));
		}

	}

}
