/*
 * Asks a server-side procedure for the current member's rank of a given type within one app.
 * retrieve stores the app id, rank type and callback, then runs startRetrieve directly, or hands
 * it to ServiceInit.login when no session exists. startRetrieve POSTs a JSON params array built by
 * string concatenation, and checkRankCallback reads the first returned row and reports only its
 * rank string. Every path replaces result, sets requestCompleted and queues the callback on
 * DrabeRa.ExecuteOnMainThread.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using RestSharp;


namespace SelviNia
{
	public class RetrieveRankValue {
		public DrabeRa parent;

		public string appId;
		/// <summary>
		/// Forwarded as is, as the rankType procedure parameter.
		/// </summary>
		public string rankType;

		public AAResult result;
		public bool   requestCompleted;
		private DrabeRaDelegate callbackFunction;

		public RetrieveRankValue()
		{
		}

		/// <summary>
		/// Fields are filled before the session check because startRetrieve may only run after
		/// login finishes.
		/// </summary>
		public void retrieve(string appIdInput,string rankTypeInput, DrabeRaDelegate cbf)
		{
			callbackFunction = cbf;
			appId = appIdInput;
			rankType = rankTypeInput;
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
			// Rechecked because this is also login's continuation; loginResult is not inspected.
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
				// The body carries the member id as memberaaid, so without a non-empty id the call
				// fails locally and no request is sent.
				if(ServiceInit.member != null && ServiceInit.member.aaid != null && ServiceInit.member.aaid.Length > 0)
				{
					Debug.Log("1");
					String serviceURL = "/_proc/SP_AM_RetrieveRank?wrapper=record";
					object[] theRequest = RequestService.serveRequest(serviceURL, Method.POST);
					RestClient client = (RestClient) theRequest [0];
					RestRequest request = (RestRequest) theRequest [1];
					// Builds {"params":[...]} with three IN parameters in the order rankType, app,
					// memberaaid. Each value goes through escapeJsonValue so quotes cannot end the
					// string literal early.
					String dataBody = "{\"params\":[{\"name\":\"rankType\",\"param_type\":\"IN\",\"value\":\""+escapeJsonValue(rankType)+"\"},"
						+"{\"name\":\"app\",\"param_type\":\"IN\",\"value\":\""+escapeJsonValue(appId)+"\"},"
						+"{\"name\":\"memberaaid\",\"param_type\":\"IN\",\"value\":\""+escapeJsonValue(ServiceInit.member.aaid)+"\"}";


					// Closes the array and the object opened at the start; the last parameter
					// carries no trailing comma, so the array stays valid.
					dataBody += "]}";

					Debug.Log(dataBody);


					request.AddParameter("application/json", dataBody, ParameterType.RequestBody);
					client.ExecuteAsync(request, response => {
						checkRankCallback(response);
					});
				}
				else
				{
					result = new AAResult();
					result.value.Add("Status", "Failed");
					result.value.Add("Error", "Error: No valid user information in current session");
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

		public void checkRankCallback(IRestResponse response)
		{
			try
			{
				// The raw body is logged before the status check, so failed replies are logged as
				// well.
				Debug.Log("2"+response.Content);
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
				RecordMemberRankValue arsp = deserial.Deserialize<RecordMemberRankValue>(response);

				MemberRankValue found = null;
				if (arsp != null && arsp.record  != null && arsp.record.Count > 0) {
					// Only the first row counts, and only its rank string is returned under
					// MemberRank.
					found = arsp.record [0];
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
					result.value.Add("MemberRank", found.rank);

					requestCompleted = true;
					DrabeRa.ExecuteOnMainThread.Enqueue(() => {
						callbackFunction(result); 
					});
				}
			}	
			catch(Exception e)
			{
				Debug.Log("5");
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
		/// Backslashes are escaped before quotes; in the other order the backslash added for each
		/// quote would be doubled again. Example: a"b\ becomes a\"b\\. Null is returned as null,
		/// which string concatenation renders as an empty value.
		/// </summary>
		private static string escapeJsonValue(string input)
		{
			if(input == null)
				return input;
			return input.Replace("\\", "\\\\").Replace("\"", "\\\"");
		}

	}

}
