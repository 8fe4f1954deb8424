using System;
using UnityEngine;
using RestSharp;
using RestSharp.Deserializers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SelviNia
{
    public class MemberSignUp
    {
        public DrabeRa parent;

        public string location = string.Empty;
        public AAResult result;
        public bool requestCompleted = false;

        private DrabeRaDelegate callbackFunction;
        private string deviceId;

        private string email;
        private string pwd;

        public string appid;
        public string aaid;
        public string chkdigit;

        public string MEMBER_SOURCE_STR = "AA";

        public void signup(string emailInput, string pwdInput, DrabeRaDelegate cbf)
        {
            this.callbackFunction = cbf;
            this.email = emailInput;
            this.pwd = pwdInput;
            try
            {
                deviceId = SystemInfo.deviceUniqueIdentifier;
                if (ServiceInit.session == null)
                {
                    ServiceInit initApp = new ServiceInit();
                    initApp.login(new DrabeRaDelegate(startSignup));
                }
                else
                {
                    this.startSignup(null);
                }
            }
            catch (Exception ex)
            {
                Debug.Log(ex.StackTrace);
                result = new AAResult();
                result.value.Add("Status", "Failed");
                result.value.Add("Error", "Error:" + ex.StackTrace);
                this.requestCompleted = true;
                DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                {
                    this.callbackFunction(result);
                });
            }
        }


        public void startSignup(AAResult logresult)
        {
            if (ServiceInit.session == null)
            {
                result = new AAResult();
                result.value.Add("Status", "Failed");
                result.value.Add("Error", "Error: Session not initiated");
                this.requestCompleted = true;
                DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                {
                    this.callbackFunction(result);
                });
                return;
            }

            try
            {
                string urlPath = "/member?filter=email%3D%22" + Uri.EscapeDataString(email.Trim().Replace("\"", string.Empty)) + "%22%20AND%20membersource%3D%22" + MEMBER_SOURCE_STR + "%22";
                object[] serviceProvider;

                serviceProvider = RequestService.serveRequest(urlPath, RestSharp.Method.GET);

                RestClient client = (RestClient)serviceProvider[0];
                RestRequest request = (RestRequest)serviceProvider[1];


                client.ExecuteAsync(request, (RestSharp.IRestResponse response) =>
                {
                    checkEmailCallback(response);
                });
            }
            catch (Exception ex)
            {
                Debug.Log(ex.StackTrace);
                result = new AAResult();
                result.value.Add("Status", "Failed");
                result.value.Add("Error", "Error:" + ex.StackTrace);
                this.requestCompleted = true;
                DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                {
                    this.callbackFunction(result);
                });
            }
        }
        public void checkEmailCallback(IRestResponse response)
        {
            try
            {
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    result = new AAResult();
                    result.value.Add("Status", "Failed");
                    result.value.Add("Error", response.ErrorMessage ?? response.StatusDescription);
                    this.requestCompleted = true;
                    DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                    {
                        this.callbackFunction(result);
                    });
                    return;
                }
                var deserial = new JsonDeserializer();
                RecordMember recordContainer = deserial.Deserialize<RecordMember>(response);

                //service returned successfully. But member not exists
                Member member = null;
                if (recordContainer != null && recordContainer.record != null && recordContainer.record.Count > 0)
                {
                    member = recordContainer.record[0];
                }
                if (member == null)
                {
                    this.getRunNum();
                }
                else
                {
                    result = new AAResult();
                    result.value.Add("Status", "Failed");
                    result.value.Add("Error", "Email address has already been used");
                    this.requestCompleted = true;
                    DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                    {
                        this.callbackFunction(result);
                    });
                    return;
                }
            }
            catch (Exception ex)
            {
                Debug.Log(ex.StackTrace);
                result = new AAResult();
                result.value.Add("Status", "Failed");
                result.value.Add("Error", "Error:" + ex.StackTrace);
                this.requestCompleted = true;
                DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                {
                    this.callbackFunction(result);
                });
            }
        }




        public void getRunNum()
        {
            try
            {
                string urlPath = "/runnum";
                object[] serviceProvider;

                serviceProvider = RequestService.serveRequest(urlPath, RestSharp.Method.GET);

                RestClient client = (RestClient)serviceProvider[0];
                RestRequest request = (RestRequest)serviceProvider[1];

                client.ExecuteAsync(request, (RestSharp.IRestResponse response) =>
                {
                    getRunNumCallback(response);
                });
            }
            catch (Exception ex)
            {
                Debug.Log(ex.StackTrace);
                result = new AAResult();
                result.value.Add("Status", "Failed");
                result.value.Add("Error", "Error:" + ex.StackTrace);
                this.requestCompleted = true;
                DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                {
                    this.callbackFunction(result);
                });
            }
        }//end getRunNum
        public void getRunNumCallback(IRestResponse response)
        {
            try
            {
                var deserial = new JsonDeserializer();
                RecordRunnum recordContainer = deserial.Deserialize<RecordRunnum>(response);

                Runnum runNumObj = recordContainer.record[0];
                int currentRunNum = Convert.ToInt32(runNumObj.count) + 1;


                runNumObj.id = "1";
                runNumObj.count = currentRunNum;
                this.updateRunNum(runNumObj);
                if (this.requestCompleted) return;


                this.chkdigit = generateCheckDigit(this.deviceId);
                this.aaid = this.chkdigit + currentRunNum.ToString();

                string displayname = string.Empty;
                try
                {
                    displayname = email.Substring(0, email.LastIndexOf("@"));
                }
                catch (Exception ex)
                {
                    Debug.Log(ex.StackTrace);
                    displayname = string.Empty;
                }

                result = new AAResult();
                result.value.Add("Status", "Success");
                result.value.Add("AAid", aaid);
                result.value.Add("displayName", displayname);
                result.value.Add("profilePicId", string.Empty);


                ServiceInit.member = new Member()
                {
                    aaid = this.aaid,
                    email = email,
                    pwd = Converter.OpenSSLEncrypt(pwd),
                    deviceid = this.deviceId,
                    chkdigit = this.chkdigit,
                    appid = this.appid,
                    year = DateTime.Now.ToString("yyyy"),
                    isGuest = "N",
                    displayName = displayname,                    
                    location = parent.location,
                    ip = parent.extIP,
                    country = parent.country,
                    membersource = MEMBER_SOURCE_STR,
                    profilePicId = string.Empty
                };

                // The result is reported once the server has stored the member (insertMemberCallback).
                this.insertMember();
                this.insertAccessLog();

            }
            catch (Exception ex)
            {
                Debug.Log(ex.StackTrace);
                result = new AAResult();
                result.value.Add("Status", "Failed");
                result.value.Add("Error", "Error:" + ex.StackTrace);
                this.requestCompleted = true;
                DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                {
                    this.callbackFunction(result);
                });
            }
        }//end getRunNumCallback

        public void updateRunNum(Runnum obj)
        {
            try
            {
                string urlPath = "/runnum";
                object[] serviceProvider;

                serviceProvider = RequestService.serveRequest(urlPath, RestSharp.Method.PUT);

                RestClient client = (RestClient)serviceProvider[0];
                RestRequest request = (RestRequest)serviceProvider[1];

                request.AddBody(obj);

                client.ExecuteAsync(request, (RestSharp.IRestResponse response) =>
                {
                    updateRunNumCallback(response);
                });
            }
            catch (Exception ex)
            {
                Debug.Log(ex.StackTrace);
                result = new AAResult();
                result.value.Add("Status", "Failed");
                result.value.Add("Error", "Error:" + ex.StackTrace);
                this.requestCompleted = true;
                DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                {
                    this.callbackFunction(result);
                });
            }
        }
        public void updateRunNumCallback(IRestResponse response)
        {

        }

        public void insertMemberGetGeoCallback(AAResult logresult)
        {

        }



        public void insertMember()
        {
            try
            {
                string urlPath = "/member";
                object[] serviceProvider;

                serviceProvider = RequestService.serveRequest(urlPath, RestSharp.Method.POST);

                RestClient client = (RestClient)serviceProvider[0];
                RestRequest request = (RestRequest)serviceProvider[1];

                request.AddBody(ServiceInit.member);

                client.ExecuteAsync(request, (RestSharp.IRestResponse response) =>
                {
                    insertMemberCallback(response);
                });
            }
            catch (Exception ex)
            {
                Debug.Log(ex.StackTrace);
                ServiceInit.member = null;
                result = new AAResult();
                result.value.Add("Status", "Failed");
                result.value.Add("Error", "Error:" + ex.StackTrace);
                this.requestCompleted = true;
                DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                {
                    this.callbackFunction(result);
                });
            }

        }//end insertMember

        public void insertMemberCallback(IRestResponse response)
        {
            Debug.Log("insertMemberCallback " + response.Content);
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                ServiceInit.member = null;
                result = new AAResult();
                result.value.Add("Status", "Failed");
                result.value.Add("Error", response.ErrorMessage ?? response.StatusDescription);
            }
            this.requestCompleted = true;
            DrabeRa.ExecuteOnMainThread.Enqueue(() =>
            {
                this.callbackFunction(result);
            });
        }//end insertMemberCallback


        public void insertAccessLog()
        {
            try
            {
                string urlPath = "/access_log";
                object[] serviceProvider;

                serviceProvider = RequestService.serveRequest(urlPath, RestSharp.Method.POST);

                RestClient client = (RestClient)serviceProvider[0];
                RestRequest request = (RestRequest)serviceProvider[1];


                AccessLog accesslog = new AccessLog();
                accesslog.aaid = this.aaid;
                accesslog.lastlogin = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                accesslog.appid = this.appid;
                accesslog.deviceid = this.deviceId;


                accesslog.platform = string.Empty;
#if UNITY_ANDROID
                accesslog.platform = "ANDROID";
#elif UNITY_IPHONE || UNITY_IOS
			    accesslog.platform = "IOS";
#else
			    accesslog.platform = "OTHERS";
#endif

                request.AddBody(accesslog);

                client.ExecuteAsync(request, (RestSharp.IRestResponse response) =>
                {
                    insertAccessLogCallback(response);
                });

            }
            catch (Exception ex)
            {
                Debug.Log(ex.StackTrace);
            }

        }//end insertAccessLog


        public void insertAccessLogCallback(IRestResponse response)
        {
        }//end insertAccessLogCallback




        public static string generateCheckDigit(string idWithoutCheckdigit)
        {
            return new System.Random().Next(1000).ToString("D3");
        }
    }
}
