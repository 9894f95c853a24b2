using System;
using System.Net;

namespace Melnotro.Sdk.DxpAppServer
{
    /// <summary>How a service address is reached: directly, or through a proxy with or without credentials.</summary>
    public enum WebProxyMode
    {
        DirectAccess,
        ProxyNoAuth,
        ProxyWithAuth,
    }

    /// <summary>The proxy that applies to one service address.</summary>
    public class ProxyInfo
    {
        public WebProxyMode Mode { get; set; }
        public Uri Address { get; set; }
        public string User { get; set; } = "";
        public string Password { get; set; } = "";
    }

    public static partial class ClientUtils
    {
        /// <summary>The system proxy for the address: none for loopback or bypassed addresses.</summary>
        public static ProxyInfo GetProxyInfo(Uri uri)
        {
            var info = new ProxyInfo { Mode = WebProxyMode.DirectAccess };
            var proxy = WebRequest.GetSystemWebProxy();
            if (uri.IsLoopback || proxy == null || proxy.IsBypassed(uri))
            {
                return info;
            }

            var address = proxy.GetProxy(uri);
            if (address == null || address == uri)
            {
                return info;
            }

            info.Address = address;
            var credential = proxy.Credentials?.GetCredential(address, "");
            info.Mode = string.IsNullOrEmpty(credential?.UserName) ? WebProxyMode.ProxyNoAuth : WebProxyMode.ProxyWithAuth;
            if (info.Mode == WebProxyMode.ProxyWithAuth)
            {
                info.User = credential.UserName;
                info.Password = credential.Password;
            }

            return info;
        }
    }
}
