using System;
using System.Collections.Concurrent;

namespace VaultExplorer.Common.Utils
{
    /// <summary>The content type whose items a folder type holds, as the vault's folder types declare them.</summary>
    public static class ContentTypeHelper
    {
        private static readonly ConcurrentDictionary<string, string> contentTypes = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Records a folder type's content type (the explorer reads them from the vault's folder types).</summary>
        public static void Register(string folderTypeGuid, string contentTypeGuid)
        {
            contentTypes[folderTypeGuid] = contentTypeGuid;
        }

        /// <summary>The folder type's content type GUID; null for a folder type of no known content type.</summary>
        public static string ContentTypeGuidByFolderTypeGuid(string folderTypeGuid)
        {
            return !string.IsNullOrEmpty(folderTypeGuid) && contentTypes.TryGetValue(folderTypeGuid, out var contentType) ? contentType : null;
        }
    }
}
