/*
 * Updates fields of the signed-in member held in ServiceInit.member and sends the whole member
 * back to the service. Each public change method checks that a member with a non-empty aaid
 * exists, writes the new value or values into that shared object, builds a PUT to /member through
 * RequestService.serveRequest and sends the full member as the body. Its paired callback turns the
 * HTTP reply into an AAResult. Every outcome sets result and requestCompleted and then queues the
 * stored delegate on DrabeRa.ExecuteOnMainThread, including failures found before any request is
 * sent. One instance keeps a single callbackFunction, so calls on the same instance should not
 * overlap.
 */
using System;
using UnityEngine;
using RestSharp;
using RestSharp.Deserializers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SelviNia
{
    public class MemberUpdate
    {
        /// <summary>
        /// Holds the last outcome: Status Failed with an Error text, or Status Success with no
        /// other keys. Each outcome builds a new AAResult rather than updating the old one.
        /// </summary>
        public AAResult result;
        /// <summary>
        /// Set to true on every terminal path just before the delegate is queued. Nothing here
        /// resets it, so on a reused instance it stays true from the first completed call.
        /// </summary>
        public bool requestCompleted = false;

        /// <summary>
        /// Each public method overwrites this. The queued lambdas read it when they run, so if a
        /// second call starts before the first finishes, both results go to the newer delegate.
        /// </summary>
        private DrabeRaDelegate callbackFunction;
        /// <summary>
        /// These hold the last values passed to the single-field methods. changeProfile takes
        /// same-named parameters that shadow these fields, so it leaves them unchanged.
        /// </summary>
        private string displayName;
        private string profilePicId;
        private string country;

        /// <summary>
        /// Applies up to three changes in one PUT. A null argument leaves that member field as it
        /// is, but an empty string is not null and does overwrite it. For example,
        /// changeProfile(null, "7", null, cb) changes only profilePicId and still sends the whole
        /// member.
        /// </summary>
        public void changeProfile(string displayName,string profilePicId, string country, DrabeRaDelegate cbf)
        {
            try
            {
                this.callbackFunction = cbf;
                // A member with a non-empty aaid is required. Without one, the method fails
                // without contacting the service.
                if (ServiceInit.member != null && ServiceInit.member.aaid!=null && ServiceInit.member.aaid.Length>0)
                {
                    if (displayName != null)
                    {
                        ServiceInit.member.displayName = displayName;
                    }//end

                    if (profilePicId != null)
                    {
                        ServiceInit.member.profilePicId = profilePicId;
                    }

                    if (country != null)
                    {
                        ServiceInit.member.country = country;
                    }


                    // The shared member has already been changed at this point, so
                    // ServiceInit.member keeps the new values whatever the server replies.
                    string urlPath = "/member";
                    object[] serviceProvider;

                    serviceProvider = RequestService.serveRequest(urlPath, RestSharp.Method.PUT);

                    RestClient client = (RestClient)serviceProvider[0];
                    RestRequest request = (RestRequest)serviceProvider[1];

                    // The body is the entire shared member, so any other field changed in memory
                    // elsewhere is sent as well.
                    request.AddBody(ServiceInit.member);

                    // ExecuteAsync returns at once. The outcome arrives later in
                    // changeProfileCallback.
                    client.ExecuteAsync(request, (RestSharp.IRestResponse response) =>
                    {
                        changeProfileCallback(response);
                    });
                }//endif
                else
                {
                    // This immediate failure also goes through the queue, so the caller receives
                    // every result from DrabeRa.ExecuteOnMainThread and never directly from this
                    // call.
                    result = new AAResult();
                    result.value.Add("Status", "Failed");
                    result.value.Add("Error", "Error: No valid user information in current session");
                    this.requestCompleted = true;
                    DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                    {
                        this.callbackFunction.Invoke(result);
                    });
                    return;
                }//end if

            }
            catch (Exception ex)
            {
                // This catch covers only exceptions raised while building or starting the request.
                // The reply is handled in the callback, outside this try.
                Debug.Log(ex.StackTrace);
                result = new AAResult();
                result.value.Add("Status", "Failed");
                // The Error text carries the stack trace, not the exception message.
                result.value.Add("Error", "Error:" + ex.StackTrace);
                this.requestCompleted = true;
                DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                {
                    this.callbackFunction.Invoke(result);
                });
            }//end try
        }//end changeProfile

        public void changeProfileCallback(IRestResponse response)
        {


            // Only 200 OK counts as success. A 201 or 204 reply, or a request that timed out or
            // never connected, is reported as Failed.
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                result = new AAResult();
                result.value.Add("Status", "Failed");
                // ErrorMessage is filled for transport errors. When it is null the HTTP reason
                // phrase is used instead, so a plain 404 gives "Error:Not Found".
                result.value.Add("Error", "Error:" + (response.ErrorMessage ?? response.StatusDescription));
                this.requestCompleted = true;
                DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                {
                    this.callbackFunction.Invoke(result);
                });
                return;
            }

            // Success carries no data besides Status; the caller reads the updated values from
            // ServiceInit.member.
            result = new AAResult();
            result.value.Add("Status", "Success");
            this.requestCompleted = true;
            // The lambda reads result and callbackFunction when the queue runs it, not at the
            // moment it is queued.
            DrabeRa.ExecuteOnMainThread.Enqueue(() =>
            {
                this.callbackFunction.Invoke(result);
            });
        }//end changeProfileCallback



        
        /// <summary>
        /// Replaces only displayName. Unlike changeProfile there is no null check, so passing null
        /// stores null in the member before it is sent.
        /// </summary>
        public void changeDisplayName(string displayNameInput, DrabeRaDelegate cbf)
        {
            // The delegate is stored before the try block, so the catch below can always reach it.
            this.callbackFunction = cbf;
            this.displayName = displayNameInput;
            try
            {
                if (ServiceInit.member != null && ServiceInit.member.aaid!=null && ServiceInit.member.aaid.Length>0)
                {
                    ServiceInit.member.displayName = this.displayName;

                    string urlPath = "/member";
                    object[] serviceProvider;

                    serviceProvider = RequestService.serveRequest(urlPath, RestSharp.Method.PUT);

                    RestClient client = (RestClient)serviceProvider[0];
                    RestRequest request = (RestRequest)serviceProvider[1];

                    request.AddBody(ServiceInit.member);

                    client.ExecuteAsync(request, (RestSharp.IRestResponse response) =>
                    {
                        changeDisplayNameCallback(response);
                    });
                }//endif
                else
                {
                    result = new AAResult();
                    result.value.Add("Status", "Failed");
                    result.value.Add("Error", "Error: No valid user information in current session");
                    this.requestCompleted = true;
                    DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                    {
                        this.callbackFunction.Invoke(result);
                    });
                    return;
                }//end if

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
                    this.callbackFunction.Invoke(result);
                });
            }//end try
        }//end changeDisplayName

        /// <summary>
        /// Handles the reply the same way as changeProfileCallback: 200 OK gives Success, and
        /// anything else gives Failed with the transport error or reason phrase.
        /// </summary>
        public void changeDisplayNameCallback(IRestResponse response)
        {


            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                result = new AAResult();
                result.value.Add("Status", "Failed");
                result.value.Add("Error", "Error:" + (response.ErrorMessage ?? response.StatusDescription));
                this.requestCompleted = true;
                DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                {
                    this.callbackFunction.Invoke(result);
                });
                return;
            }

            result = new AAResult();
            result.value.Add("Status", "Success");
            this.requestCompleted = true;
            DrabeRa.ExecuteOnMainThread.Enqueue(() =>
            {
                this.callbackFunction.Invoke(result);
            });
        }//end changeDisplayNameCallback



        /// <summary>
        /// Sets profilePicId with no null check, so passing null stores null in the member before
        /// the PUT.
        /// </summary>
        public void changeProfilePicId(string profilePicIdInput, DrabeRaDelegate cbf)
        {
            this.callbackFunction = cbf;
            this.profilePicId = profilePicIdInput;
            try
            {
                if (ServiceInit.member != null && ServiceInit.member.aaid!=null && ServiceInit.member.aaid.Length>0)
                {
                    ServiceInit.member.profilePicId = this.profilePicId;

                    string urlPath = "/member";
                    object[] serviceProvider;

                    serviceProvider = RequestService.serveRequest(urlPath, RestSharp.Method.PUT);

                    RestClient client = (RestClient)serviceProvider[0];
                    RestRequest request = (RestRequest)serviceProvider[1];

                    request.AddBody(ServiceInit.member);

                    client.ExecuteAsync(request, (RestSharp.IRestResponse response) =>
                    {
                        changeProfilePicIdCallback(response);
                    });
                }//endif
                else
                {
                    result = new AAResult();
                    result.value.Add("Status", "Failed");
                    result.value.Add("Error", "Error: No valid user information in current session");
                    this.requestCompleted = true;
                    DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                    {
                        this.callbackFunction.Invoke(result);
                    });
                    return;
                }//end if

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
                    this.callbackFunction.Invoke(result);
                });
            }//end try
        }//end changeProfilePicId

        /// <summary>
        /// Reply handling matches the other callbacks: only 200 OK is Success.
        /// </summary>
        public void changeProfilePicIdCallback(IRestResponse response)
        {


            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                result = new AAResult();
                result.value.Add("Status", "Failed");
                result.value.Add("Error", "Error:" + (response.ErrorMessage ?? response.StatusDescription));
                this.requestCompleted = true;
                DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                {
                    this.callbackFunction.Invoke(result);
                });
                return;
            }

            result = new AAResult();
            result.value.Add("Status", "Success");
            this.requestCompleted = true;
            DrabeRa.ExecuteOnMainThread.Enqueue(() =>
            {
                this.callbackFunction.Invoke(result);
            });
        }//end changeProfilePicIdCallback






        /// <summary>
        /// Follows the same flow for the country field. The value is kept in this.country and then
        /// copied into ServiceInit.member.country, with no null check.
        /// </summary>
        public void changeCountryName(string countryNameInput, DrabeRaDelegate cbf)
        {
            this.callbackFunction = cbf;
            this.country = countryNameInput;
            try
            {
                if (ServiceInit.member != null && ServiceInit.member.aaid != null && ServiceInit.member.aaid.Length > 0)
                {
                    ServiceInit.member.country = this.country;

                    string urlPath = "/member";
                    object[] serviceProvider;

                    serviceProvider = RequestService.serveRequest(urlPath, RestSharp.Method.PUT);

                    RestClient client = (RestClient)serviceProvider[0];
                    RestRequest request = (RestRequest)serviceProvider[1];

                    request.AddBody(ServiceInit.member);

                    client.ExecuteAsync(request, (RestSharp.IRestResponse response) =>
                    {
                        changeCountryCallback(response);
                    });
                }//endif
                else
                {
                    result = new AAResult();
                    result.value.Add("Status", "Failed");
                    result.value.Add("Error", "Error: No valid user information in current session");
                    this.requestCompleted = true;
                    DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                    {
                        this.callbackFunction.Invoke(result);
                    });
                    return;
                }//end if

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
                    this.callbackFunction.Invoke(result);
                });
            }//end try
        }//end changeCountryName

        /// <summary>
        /// Reply handling matches the other callbacks. The Error text is prefixed with "Error:".
        /// </summary>
        public void changeCountryCallback(IRestResponse response)
        {


            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                result = new AAResult();
                result.value.Add("Status", "Failed");
                result.value.Add("Error", "Error:" + (response.ErrorMessage ?? response.StatusDescription));
                this.requestCompleted = true;
                DrabeRa.ExecuteOnMainThread.Enqueue(() =>
                {
                    this.callbackFunction.Invoke(result);
                });
                return;
            }

            result = new AAResult();
            result.value.Add("Status", "Success");
            this.requestCompleted = true;
            DrabeRa.ExecuteOnMainThread.Enqueue(() =>
            {
                this.callbackFunction.Invoke(result);
            });
        }//end changeCountryCallback

    }//end class

}//end namespace
