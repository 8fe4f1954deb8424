/*
 * Saves the member's category states in one POST. submit stores its inputs and logs in through
 * ServiceInit when there is no session yet. startSubmit builds one MemberCategory row per
 * dictionary entry and sends them together as a record list. Both the success path and fail queue
 * the callback on DrabeRa.ExecuteOnMainThread, so the caller is answered on the main thread.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RestSharp;


namespace SelviNia
{
	/// <summary>
	/// Stores the member's category states, one MemberCategory row per entry of the list
	/// (category name to unlocked value). One request per instance at a time.
	/// </summary>
	public class SubmitMemberCategory {
		public DrabeRa parent;

		public string appId;
		/// <summary>
		/// The caller's dictionary is kept by reference and read only when startSubmit runs, which
		/// may be after a login round trip. Changes the caller makes in between are what gets sent.
		/// </summary>
		public Dictionary<string, string> categories;

		public AAResult result;
		public bool   requestCompleted;
		private DrabeRaDelegate callbackFunction;

		public SubmitMemberCategory()
		{
		}

		public void submit(string appIdInput, Dictionary<string, string> categoriesInput, DrabeRaDelegate cbf)
		{
			callbackFunction = cbf;
			appId = appIdInput;
			categories = categoriesInput;

			try
			{
				if(ServiceInit.session == null)
				{
					ServiceInit init = new ServiceInit();
					// startSubmit is the login callback. It ignores the login result and re-checks
					// ServiceInit.session, so a failed login ends in "Session not initiated".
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
				fail("Error:"+e.StackTrace);
			}

		}

		public void startSubmit(AAResult loginResult)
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
					object[] theRequest = RequestService.serveRequest("/member_category", Method.POST);
					RestClient client = (RestClient) theRequest [0];
					RestRequest request = (RestRequest) theRequest [1];

					RecordMemberCategory body = new RecordMemberCategory();
					body.record = new List<MemberCategory>();
					// An empty dictionary still posts a body with an empty record list. A null
					// dictionary throws here and is reported through fail by the catch.
					foreach(KeyValuePair<string, string> entry in categories)
					{
						MemberCategory row = new MemberCategory();
						row.aaid = ServiceInit.member.aaid;
						row.appid = appId;
						row.category = entry.Key;
						row.unlockedvalue = entry.Value;
						// The timestamp uses the device's local clock, not UTC, in 24-hour form
						// with seconds. Every row of one submit carries nearly the same value.
						row.lastsaved = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
						body.record.Add(row);
					}
					request.AddBody(body);

					client.ExecuteAsync(request, response => {
						submitCategoryCallback(response);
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

		public void submitCategoryCallback(IRestResponse response)
		{
			// Only the status is checked. The reply body is not read, so success carries no saved
			// rows.
			if (response.StatusCode != System.Net.HttpStatusCode.OK) 
			{
				Debug.Log("submitCategoryCallback failed" + response.Content);
				fail(response.ErrorMessage ?? response.StatusDescription);
				return;
			}
			result = new AAResult();
			result.value.Add("Status", "Success");
			requestCompleted = true;
			DrabeRa.ExecuteOnMainThread.Enqueue(() => {
				callbackFunction(result); 
			});
		}

		private void fail(string error)
		{
			result = new AAResult();
			result.value.Add("Status", "Failed");
			result.value.Add("Error", error);
			// requestCompleted is set whether the request succeeded or failed, so it tells only
			// that an answer arrived.
			requestCompleted = true;
			DrabeRa.ExecuteOnMainThread.Enqueue(() => {
				callbackFunction(result); 
			});
		}

	}

}
