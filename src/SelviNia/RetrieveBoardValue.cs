/*
 * Fetches the current member's score row for one app and hands it back through a callback.
 * retrieve stores the callback and app id, then runs startRetrieve directly, or passes it to
 * ServiceInit.login when no session exists. startRetrieve builds a filtered GET and runs it
 * asynchronously, and checkScoreCallback turns the response into an AAResult. On every outcome,
 * success or failure, result and requestCompleted are set and the callback is queued on
 * DrabeRa.ExecuteOnMainThread rather than called from the response handler.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using RestSharp;

namespace SelviNia
{
	public class RetrieveBoardValue {
		public DrabeRa parent;

		public string appId;

		/// <summary>
		/// Last outcome. Each completion replaces it with a new AAResult, so Add never meets a
		/// duplicate key.
		/// </summary>
		public AAResult result;
		/// <summary>
		/// Set to true after result is assigned and before the callback is queued, so a reader that
		/// sees true also finds result filled.
		/// </summary>
		public bool   requestCompleted;
		private DrabeRaDelegate callbackFunction;

		public RetrieveBoardValue()
		{
		}

		/// <summary>
		/// Inputs are stored in fields first because startRetrieve reads them later, possibly only
		/// after login completes.
		/// </summary>
		public void retrieve(string appIdInput, DrabeRaDelegate cbf)
		{
			callbackFunction = cbf;
			appId = appIdInput;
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
			// Checked again because this method is also the continuation handed to login, which
			// may leave the session null; loginResult itself is never read.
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
				// A missing or empty member id fails here without sending any request.
				if(ServiceInit.member != null && ServiceInit.member.aaid != null && ServiceInit.member.aaid.Length > 0)
				{
					// Decodes to filter appid="<app>" AND aaid="<member>"; both values pass
					// through escapeFilterValue so they cannot end the quoted literal.
					String serviceURL = "/aa_am_score?filter=appid%3D%22"+escapeFilterValue(appId)+"%22%20AND%20aaid%3D%22"+escapeFilterValue(ServiceInit.member.aaid)+"%22";
					object[] theRequest = RequestService.serveRequest(serviceURL, Method.GET);
					// The casts rely on serveRequest putting the client at index 0 and the request
					// at index 1.
					RestClient client = (RestClient) theRequest [0];
					RestRequest request = (RestRequest) theRequest [1];
					client.ExecuteAsync(request, response => {
						checkScoreCallback(response);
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

		public void checkScoreCallback(IRestResponse response)
		{
			try
			{
				// Any status other than 200 fails. The error text is the client error message when
				// present, else the HTTP status description.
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
				RecordMemberBoardValue arsp = deserial.Deserialize<RecordMemberBoardValue>(response);

				MemberBoardValue found = null;
				if (arsp != null && arsp.record  != null && arsp.record.Count > 0) {
					// Only the first row is used and any further rows are ignored; a missing or
					// empty record array is reported as Failed.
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
					result.value.Add("MemberScore", found);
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
		/// Drops double quotes, then percent-encodes; for example ab"c d becomes abc%20d, and null
		/// becomes an empty string.
		/// </summary>
		private static string escapeFilterValue(string input)
		{
			if(input == null)
				return "";
			return Uri.EscapeDataString(input.Replace("\"", ""));
		}

	}

}
