using System;
using Melnotro.Alnevio;

namespace Melnotro.Edp.PartSource.Melnotro.SearchManager
{
    /// <summary>
    /// The client shared by the part sources, made on first use, on the part data service the
    /// program is set to (the client's default connection: app setting AlnevioServiceUrl, else
    /// the environment variable MELNOTRO_ALNEVIO_SERVER, else the local stand-in).
    /// </summary>
    public static class Alnevio
    {
        private static readonly Lazy<IAlnevioClient> SharedClient = new Lazy<IAlnevioClient>(() => new AlnevioClient());

        public static IAlnevioClient Client => SharedClient.Value;
    }
}
