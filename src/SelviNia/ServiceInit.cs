/*
 * Holds the session id and member that every request class reads statically. login posts Config's
 * account to /user/session and stores the returned session_id, and member is never assigned in
 * this class. Unlike the request classes, the callback here is called directly, on RestSharp's
 * thread or on the caller's thread when sending throws. Callers that need the main thread queue
 * their own result.
 */
using System;
using UnityEngine;
using RestSharp;
using Newtonsoft.Json.Linq;

namespace SelviNia
{
	/// <summary>
	/// Opens the server session that every request carries, with the account in Config, and holds
	/// the member of this session. A failed login leaves session null and still calls back.
	/// </summary>
	public class ServiceInit
	{
		/// <summary>
		/// This stays null until a login succeeds. Request classes check it to decide whether to
		/// log in first.
		/// </summary>
		public static string session;
		public static Member member;

		private DrabeRaDelegate callbackFunction;

		public ServiceInit()
		{
		}

		public void login(DrabeRaDelegate cbf)
		{
			callbackFunction = cbf;
			try
			{
				IRestClient client = new RestClient(Config.DF_REST_URL);
				RestRequest request = new RestRequest("/user/session", Method.POST);
				// After five seconds without an answer, RestSharp gives a non-OK status, which
				// loginCallback reports as a failure.
				request.Timeout = 5000;
				request.RequestFormat = DataFormat.Json;
				request.AddHeader("Accept", "application/json");
				request.AddHeader("X-DreamFactory-Application-Name", Config.APP_ID);

				Login body = new Login();
				body.email = Config.SESSION_EMAIL;
				body.password = Config.SESSION_PASSWORD;
				request.AddBody(body);

				client.ExecuteAsync(request, response => {
					loginCallback(response);
				});
			}
			catch(Exception e)
			{
				Debug.Log(e.StackTrace);
				// An exception before sending calls back at once on the caller's thread.
				callbackFunction(failed("Error:" + e.Message));
			}
		}

		public void loginCallback(IRestResponse response)
		{
			AAResult result;
			try
			{
				if(response.StatusCode != System.Net.HttpStatusCode.OK)
				{
					Debug.Log("Session login failed " + response.Content);
					result = failed("Error: Session not initiated");
				}
				else
				{
					// A body that is not JSON throws here, and the catch below reports "Session
					// not initiated".
					session = (string)JObject.Parse(response.Content)["session_id"];
					result = new AAResult();
					result.value.Add("Status", "Success");
				}
			}
			catch(Exception e)
			{
				Debug.Log(e.StackTrace);
				result = failed("Error: Session not initiated");
			}
			// The callback gets exactly one call, whether the login succeeded, failed by status,
			// or threw.
			callbackFunction(result);
		}

		private static AAResult failed(string error)
		{
			AAResult result = new AAResult();
			result.value.Add("Status", "Failed");
			result.value.Add("Error", error);
			return result;
		}
	}
}
