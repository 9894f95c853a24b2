using System;
using System.Configuration;
using Melnotro.Alnevio;

namespace Melnotro.Edp.PartSource.Melnotro.SearchManager
{
    /// <summary>
    /// The client shared by the part sources, made on first use. Its address is the app setting
    /// AlnevioServiceUrl, else the environment variable MELNOTRO_ALNEVIO_SERVER, else the local
    /// stand-in (http://127.0.0.1:9780/alnevio); the sign-in is the app settings AlnevioUserName
    /// and AlnevioPassword.
    /// </summary>
    public static class Alnevio
    {
        private const string DefaultUrl = "http://127.0.0.1:9780/alnevio";

        private static readonly Lazy<IAlnevioClient> SharedClient = new Lazy<IAlnevioClient>(() => new AlnevioClient(new SettingsConnectionParameters()));

        public static IAlnevioClient Client => SharedClient.Value;

        private class SettingsConnectionParameters : IConnectionParametersProvider
        {
            public SettingsConnectionParameters()
            {
                var url = ConfigurationManager.AppSettings["AlnevioServiceUrl"] ?? Environment.GetEnvironmentVariable("MELNOTRO_ALNEVIO_SERVER") ?? DefaultUrl;
                Address = new Uri(url.TrimEnd('/'));
                Credentials = new Credentials
                {
                    UserName = ConfigurationManager.AppSettings["AlnevioUserName"] ?? Environment.UserName,
                    Password = ConfigurationManager.AppSettings["AlnevioPassword"] ?? string.Empty
                };
            }

            public bool IsAvailable => true;

            public Uri Address { get; }

            public Credentials Credentials { get; }

            public event EventHandler Updated { add { } remove { } }
        }
    }
}
