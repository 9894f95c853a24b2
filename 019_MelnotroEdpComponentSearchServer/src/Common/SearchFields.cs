/*
 * Collects field-name strings as compile-time constants, so referring code shares one spelling of
 * each name. Most values repeat the constant's name exactly; the exceptions are marked below.
 */
namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Common
{
    public static class SearchFields
    {
        /// <summary>
        /// Being const, each value is copied into calling assemblies at compile time, so changing a
        /// value requires rebuilding those assemblies.
        /// </summary>
        public const string AncestorRevisionGUID = "AncestorRevisionGUID";
        public const string Cat = "Cat";
        public const string Comment = "Comment";
        public const string ComponentType = "ComponentType";
        public const string ContentType = "ContentType";
        public const string ContentTypeGUID = "ContentTypeGUID";
        public const string CreatedAt = "CreatedAt";
        public const string CreatedBy = "CreatedBy";
        public const string CreatedByGUID = "CreatedByGUID";
        public const string Description = "Description";
        public const string DynamicData = "DynamicData";
        public const string Folder = "Folder";
        public const string FolderGUID = "FolderGUID";
        public const string HRID = "HRID";
        public const string Id = "Id";
        public const string ItemDescription = "ItemDescription";
        public const string ItemGUID = "ItemGUID";
        public const string ItemHRID = "ItemHRID";
        public const string LatestRevision = "LatestRevision";
        public const string LifeCycle = "LifeCycle";
        public const string LifeCycleStateGUID = "LifeCycleStateGUID";
        public const string ModifiedBy = "ModifiedBy";
        public const string ReleaseDate = "ReleaseDate";
        public const string ReleaseDateNum = "ReleaseDateNum";
        public const string SubmitDate = "SubmitDate";
        public const string ReleaseNote = "ReleaseNote";
        public const string RevisionId = "RevisionId";
        public const string RevisionNamingSchemeGUID = "RevisionNamingSchemeGUID";
        public const string SourceGUID = "SourceGUID";
        public const string SourceVaultGUID = "SourceVaultGUID";
        public const string Text = "Text";
        public const string Updated = "Updated";
        public const string UpdatedByGUID = "UpdatedByGUID";
        public const string AccessRights = "AccessRights";
        public const string AncestorItemRevisionGUID = "AncestorItemRevisionGUID";
        public const string FolderFullPath = "FolderFullPath";

        /// <summary>
        /// The value is spelled "NamingSchemeGuid" and differs in case from the constant's name, so
        /// case-sensitive comparisons must use this exact value.
        /// </summary>
        public const string NamingSchemeGUID = "NamingSchemeGuid";
        /// <summary>
        /// The value "RP_COUNT" does not match the constant's name; lookups must use the value.
        /// </summary>
        public const string RevisionParameterCount = "RP_COUNT";

        /// <summary>
        /// These three are named as prefixes, but they hold only the base strings, with no
        /// separator or suffix.
        /// </summary>
        public const string FootprintDescPrefix = "FootprintDescription";
        public const string FootprintHRIDPrefix = "FootprintRevisionID";
        public const string FootprintNamePrefix = "FootprintName";

        /// <summary>
        /// The value is upper-case "ACL", not "Acl".
        /// </summary>
        public const string Acl = "ACL";
        public const string Url = "Url";
        public const string IsActive = "IsActive";
    }
}
