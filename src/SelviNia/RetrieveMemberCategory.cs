/*
 * Reads the member's category rows in up to three hops. retrieve logs in through ServiceInit when
 * there is no session yet, and otherwise goes straight to startRetrieve. startRetrieve sends a
 * filtered GET, and checkCategoryCallback reads the reply on RestSharp's thread. Every outcome,
 * including exceptions, goes through a path that queues callbackFunction on
 * DrabeRa.ExecuteOnMainThread, so the caller gets its result on the main thread. Each instance
 * holds one callback, so each request needs its own instance.
 */
using System;
using UnityEngine;
using RestSharp;

namespace SelviNia
{
	/// <summary>
	/// Fetches the current member's category rows of an app. Success carries the whole
	/// RecordMemberCategory under "MemberCategory"; no rows is Failed with "No record found for this
	/// member", which the game takes as "submit what is unlocked here".
	/// </summary>
	public class RetrieveMemberCategory {
		public DrabeRa parent;

		public string appId;

		/// <summary>
		/// result and requestCompleted are set on the response thread just before the callback is
		/// queued.
		/// </summary>
		public AAResult result;
		public bool   requestCompleted;
		private DrabeRaDelegate callbackFunction;

		public RetrieveMemberCategory()
		{
		}

		public void retrieve(string appIdInput, DrabeRaDelegate cbf)
		{
			callbackFunction = cbf;
			appId = appIdInput;
			try
			{
				if(ServiceInit.session == null)
				{
					ServiceInit init = new ServiceInit();
					// startRetrieve is the login callback. It ignores the login result and checks
					// ServiceInit.session itself, so a failed login ends in "Session not
					// initiated".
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
				fail("Error:"+e.StackTrace);
			}

		}

		public void startRetrieve(AAResult loginResult)
		{
			if(ServiceInit.session == null)
			{
				fail("Error: Session not initiated");
				return;
			}
			try
			{
				if(ServiceInit.member != null && ServiceInit.member.aaid != null && ServiceInit.member.aaid.Length > 0)
				{
					// For appId wheelgame and aaid A1, the decoded filter reads appid="wheelgame"
					// AND aaid="A1".
					String serviceURL = "/member_category?filter=appid%3D%22"+escapeFilterValue(appId)+"%22%20AND%20aaid%3D%22"+escapeFilterValue(ServiceInit.member.aaid)+"%22";
					object[] theRequest = RequestService.serveRequest(serviceURL, Method.GET);
					RestClient client = (RestClient) theRequest [0];
					RestRequest request = (RestRequest) theRequest [1];
					client.ExecuteAsync(request, response => {
						checkCategoryCallback(response);
					});
				}
				else
				{
					fail("Error: No valid user information in current session");
				}
			}	
			catch(Exception e)
			{
				Debug.Log(e.StackTrace);
				fail("Error:"+e.StackTrace);
			}
		}

		public void checkCategoryCallback(IRestResponse response)
		{
			try
			{
				if (response.StatusCode != System.Net.HttpStatusCode.OK) 
				{
					// For transport failures such as a timeout, RestSharp fills ErrorMessage.
					// Otherwise the HTTP status text is reported.
					fail(response.ErrorMessage ?? response.StatusDescription);
					return;
				}

				var deserial = new RestSharp.Deserializers.JsonDeserializer();  
				RecordMemberCategory arsp = deserial.Deserialize<RecordMemberCategory>(response);

				// A reply that deserializes to nothing and an empty record list both take this
				// branch.
				if (arsp == null || arsp.record == null || arsp.record.Count == 0) {
					fail("No record found for this member");
				} else {
					result = new AAResult();
					result.value.Add("Status", "Success");
					result.value.Add("MemberCategory", arsp);
					requestCompleted = true;
					DrabeRa.ExecuteOnMainThread.Enqueue(() => {
						callbackFunction(result); 
					});
				}
			}	
			catch(Exception e)
			{
				Debug.Log(e.StackTrace);
				fail("Error:"+e.StackTrace);
			}
		}

		private void fail(string error)
		{
			result = new AAResult();
			result.value.Add("Status", "Failed");
			result.value.Add("Error", error);
			requestCompleted = true;
			DrabeRa.ExecuteOnMainThread.Enqueue(() => {
				callbackFunction(result); 
			});
		}

		private static string escapeFilterValue(string input)
		{
			if(input == null)
				return "";
			// Quotes are dropped so a value cannot end the filter's quoted string (a"b becomes
			// ab). EscapeDataString then encodes the result, so a space becomes %20.
			return Uri.EscapeDataString(input.Replace("\"", ""));
		}

	}

}
