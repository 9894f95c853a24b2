/*
 * Declares the engine's access to the server: login checks, feature allowance, life cycle and
 * revision naming managers, component templates, the component type tag tree, folders and
 * manufacturer aliases. The category recognizers shown call only the two FindFullComponentType
 * lookups. They treat a null result as no match and move on to their next candidate.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;
using LibraryMigrator.Contracts;

using Rt_EDMS;
using Rt_ComponentLibrary;

namespace LibraryMigrator.Engine.Interfaces
{
    public interface IServerDataProvider
    {
        void Initialize(IPartProvider partProvider = null);

        IEDMS_Vault Vault { get; }
        
        bool CheckLoginToServer();

        /// <summary>
        /// This overload also hands back an error message through its out parameter, while the
        /// parameterless overload gives only the bool.
        /// </summary>
        bool CheckLoginToServer(out string errorMessage);
        
        FeatureAllowance GetFeatureAllowance();

        LifeCycleDefinitionManager GetLifeCycleDefinitionManager();

        RevisionNamingSchemeManager GetRevisionNamingSchemeManager();

        void ReloadComponentTemplateInfoList();

        List<ComponentTemplateInfo> GetComponentTemplateInfoList();

        ComponentTemplateInfo GetComponentTemplateInfoByItemGuid(string itemGuid, out bool isAdded);

        ComponentTemplateInfo GetComponentTemplateInfoByRevisionGuid(string revisionGuid, out bool isAdded);

        void ReloadComponentTypeTagList();

        Task ReloadComponentTypeTagListAsync();

        IEnumerable<ComponentTypeTreeItem> GetComponentTypes();

        IEnumerable<(string Value, string DisplayName)> GetComponentTypesFlat();

        IULB_Tag AddComponentTypeTag(string componentTypeTagName, string parentComponentTypeTagGuid);

        /// <summary>
        /// This overload finds a tag by name under a parent tag. The one-argument overload below
        /// takes a tag GUID instead of a name.
        /// </summary>
        IULB_Tag FindComponentTypeTag(string componentTypeTagName, string parentTagGuid);

        IULB_Tag FindComponentTypeTagByName(string componentTypeName);

        /// <param name="componentTypeTagGuid">Is NOT server GUID. It's tag GUID in range 1 .. N returned by CreateGuid()</param>
        IULB_Tag FindComponentTypeTag(string componentTypeTagGuid);

        string FindFullComponentTypeByTagGuid(string componentTypeTagGuid);
        
        /// <summary>
        /// Recognizers chain these two lookups with ?? across several candidate texts, so a chain
        /// falls through to its next candidate only when a lookup returns null.
        /// </summary>
        string FindFullComponentTypeStrict(string componentType);

        string FindFullComponentTypeStartsWith(string componentType);

        Task ReloadFolderListAsync();

        IULB_Folder FindFolderByName(string parentFolderGuid, string name);

        IULB_Folder FindFolderByNamePattern(string parentFolderGuid, string pattern);

        IULB_Folder GetFolderByGuid(string guid);

        string GetFolderFullPath(string folderGuid);

        void ReloadAssociatedComponentTemplateList();

        string GetAssociatedComponentTemplateRevisionGuid(string fullComponentTypeName);

        IComponentTemplate FindOrLoadComponentTemplate(string revisionGuid);

        string GetItemNamingScheme(IULB_Folder folder, bool checkTemplate, out DataSource source);

        void ReloadManufacturerInfoList();

        IReadOnlyList<string> GetManufacturerAliasNameList(string manufacturerName);
    }
}
