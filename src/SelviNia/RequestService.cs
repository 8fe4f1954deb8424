/*
 * Builds, but does not send, a RestSharp client and a JSON request. They are returned as a
 * two-element array, client first and request second, which callers cast back before calling
 * ExecuteAsync.
 */
using System;
using System.Threading;
using UnityEngine;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SelviNia
{
    public class RequestService
    {
        public RequestService()
        {
        }
        
        public static object[] serveRequest(string subpath, Method method)
        {
            // The subpath must begin with "/": for example, "/member" becomes "/" +
            // APP_SERVICE_NAME + "/member".
            string urlPath = "/" + Config.APP_SERVICE_NAME + subpath;
            string acceptType = "application/json";

            IRestClient client = new RestClient(Config.DF_REST_URL);
            RestRequest request = new RestRequest(urlPath, method);
            // The timeout is in milliseconds, so each request waits up to five seconds.
            request.Timeout = 5000;
            request.RequestFormat = DataFormat.Json;

            request.AddHeader("Accept", acceptType);
            request.AddHeader("X-DreamFactory-Application-Name", Config.APP_ID);
            // The session token is read when the request is built, so a request built before login
            // carries whatever value the session held then.
            request.AddHeader("X-DreamFactory-Session-Token", ServiceInit.session);
            request.AddHeader("Content-Type", acceptType);

            return new object[] { client, request };
        }
    }
}
