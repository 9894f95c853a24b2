/*
 * Holds string constants for the system designer: a server name, an unidentified-part marker, and
 * the parameter names under which ids, paths, net names and source details are stored.
 */
namespace Rt_SystemDesign.Interfaces
{
    public class Consts
    {
        public const string cSdServerName = "SystemDesigner";
        /// <summary>
        /// Text "$$$" used as the marker for a part that has no identity.
        /// </summary>
        public const string cSdUnidentifiedPart = "$$$";

        public const string cSdParameterName_Id = "Id";
        public const string cSdParameterName_ParentId = "ParentId";
        public const string cSdParameterName_SourceId = "SourceId";
        public const string cSdParameterName_ParentSourceId = "ParentSourceId";
        public const string cSdParameterName_PhysicalPath = "PhysicalPath";
        public const string cSdParameterName_NetName = "NetName";
        public const string cSdParameterName_ExternalNetName = "ExternalNetName";
        /// <summary>
        /// The stored string is "MatedMatedEntry", which differs from the field name. Refer to the
        /// constant rather than retyping the text.
        /// </summary>
        public const string cSdParameterName_MatedEntry = "MatedMatedEntry";
        public const string cSdParameterName_MatedPin = "MatedPin";
        public const string cSdParameterName_ConnectionDesignator = "ConnectionDesignator";
        public const string cSdParameterName_DesignItemId = "DesignItemId";
        public const string cSdParameterName_SourceLibraryName = "SourceLibraryName";
        public const string cSdParameterName_DatabaseTableName = "DatabaseTableName";
    }
}
