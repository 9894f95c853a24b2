/*
 * WebClient subclass that keeps cookies across requests, sets up the system proxy at construction,
 * and tunes each HttpWebRequest through optional flags. Both constructors set BaseAddress before
 * calling SetupProxy, which reads BaseAddress back, so that order is required. GetWebRequest
 * copies the cookie container, decompression, Expect100Continue and connection-limit settings onto
 * each request. Both GetWebResponse overrides add response cookies back into the same container.
 * FindCred looks up stored proxy credentials under the proxy's authority, its DNS-safe host and
 * its host, in that order.
 */
using System;
using System.Net;
using System.Net.Cache;

namespace Melnotro.Alnevio.System
{
    internal class WebClientExt : WebClient
    {
        public WebClientExt(Uri address)
        {
            if (address == null)
                throw new ArgumentNullException("address");
            BaseAddress = address.ToString();
            // Each instance gets a fresh container; the other constructor lets clients share one.
            CookieContainer = new CookieContainer();
            SetupProxy();
        }

        public WebClientExt(Uri address, CookieContainer container)
        {
            if (address == null)
                throw new ArgumentNullException("address");
            if (container == null)
                throw new ArgumentNullException("container");

            BaseAddress = address.ToString();
            CookieContainer = container;
            SetupProxy();
        }

        public CookieContainer CookieContainer { get; set; }
        public bool EnableAutomaticDecompression { get; set; }
        public bool DisableExpect100Continue { get; set; }
        public int? OverrideConnectionLimit { get; set; }

        /// <summary>
        /// Settings are read on every request, so flags changed after construction take effect on
        /// the next request. Requests that are not HttpWebRequest pass through unchanged.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest w = base.GetWebRequest(address);
            HttpWebRequest wr = w as HttpWebRequest;
            if (wr != null)
            {
                if (EnableAutomaticDecompression)
                {
                    wr.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                }
                if (CookieContainer != null)
                {
                    wr.CookieContainer = CookieContainer;
                }
                if (DisableExpect100Continue)
                {
                    // ServicePoint is shared by requests to the same host, so this setting and the
                    // connection limit also affect other requests to that host.
                    wr.ServicePoint.Expect100Continue = false;
                }
                if (OverrideConnectionLimit != null)
                {
                    wr.ServicePoint.ConnectionLimit = OverrideConnectionLimit.Value;
                }
            }

            return w;
        }

        protected override WebResponse GetWebResponse(WebRequest request, IAsyncResult result)
        {
            WebResponse w = base.GetWebResponse(request, result);
            ReadCookies(w);
            return w;
        }

        protected override WebResponse GetWebResponse(WebRequest request)
        {
            WebResponse w = base.GetWebResponse(request);
            ReadCookies(w);
            return w;
        }

        /// <summary>
        /// CookieContainer must be non-null here. Both constructors set it, so only a later
        /// assignment of null would break this call.
        /// </summary>
        private void ReadCookies(WebResponse r)
        {
            HttpWebResponse wr = r as HttpWebResponse;
            if (wr != null)
            {
                CookieCollection cookies = wr.Cookies;
                CookieContainer.Add(cookies);
            }
        }

        private void SetupProxy()
        {
            var proxy = WebRequest.GetSystemWebProxy();
            var uri = new Uri(base.BaseAddress);
            // If the system proxy is bypassed for the base address, Proxy stays at WebClient's
            // default.
            if (proxy.IsBypassed(uri))
                return;
            var webProxy = new WebProxy(proxy.GetProxy(uri));
            string un, pw;
            // Stored credentials are used explicitly, with BypassProxyOnLocal off. Otherwise the
            // proxy falls back to the current user's default credentials.
            if (FindCred(proxy, uri.AbsoluteUri, out un, out pw))
            {
                webProxy.UseDefaultCredentials = false;
                webProxy.Credentials = new NetworkCredential(un, pw);
                webProxy.BypassProxyOnLocal = false;
            }
            else
            {
                webProxy.UseDefaultCredentials = true;
            }
            Proxy = webProxy;
        }

        /// <summary>
        /// Returns false, with both outputs null, when the proxy is null, when it gives no URI, or
        /// when no stored credential matches. For a proxy URI with port 8080, Authority includes
        /// ":8080" and Host does not. DnsSafeHost and Host can differ for IPv6 addresses.
        /// </summary>
        public static bool FindCred(IWebProxy proxy, string targetUrl, out string userName, out string password)
        {
            userName = password = null;

            if (proxy == null)
                return false;

            Uri uri = proxy.GetProxy(new Uri(targetUrl));
            if (uri == null)
                return false;

            // A target matches only when both Exists and Load succeed on the CredentialManagement
            // credential.
            CredentialManagement.Credential cred = new CredentialManagement.Credential { Target = uri.Authority };

            if (cred.Exists() && cred.Load())
            {
                userName = cred.Username;
                password = cred.Password;
                return true;
            }

            cred = new CredentialManagement.Credential { Target = uri.DnsSafeHost };
            if (cred.Exists() && cred.Load())
            {
                userName = cred.Username;
                password = cred.Password;
                return true;
            }

            cred = new CredentialManagement.Credential { Target = uri.Host };
            if (cred.Exists() && cred.Load())
            {
                userName = cred.Username;
                password = cred.Password;
                return true;
            }

            return false;
        }
    }
}
