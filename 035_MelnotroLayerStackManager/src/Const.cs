using System;

namespace Melnotro.LayerStackManager
{
    /// <summary>
    /// Contains constant values used in Stackup document provider.
    /// </summary>
    public static class Const
    {
        /// <summary>
        /// Imported schema source name.
        /// </summary>
        public const string DocumentSourceName = "StackupDocumentLayerSchema";
        /// <summary>
        /// Maximum count of signal layers.
        /// </summary>
        public const int MaxSignalLayerCount = 32;
        /// <summary>
        /// Maximum count of planes.
        /// </summary>
        public const int MaxPlaneLayerCount = 16;
        /// <summary>
        /// Minimum number of P/E layers with two layers on default.
        /// </summary>
        public const int MinPELayersCount = 2;
        /// <summary>
        /// Unsupported length
        /// </summary>
        public const double MaxSupportedLengthInMils = 214748;
        /// <summary>
        /// Current context version.
        /// </summary>
        /// <example><code><![CDATA[
        /// Version version = Const.CurrentContextVersion;
        /// Console.WriteLine($"MajorVersion = {version.Major}");
        /// Console.WriteLine($"MinorVersion = {version.Minor}");
        /// Console.WriteLine($"BuildVersion = {version.Build}");
        /// Console.WriteLine($"RevisionVersion = {version.Revision}");
        /// ]]></code></example>
        public static readonly Version CurrentContextVersion = new Version("2.1.0.0");
    }
}
