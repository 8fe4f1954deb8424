using UnityEngine;
using System;
using RestSharp;
using RestSharp.Deserializers;
using RestSharp.Extensions;

namespace SelviNia
{
	public class MemberLogin
	{
		public DrabeRa parent;
		public AAResult result;
		public bool requestCompleted;
		DrabeRaDelegate callbackFunction;
		String deviceId;
		String email;
		String pwd;
		public String appid;
		public String aaid;
		public String MEMBER_SOURCE_STR = "AA";

		public MemberLogin()
		{

		}
        
		public void login(String emailInput, String pwdInput, DrabeRaDelegate cbf)
		{
			callbackFunction = cbf;
			this.email = emailInput;
			this.pwd = pwdInput;

			try
			{
				deviceId = SystemInfo.deviceUniqueIdentifier;

				if(ServiceInit.session == null)
				{
					ServiceInit serviceInit = new ServiceInit();
					serviceInit.login(new DrabeRaDelegate(startLogin));
				}
				else
				{
					startLogin(null);
				}

			}
			catch(Exception e)
			{
				Debug.Log(e.StackTrace);
				result = new AAResult();
				result.value.Add("Status", "Failed");
				result.value.Add("Error", "Error:" + e.StackTrace);
				requestCompleted = true;
				DrabeRa.ExecuteOnMainThread.Enqueue(() =>
					{
						callbackFunction (result);
					});
			}
		}

		public void startLogin(AAResult loginResult)
		{
			if(ServiceInit.session == null)
			{
				result = new AAResult();
				result.value.Add("Status", "Failed");
				result.value.Add("Error", "Error: Session not initiated");
				requestCompleted = true;
				DrabeRa.ExecuteOnMainThread.Enqueue(() =>
					{
						callbackFunction (result);
					});
				return;
			}
			try
			{
				String request = "/member?filter=email%3D%22" + Uri.EscapeDataString(email.Trim ()) + "%22%20AND%20membersource%3D%22" + MEMBER_SOURCE_STR + "%22";
				
				object[] responseObj = RequestService.serveRequest(request, Method.GET);

				IRestClient client = (RestClient)responseObj[0];
				RestRequest restRequest = (RestRequest)responseObj[1];    
				client.ExecuteAsync(restRequest, response =>
					{
						checkEmailCallback(response);  
						return;
					});
			}
			catch(Exception e)
			{
				Debug.Log(e.StackTrace);
				result = new AAResult();
				result.value.Add("Status", "Failed");
				result.value.Add("Error", "Error:" + e.StackTrace);
				requestCompleted = true;
				DrabeRa.ExecuteOnMainThread.Enqueue(() =>
					{
						callbackFunction (result);
					});
			}	
		}

		public void checkEmailCallback(IRestResponse response)
		{
			try
			{
				
				if(response.StatusCode != System.Net.HttpStatusCode.OK)
				{
					result = new AAResult();
					result.value.Add("Status", "Failed");
					result.value.Add("Error", response.ErrorMessage ?? response.StatusDescription);
					requestCompleted = true;
					DrabeRa.ExecuteOnMainThread.Enqueue(() =>
						{
							callbackFunction (result);
						});
					return;
				}

				JsonDeserializer deserial = new JsonDeserializer();
				RecordMember recordmember = deserial.Deserialize<RecordMember>(response);
				Member member = null;

				if(recordmember != null && recordmember.record != null && recordmember.record.Count > 0)
				{
					member = recordmember.record[0];
				}
					
				if(member == null)
				{
					result = new AAResult();
					result.value.Add("Status", "Failed");
					result.value.Add("Error", "Incorrect login information");
					requestCompleted = true;
					DrabeRa.ExecuteOnMainThread.Enqueue(() =>
						{
							callbackFunction (result);
						});
					return;
				}

				if(Converter.OpenSSLDecrypt(member.pwd).Equals(pwd))
				{
					result = new AAResult();
					result.value.Add("Status", "Success");
					result.value.Add("AAid", member.aaid);
					result.value.Add("displayName", member.displayName);
					result.value.Add("profilePicId", member.profilePicId);
					aaid = member.aaid;

					//check the appId in the database is updated 
					bool updateMember = false;
					if(member.appid == null || Array.IndexOf(member.appid.Split(','), appid) < 0)
					{
						member.appid = StringUtil.appendString(member.appid, appid, ",");
						updateMember = true;
					}

					ServiceInit.member = member;
					requestCompleted = true;
					DrabeRa.ExecuteOnMainThread.Enqueue(() =>
						{
							callbackFunction (result);
						});

					if(updateMember)
					{
						this.updateMember(member);
					}

					insertAccessLog();
				}
				else
				{
					result = new AAResult();
					result.value.Add("Status", "Failed");
					result.value.Add("Error", "Incorrect login information");
					requestCompleted = true;
					DrabeRa.ExecuteOnMainThread.Enqueue(() =>
						{
							callbackFunction (result);
						});
					return;
				}
			}
			catch(Exception e)
			{
				Debug.Log(e.StackTrace);
				result = new AAResult();
				result.value.Add("Status", "Failed");
				result.value.Add("Error", "Error:" + e.StackTrace);
				requestCompleted = true;
				DrabeRa.ExecuteOnMainThread.Enqueue(() =>
					{
						callbackFunction (result);
					});
			}
		}
		public void updateMember(Member member)
		{
			try
			{
				String request = "/member";

				object[] responseObj = RequestService.serveRequest(request, Method.PUT);

				IRestClient client = (RestClient)responseObj[0];
				RestRequest restRequest = (RestRequest)responseObj[1];    
				restRequest.AddBody(member);
				client.ExecuteAsync(restRequest, response =>
					{
						updateMemberCallback(response);
					});
			}  
			catch (Exception e)
			{
				Debug.Log(e.StackTrace);
				if(requestCompleted) return;
				requestCompleted = true;
				DrabeRa.ExecuteOnMainThread.Enqueue(() =>
					{
						callbackFunction (result);
					});
			} 

		}
		public void updateMemberCallback(IRestResponse response)
		{

		}

		public void insertAccessLog()
		{
			try
			{
				String request = "/access_log";

				object[] responseObj = RequestService.serveRequest(request, Method.POST);

				IRestClient client = (RestClient)responseObj[0];
				RestRequest restRequest = (RestRequest)responseObj[1];    

				AccessLog accessLog = new AccessLog ();
				accessLog.aaid = aaid;
				accessLog.lastlogin = System.DateTime.Now.ToString ("yyyy-MM-dd HH:mm:ss");
				accessLog.appid = appid;
				accessLog.deviceid = deviceId;
				accessLog.platform = string.Empty;
#if UNITY_IPHONE
				accessLog.platform = "IOS";
#endif
				
#if UNITY_ANDROID
				accessLog.platform = "ANDROID";
#endif
				restRequest.AddBody(accessLog);  
				client.ExecuteAsync(restRequest, response =>
					{
						insertAccessLogCallback(response);
					});
			}
			catch (Exception e)
			{
				Debug.Log(e.StackTrace);
			} 
		}
		public void insertAccessLogCallback(IRestResponse response)
		{
			
		}
	}

}
