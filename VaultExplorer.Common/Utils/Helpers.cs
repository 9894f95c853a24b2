using System.Collections.Generic;

namespace VaultExplorer.Common.Utils
{
    public static partial class Helpers
    {
        /// <summary>Whether the host object implements the interface.</summary>
        public static bool Supports(object instance, System.Type interfaceType)
        {
            return instance != null && interfaceType.IsInstanceOfType(instance);
        }

        /// <summary>The name of a released file type's folder (in the vault and its file cache): "Released" for eReleasedFileType_Released.</summary>
        public static string ULB_ReleasedFileTypeToString(TULB_ReleasedFileType fileType)
        {
            const string prefix = "eReleasedFileType_";
            var name = fileType.ToString();
            return name.StartsWith(prefix, System.StringComparison.Ordinal) ? name.Substring(prefix.Length) : name;
        }

        /// <summary>
        /// The vault's parameter types by GUID, with their readable names; the first is the text type.
        /// Only the text type's GUID is known.
        /// </summary>
        public static IDictionary<string, string> ParameterTypes { get; } = new Dictionary<string, string>
        {
            { "4884412E-AAD1-4E69-922A-23C1C75250B1", "Text" },
        };
    }
}
