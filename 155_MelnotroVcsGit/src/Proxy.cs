/*
 * Works out how a request to a service URL should go through the system proxy: loopback and
 * bypassed URLs get NoProxy, and otherwise the proxy address is returned, with credentials when
 * some can be found. Credentials come first from the proxy's own credentials for the proxy
 * address, then from stored credentials looked up by the proxy's authority, DNS-safe host and
 * host, in that order.
 */
using System.Net;

namespace Melnotro.Vcs.Git
{
    internal class Proxy
    {
        internal static WebProxyMode GetProxyInfo(
            System.Uri serviceUrl,
            out System.Uri proxyAddr,
            out string proxyUser,
            out string proxyPass)
        {
            // The outputs are set before any return, so callers see null and empty strings in the
            // NoProxy cases.
            proxyAddr = null;
            proxyUser = "";
            proxyPass = "";

            if (serviceUrl.IsLoopback)
            {
                return WebProxyMode.NoProxy;
            }

            System.Net.IWebProxy proxyServer = System.Net.WebRequest.GetSystemWebProxy();
            if (proxyServer.IsBypassed(serviceUrl))
            {
                return WebProxyMode.NoProxy;
            }

            proxyAddr = proxyServer.GetProxy(serviceUrl);

            var proxyCred = FindCred(proxyServer, serviceUrl.AbsoluteUri);
            // A credential found with an empty user name still yields ProxyNoAuth.
            if (proxyCred != null && !string.IsNullOrEmpty(proxyCred.Username))
            {
                proxyUser = proxyCred.Username;
                proxyPass = proxyCred.Password;
                return WebProxyMode.ProxyWithAuth;
            }

            return WebProxyMode.ProxyNoAuth;
        }

        private static CredentialManagement.Credential FindCred(System.Net.IWebProxy proxy, string targetUrl)
        {
            if (proxy != null)
            {
                // Looks up the proxy again for the target; a null address ends the search with no
                // credential.
                System.Uri proxyAddr = proxy.GetProxy(new System.Uri(targetUrl));
                if (proxyAddr != null)
                {
                    System.Net.NetworkCredential nc = (proxy.Credentials == null)
                        ? null
                        : proxy.Credentials.GetCredential(proxyAddr, "");

                    if (nc != null)
                    {
                        return new CredentialManagement.Credential(nc.UserName, nc.Password);
                    }
                    else
                    {
                        // see if there is a stored credential for the proxy
                        CredentialManagement.Credential cred = new CredentialManagement.Credential
                        {
                            Target = proxyAddr.Authority,
                        };
                        // The first target that both exists and loads wins, so the authority,
                        // which includes any port, is tried before the bare host forms.
                        if (cred.Exists() && cred.Load())
                        {
                            return cred;
                        }
                        cred = new CredentialManagement.Credential
                        {
                            Target = proxyAddr.DnsSafeHost,
                        };
                        if (cred.Exists() && cred.Load())
                        {
                            return cred;
                        }
                        cred = new CredentialManagement.Credential
                        {
                            Target = proxyAddr.Host,
                        };
                        if (cred.Exists() && cred.Load())
                        {
                            return cred;
                        }
                    }
                }
            }

            return null;
        }
    }
}
