/*
 * Creates or updates the current member's score record for one app through a server-side procedure
 * and reports the outcome through a callback. submit copies the app id, the five score values and
 * the callback into fields, then runs startSubmit directly, or hands it to ServiceInit.login when
 * there is no session. startSubmit POSTs a JSON params array, and submitScoreCallback judges
 * success by HTTP status alone. Every path replaces result, sets requestCompleted and queues the
 * callback on DrabeRa.ExecuteOnMainThread.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using RestSharp;


namespace SelviNia
{
	public class SubmitBoardValue {
		public DrabeRa parent;

		public string appId;
		/// <summary>
		/// Score values are kept as strings. startSubmit sends a null value as JSON null rather
		/// than as a quoted string.
		/// </summary>
		public string accumulatedCoins;

		public string iqpoints;
		public string gamePlayed;
		public string winningStreak;

		public string shield;

		public AAResult result;
		public bool   requestCompleted;
		private DrabeRaDelegate callbackFunction;

		public SubmitBoardValue()
		{
		}

		/// <summary>
		/// Inputs go into fields first because startSubmit reads them and may only run after login
		/// completes.
		/// </summary>
		public void submit(string appIdInput,string accumulatedCoinsInput, string iqpointsInput, string gamePlayedInput, string winningStreakInput, string shieldInput, DrabeRaDelegate cbf)
		{
			callbackFunction = cbf;
			appId = appIdInput;
			accumulatedCoins = accumulatedCoinsInput;
			iqpoints = iqpointsInput;
			gamePlayed = gamePlayedInput;
			winningStreak = winningStreakInput;
			shield = shieldInput;

			try
			{
				if(ServiceInit.session == null)
				{
					ServiceInit init = new ServiceInit();
					init.login(startSubmit);
				}
				else
				{
					startSubmit(null);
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

		public void startSubmit(AAResult loginResult)
		{
			// Rechecked because login may invoke this continuation without a session; loginResult
			// is not read.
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
				// Without a member id no request is made, and the callback receives a Failed
				// result.
				if(ServiceInit.member != null && ServiceInit.member.aaid != null && ServiceInit.member.aaid.Length > 0)
				{
					Debug.Log("startSubmit");
					String serviceURL = "/_proc/SP_AM_CreateOrUpdateScore?wrapper=record";
					object[] theRequest = RequestService.serveRequest(serviceURL, Method.POST);
					RestClient client = (RestClient) theRequest [0];
					RestRequest request = (RestRequest) theRequest [1];

					// Starts the body with appid and aaid, each followed by a comma because the
					// five score parameters always follow.
					String dataBody = "{\"params\":[{\"name\":\"appid\",\"param_type\":\"IN\",\"value\":\""+escapeJsonValue(appId)+"\"},"
						+"{\"name\":\"aaid\",\"param_type\":\"IN\",\"value\":\""+escapeJsonValue(ServiceInit.member.aaid)+"\"},";

					// Each optional value becomes either a quoted escaped string or a bare JSON
					// null. Example: coins "120" is sent as value "120", and a null coins as value
					// null.
					if(accumulatedCoins != null)
						dataBody = dataBody + "{\"name\":\"coins\",\"param_type\":\"IN\",\"value\":\""+escapeJsonValue(accumulatedCoins)+"\"},";
					else
						dataBody =dataBody + "{\"name\":\"coins\",\"param_type\":\"IN\",\"value\": null},";
					if(iqpoints != null)
						dataBody = dataBody + "{\"name\":\"iqpoints\",\"param_type\":\"IN\",\"value\":\""+escapeJsonValue(iqpoints)+"\"},";
					else
						dataBody = dataBody + "{\"name\":\"iqpoints\",\"param_type\":\"IN\",\"value\": null},";
					if(gamePlayed != null)
						dataBody = dataBody + "{\"name\":\"gamePlayed\",\"param_type\":\"IN\",\"value\":\""+escapeJsonValue(gamePlayed)+"\"},";
					else
						dataBody = dataBody + "{\"name\":\"gamePlayed\",\"param_type\":\"IN\",\"value\": null},";
					if(winningStreak != null)
						dataBody = dataBody + "{\"name\":\"winningStreak\",\"param_type\":\"IN\",\"value\":\""+escapeJsonValue(winningStreak)+"\"},";
					else
						dataBody = dataBody + "{\"name\":\"winningStreak\",\"param_type\":\"IN\",\"value\": null},";
					// shield is the last parameter, so neither branch adds a trailing comma before
					// the array is closed.
					if(shield != null)
						dataBody = dataBody + "{\"name\":\"shield\",\"param_type\":\"IN\",\"value\":\""+escapeJsonValue(shield)+"\"}";
					else
						dataBody = dataBody + "{\"name\":\"shield\",\"param_type\":\"IN\",\"value\": null}";

					// Even with all five score values null the body stays valid: seven params,
					// closed by ]}.
					dataBody += "]}";

					request.AddParameter("application/json", dataBody, ParameterType.RequestBody);

					client.ExecuteAsync(request, response => {
						submitScoreCallback(response);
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
					return;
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

		public void submitScoreCallback(IRestResponse response)
		{
			try
			{
				// Any non-200 reply fails. The body is logged, and the error text is the client
				// message or else the status description.
				if (response.StatusCode != System.Net.HttpStatusCode.OK) 
				{
					Debug.Log("submitScoreCallback failed");
					Debug.Log("submitScoreCallback failed" + response.Content);
					result = new AAResult();
					result.value.Add("Status", "Failed");
					result.value.Add("Error", response.ErrorMessage ?? response.StatusDescription);
					requestCompleted = true;
					DrabeRa.ExecuteOnMainThread.Enqueue(() => {
						callbackFunction(result); 
					});
					return;
				}

				// A 200 reply counts as success without the body being read, and result carries
				// only Status.
				result = new AAResult();
				result.value.Add("Status", "Success");
				requestCompleted = true;
				DrabeRa.ExecuteOnMainThread.Enqueue(() => {
					callbackFunction(result); 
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

		/// <summary>
		/// Backslashes are doubled before quotes are escaped, so the backslashes added for quotes
		/// are not doubled again: a"b\ becomes a\"b\\. Null is returned unchanged.
		/// </summary>
		private static string escapeJsonValue(string input)
		{
			if(input == null)
				return input;
			return input.Replace("\\", "\\\\").Replace("\"", "\\\"");
		}

	}

}
