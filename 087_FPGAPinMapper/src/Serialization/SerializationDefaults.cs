/*
 * Holds the constants shared by saving and loading: the current format version, the entry names
 * inside the archive, the generic load error text and a factory for Json.NET settings.
 * GetSerializerSettings builds a fresh settings object on each call. Reading and writing differ
 * only in the extra converter added for reading.
 */
using System;
using FPGA.PinMapper.Serialization.Binders;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace FPGA.PinMapper.Serialization
{
    internal static class SerializationDefaults
    {
        internal const string TypeTokenPath = "$type";
        /// <summary>
        /// On load, files whose core.json version is above this are refused; on save, this value is
        /// always written.
        /// </summary>
        internal const int CurrentVersion = 1;

        internal static class FileSystem
        {
            internal const string CoreFileName = "core.json";
            internal const string OptionsFileName = "options.json";
            internal const string Defaults = "defaults.json";

            internal const string ParametersFileName = "parameters.json";
            internal const string DataFileName = "data.json";
        }

        internal const string LoadingErrorMessage = "Unable to load PinInfoDocument - data is invalid.";

        internal static JsonSerializerSettings GetSerializerSettings(bool isDeserializing)
        {
            // With Auto type-name handling, a type token is written only where the runtime type
            // differs from the declared type, and the binder controls the names used in those
            // tokens. Camel-case names, ignored missing members and omitted null and default
            // values keep the JSON compact and let extra properties be read without error.
            var settings = new JsonSerializerSettings
            {
                Binder = new TypeSerializationBinder(),
                TypeNameHandling = TypeNameHandling.Auto,
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                MissingMemberHandling = MissingMemberHandling.Ignore,
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                DefaultValueHandling = DefaultValueHandling.Ignore,
                Error = ErrorHandler
            };

            if (isDeserializing)
                settings.Converters = new JsonConverter[]
                {
                    new IgnoreUnknownTypeConverter(),
                };

            return settings;
        }

        private static void ErrorHandler(object sender, ErrorEventArgs e)
        {
        }
    }

    internal class VersionUnsupportedException : Exception
    {
        public VersionUnsupportedException(string message) : base(message)
        {
        }

        public VersionUnsupportedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
