using System;
using System.Configuration;

namespace Melnotro.Alnevio
{
    /// <summary>
    /// The part data service the program is set to: the app setting AlnevioServiceUrl, else the
    /// environment variable MELNOTRO_ALNEVIO_SERVER, else the local stand-in
    /// (http://127.0.0.1:9780/alnevio); the sign-in is the app settings AlnevioUserName and
    /// AlnevioPassword.
    /// Static readonly fields are initialised once per application domain, on first use.
    /// </summary>
    internal static class DefaultConnectionParameters
    {
        public static readonly Uri Uri = new Uri( (ConfigurationManager.AppSettings["AlnevioServiceUrl"] ?? Environment.GetEnvironmentVariable("MELNOTRO_ALNEVIO_SERVER") ?? "http://127.0.0.1:9780/alnevio").TrimEnd('/') );
        public static readonly String UserName = ConfigurationManager.AppSettings["AlnevioUserName"] ?? Environment.UserName;
        public static readonly String Password = ConfigurationManager.AppSettings["AlnevioPassword"] ?? String.Empty;
    }
}
