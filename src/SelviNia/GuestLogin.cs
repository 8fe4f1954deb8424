using UnityEngine;
using System;
using RestSharp;
using RestSharp.Deserializers;
using RestSharp.Extensions;

namespace SelviNia
{
	public class GuestLogin
	{
		public DrabeRa parent;
		public String MEMBER_SOURCE_STR = "GUEST";
		public string deviceId;
		public string appId;
		public AAResult result;
		public bool requestCompleted;
		DrabeRaDelegate callbackFunction;

		public GuestLogin()
		{

		}

		public void login(DrabeRaDelegate cbf)
		{
			try
			{
				callbackFunction = cbf;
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
				requestCompleted = true;
				DrabeRa.ExecuteOnMainThread.Enqueue(() =>
					{
						callbackFunction (result);
					});
			}
		}

		public void startLogin(AAResult logresult)
		{
			if(ServiceInit.session == null)
			{
				requestCompleted = true;
				DrabeRa.ExecuteOnMainThread.Enqueue(() =>
					{
						callbackFunction (result);
					});
				return;
			}
			try
			{
				String request = "/member?filter=deviceid%3D%22" + deviceId + "%22%20AND%20isGuest%3D%22Y%22";
				object[] responseObj = RequestService.serveRequest(request, Method.GET);
				IRestClient client = (RestClient)responseObj[0];
				RestRequest restRequest = (RestRequest)responseObj[1];
				client.ExecuteAsync(restRequest, response =>
					{
						checkDeviceCallback(response);
					});
			}
			catch(Exception e)
			{
				Debug.Log(e.StackTrace);
				requestCompleted = true;
				DrabeRa.ExecuteOnMainThread.Enqueue(() =>
					{
						callbackFunction (result);
					});
			}
		}

		public void checkDeviceCallback(IRestResponse response)
		{
			try
			{
				// A failed lookup is no answer on this device: report it rather than make a new guest.
				if(response.StatusCode != System.Net.HttpStatusCode.OK)
				{
					Debug.Log("checkDeviceCallback " + response.StatusCode + " " + response.Content);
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

				if(member != null && member.deviceid != null && member.aaid != null)
				{
					result = new AAResult();
					result.value.Add("Status", "Success");
					result.value.Add("AAid", member.aaid);
					result.value.Add("displayName", member.displayName != null? member.displayName : string.Empty);
					result.value.Add("profilePicId", member.profilePicId);

					//check the appId in the database is updated 
					bool updateMember = false;
					if(member.appid == null || Array.IndexOf(member.appid.Split(','), appId) < 0)
					{
						member.appid = StringUtil.appendString(member.appid, appId, ",");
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

					insertAccessLog(member.aaid, DateTime.Now);
				}
				else
				{
					getRunnerNumber();

				}
			}
			catch(Exception e)
			{ 
				Debug.Log(e.StackTrace);
				requestCompleted = true;
				DrabeRa.ExecuteOnMainThread.Enqueue(() =>
					{
						callbackFunction (result);
					});
			}
		}

		public void getRunnerNumber()
		{
			try
			{
				String request = "/runnum";
				object[] responseObj = RequestService.serveRequest(request, Method.GET);

				IRestClient client = (RestClient)responseObj[0];
				RestRequest restRequest = (RestRequest)responseObj[1];    
				client.ExecuteAsync(restRequest, response =>
					{
                        getRunnerCallback(response);
					});
            }
            catch (Exception e)
            {
				Debug.Log(e.StackTrace);
				requestCompleted = true;
				DrabeRa.ExecuteOnMainThread.Enqueue(() =>
					{
						callbackFunction (result);
					});
            }
		}

        public void getRunnerCallback(IRestResponse response)
        {
            try
            {
                // get runner number
				JsonDeserializer deserial = new JsonDeserializer();
				RecordRunnum recordRunNum = deserial.Deserialize<RecordRunnum>(response);
				Runnum runNum = recordRunNum.record[0];
				int runnerNumber = Convert.ToInt32(runNum.count) + 1;
				runNum.id = "1";
				runNum.count = runnerNumber;
				updateRunnum(runNum);
				if(requestCompleted) return;

				String checkDigit = generaterCheckDigit(deviceId);
				String aaid = checkDigit + runnerNumber.ToString();

				result = new AAResult();
				result.value.Add("Status", "Success");
				result.value.Add("AAid", aaid);
				result.value.Add("displayName", "Guest");
				result.value.Add("profilePicId", string.Empty);

				Member member = new Member();
				member.aaid = aaid;
				member.email = string.Empty;
				member.pwd = string.Empty;
				member.deviceid = deviceId;
				member.chkdigit = checkDigit;
				member.appid = appId;
				member.year = (System.DateTime.Now.ToString("yyyy"));
				member.isGuest = "Y";
				member.displayName = "Guest";
				member.location = parent.location;
				member.ip = parent.extIP;
				member.country = parent.country;
				member.profilePicId = string.Empty;
				member.membersource = this.MEMBER_SOURCE_STR;

				ServiceInit.member = member;
				requestCompleted = true;
				DrabeRa.ExecuteOnMainThread.Enqueue(() =>
					{
						callbackFunction (result);
					});

				insertMember(member);
				insertAccessLog(aaid, DateTime.Now);
			}
			catch(Exception e)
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


		public void updateRunnum(Runnum runnumber)
		{
			try
			{
				String request = "/runnum";

				object[] responseObj = RequestService.serveRequest(request, Method.PUT);

				IRestClient client = (RestClient)responseObj[0];
				RestRequest restRequest = (RestRequest)responseObj[1];    
				restRequest.AddBody(runnumber);
				client.ExecuteAsync(restRequest, response =>
					{
						updateRunnumCallback(response);
					});
			}  
			catch (Exception e)
			{
				Debug.Log(e.StackTrace);
				requestCompleted = true;
				DrabeRa.ExecuteOnMainThread.Enqueue(() =>
					{
						callbackFunction (result);
					});
			} 
		}
      
		public void updateRunnumCallback(IRestResponse response)
		{
			Debug.Log("updateRunNumCallback " + response.Content);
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

		public void insertAccessLog(String aa_id, DateTime datetime)
		{
			try
			{
				String request = "/access_log";

				object[] responseObj = RequestService.serveRequest(request, Method.POST);

				IRestClient client = (RestClient)responseObj[0];
				RestRequest restRequest = (RestRequest)responseObj[1];    
				AccessLog accessLog = new AccessLog ();
				accessLog.aaid = aa_id;
				accessLog.lastlogin = datetime.ToString ("yyyy-MM-dd HH:mm:ss");
				accessLog.appid = appId;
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
				if(requestCompleted) return;
				requestCompleted = true;
				DrabeRa.ExecuteOnMainThread.Enqueue(() =>
					{
						callbackFunction (result);
					});
			} 
		}
        public void insertAccessLogCallback(IRestResponse response)
        {
                
        }
   
		public void insertMember(Member data)
		{
			try
			{
				String request = "/member";

				object[] responseObj = RequestService.serveRequest(request, Method.POST);

				IRestClient client = (RestClient)responseObj[0];
				RestRequest restRequest = (RestRequest)responseObj[1];    

				restRequest.AddBody(data);
				client.ExecuteAsync(restRequest, response =>
					{
						insertMemberCallback(response);
				});

			}  
			catch (Exception e)
			{
				Debug.Log(e.StackTrace);
				throw e;

			}
		}

		public void insertMemberCallback(IRestResponse response)
		{
			Debug.Log("insertMemberCallback " + response.Content);
		}

		public static string generaterCheckDigit( string idWithoutCheckdigit )
		{
			return new System.Random().Next( 1000 ).ToString( "D3" );
		}

	}
}
