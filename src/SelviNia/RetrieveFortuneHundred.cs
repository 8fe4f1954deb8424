/*
 * Fetches a capped list of fortune rows for one app; RecordFortuneHundred is the wrapper the JSON
 * deserializer fills from the response's record array. retrieve saves the inputs and either calls
 * startRetrieve or, when there is no session, passes it to ServiceInit.login. startRetrieve issues
 * an asynchronous GET, and checkScoreCallback converts the reply. Each outcome stores an AAResult
 * in result, sets requestCompleted and queues the callback on DrabeRa.ExecuteOnMainThread. Unlike
 * the per-member lookups, this request needs no member id.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using RestSharp;

namespace SelviNia
{
	public class RecordFortuneHundred {
		public RecordFortuneHundred()
		{
		}
		public List<RowFortuneHundred> record{ get; set;}

	}
	public class RetrieveFortuneHundred {
		public DrabeRa parent;

		public string appId;
		/// <summary>
		/// Sent unchanged as the limit query value with no range check, so zero or negative values
		/// reach the server as written.
		/// </summary>
		public int datalimit;

		public AAResult result;
		public bool   requestCompleted;
		private DrabeRaDelegate callbackFunction;

		public RetrieveFortuneHundred()
		{
		}

		/// <summary>
		/// Inputs are stored before the session check since startRetrieve may only run later, after
		/// login.
		/// </summary>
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
			// This method is reached either directly or as login's continuation, so the session is
			// tested again; loginResult is unused.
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
				// With appId quiz and limit 100 this yields
				// /aa_am_fortune100?filter=appid%3D%22quiz%22&limit=100.
				String serviceURL = "/aa_am_fortune100?filter=appid%3D%22"+escapeFilterValue(appId)+"%22&limit="+datalimit;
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
				RecordFortuneHundred arsp = deserial.Deserialize<RecordFortuneHundred>(response);

				List<RowFortuneHundred> found = null;
				// The whole list is returned under key List. A missing or empty array is reported
				// as Failed, with the same message the member lookups use.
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
		/// Strips double quotes so the value cannot close the quoted filter literal, then
		/// percent-encodes; null yields an empty string.
		/// </summary>
		private static string escapeFilterValue(string input)
		{
			if(input == null)
				return "";
			return Uri.EscapeDataString(input.Replace("\"", ""));
		}

	}

}
