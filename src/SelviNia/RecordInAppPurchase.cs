/*
 * Records an in-app purchase by posting a log entry to /inapp_purchase_log and reporting the
 * outcome as a queued AAResult. record checks the details length first. It then either goes
 * straight to startSubmit or, when no session exists, runs ServiceInit.login with startSubmit as
 * its continuation. startSubmit builds an InAppPurchaseLog, attaching the member's aaid only when
 * one is known, and insertLog sends it. insertLogCallBack maps the reply to Success or Failed. The
 * final reply and every failure detected here set result and requestCompleted, then queue
 * callbackFunction on DrabeRa.ExecuteOnMainThread.
 */
using System;
using UnityEngine;
using RestSharp;
using RestSharp.Deserializers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SelviNia
{
    public class RecordInAppPurchase
    {
        public DrabeRa parent;

        /// <summary>
        /// These are copied from the arguments of each record call. startSubmit reads them later,
        /// possibly after an asynchronous login.
        /// </summary>
        public string details;
        public string appId;

        public AAResult result;
        /// <summary>
        /// Set to true on each terminal path and never reset in this class.
        /// </summary>
        public bool requestCompleted = false;

        /// <summary>
        /// Replaced on each record call. The queued lambdas read it when they run, not when they
        /// are queued.
        /// </summary>
        private DrabeRaDelegate callbackFunction;

        

        public void record(string detailsInput, string appIdInput, DrabeRaDelegate cbf)
        {
            this.callbackFunction = cbf;
            this.details = detailsInput;
            this.appId = appIdInput;
            try
            {
                // Null details are let through. A length of 300 passes and 301 fails, and Length
                // counts UTF-16 code units, so some characters count as two.
                if (details != null && details.Length>300)
                {
                    result = new AAResult();
                    result.value.Add("Status", "Failed");
                    result.value.Add("Error", "Error: Purchase Details exceed 300 characters");
                    this.requestCompleted = true;
                    DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                    {
                        this.callbackFunction(result);
                    });
                    return;
                }

                // Without a session, login runs first and calls startSubmit when it is done. With
                // a session, startSubmit runs directly with a null login result.
                if (ServiceInit.session == null)
                {
                    ServiceInit initApp = new ServiceInit();
                    initApp.login(new DrabeRaDelegate(this.startSubmit));
                }//end login
                else
                {
                    startSubmit(null);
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
            }//end try


        }// end record


        /// <summary>
        /// The login result is not inspected. The session is checked again instead, so a login that
        /// finished without a session fails here.
        /// </summary>
        public void startSubmit(AAResult loginResult)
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
                InAppPurchaseLog purchaseLogObj = new InAppPurchaseLog();
                // Without a member that has a non-empty aaid, the log is sent with aaid left
                // unset.
                if (ServiceInit.member != null && ServiceInit.member.aaid != null && ServiceInit.member.aaid.Length>0)
                {
                    purchaseLogObj.aaid = ServiceInit.member.aaid;
                }
                
                purchaseLogObj.appid = this.appId;
                purchaseLogObj.details = details;
                // Uses local device time, formatted as year-month-day with a 24-hour clock and no
                // time zone.
                purchaseLogObj.transactionDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                this.insertLog(purchaseLogObj);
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
        }//end startSubmit






        public void insertLog(InAppPurchaseLog body)
        {
            try
            {
                string urlPath = "/inapp_purchase_log";
                object[] serviceProvider;

                // serveRequest reads the session token at this moment, so it picks up a session
                // created by the login above.
                serviceProvider = RequestService.serveRequest(urlPath, RestSharp.Method.POST);

                RestClient client = (RestClient)serviceProvider[0];
                RestRequest request = (RestRequest)serviceProvider[1];



                request.AddBody(body);

                client.ExecuteAsync(request, (RestSharp.IRestResponse response) =>
                {
                    insertLogCallBack(response);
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
        }//end method

        public void insertLogCallBack(IRestResponse response)
        {
            try
            {
                // Only 200 OK is success. Any other status, including a timeout, is reported as
                // Failed.
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    result = new AAResult();
                    result.value.Add("Status", "Failed");
                    // Unlike the exception paths, this Error text has no "Error:" prefix.
                    result.value.Add("Error", response.ErrorMessage ?? response.StatusDescription);
                    this.requestCompleted = true;
                    DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                    {
                        this.callbackFunction(result);
                    });
                    return;
                }//end if


                // Success carries only the Status key.
                result = new AAResult();
                result.value.Add("Status", "Success");
                this.requestCompleted = true;
                DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                {
                    this.callbackFunction(result);
                });

            }
            catch (Exception ex)
            {
                // This catch covers failures while building the result or queuing the delegate.
                Debug.Log(ex.StackTrace);
                result = new AAResult();
                result.value.Add("Status", "Failed");
                result.value.Add("Error", "Error:" + ex.StackTrace);
                this.requestCompleted = true;
                DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                {
                    this.callbackFunction(result);
                });
            }//end try

        }//end method
        
    }//end class


}//end namespace
