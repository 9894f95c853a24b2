/*
 * A WebClient that keeps cookies across requests: every HTTP request it creates shares the one
 * Cookies container, so cookies set by one response are sent on later requests. Each HTTP
 * response, synchronous or asynchronous, also records its own cookies in CookiesReturned,
 * replacing those of the previous response.
 */
using System;
using System.Net;

namespace MELMELIA.Common
{
    public class CookieAwareWebClient : WebClient
    {
        /// <summary>
        /// Replacing this container affects only requests created afterwards.
        /// </summary>
        public CookieContainer Cookies { get; set; }

        public CookieCollection CookiesReturned { get; private set; }

        public CookieAwareWebClient()
        {
            Cookies = new CookieContainer();
        }


        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address);

            if (request is HttpWebRequest httpRequest)
            {
                httpRequest.CookieContainer = Cookies;
            }

            return request;
        }

        protected override WebResponse GetWebResponse(WebRequest request)
        {
            var response = base.GetWebResponse(request);
            SaveCookies(response);
            return response;
        }

        protected override WebResponse GetWebResponse(WebRequest request, IAsyncResult result)
        {
            var response = base.GetWebResponse(request, result);
            SaveCookies(response);
            return response;
        }

        private void SaveCookies(WebResponse response)
        {
            // A response that is not HTTP leaves CookiesReturned as it was.
            if (response is HttpWebResponse httpResponse)
            {
                CookiesReturned = httpResponse.Cookies;
            }
        }
    }
}
