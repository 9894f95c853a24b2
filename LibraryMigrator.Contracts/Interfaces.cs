using System.Collections.Generic;
using LibraryMigrator.Contracts.Violations;
using Rt_EDMS;

namespace LibraryMigrator.Contracts.Interfaces
{
    /// <summary>
    /// An object the migrator's properties panel can show.
    /// </summary>
    public interface ILibraryMigratorEntity
    {
        LibraryMigratorEntityId ObjectId { get; }
    }

    /// <summary>
    /// What the properties panel shows when nothing is selected.
    /// </summary>
    public interface IEmptyConfiguration
    {
    }

    /// <summary>
    /// Edits of a library's settings made in the properties panel.
    /// </summary>
    public interface INotificationSettingsChanged
    {
        void ParameterMappingAdded(string serverParameter, string sourceParameter, string type);

        void ParameterMappingRemoved(string serverParameter);

        void ParameterMappingServerParameterChanged(string oldValue, string newValue);

        void ParameterMappingSourceParameterChanged(string serverParameter, string type, string oldSourceParameter, string newSourceParameter);

        void ParameterMappingTypeChanged(string serverParameter, string sourceParameter, string type);

        void PartChoiceMappingAdded(string nameFieldName, string partNumberFieldName);

        void PartChoiceMappingChanged(string oldNameFieldName, string oldPartNumberFieldName, string newNameFieldName, string newPartNumberFieldName);

        void PartChoiceMappingRemoved(string nameFieldName, string partNumberFieldName);

        void ViolationLevelChanged(ViolationKind kind, ViolationLevel level);
    }

    /// <summary>
    /// A library's settings as the properties panel edits them.
    /// </summary>
    public interface ILibraryConfiguration
    {
        string Name { get; }

        TLibraryKind Kind { get; set; }

        RT_IntegratedLibrary.TLibraryType Type { get; }

        string NativeComponentTypeName { get; }

        IMigrationDirectoryService MigrationDirectoryService { get; }

        ValueSettingsString ComponentType { get; set; }

        ValueSettingsComponentTemplate ComponentTemplate { get; set; }

        List<ParameterMapping> ParameterMappingList { get; }

        /// <summary>
        /// Names of the source library's parameters.
        /// </summary>
        List<string> ParameterNameList { get; }

        List<PartChoiceMapping> PartChoiceMappingList { get; }

        ValueSettingsString ComponentUniqueField { get; set; }

        bool IncludeDatasheets { get; set; }

        List<ViolationSettingsBase> ViolationConfigList { get; }

        void ResetToDefault();

        bool CanResetToDefault();
    }

    /// <summary>
    /// Server-side lists and lookups the library settings choose from.
    /// </summary>
    public interface IMigrationDirectoryService
    {
        IEDMS_Vault Vault { get; }

        bool CheckLoginToServer();

        bool CheckLoginToServer(out string errorMessage);

        FeatureAllowance GetFeatureAllowance();

        List<ComponentTypeTreeItem> GetAvailableComponentTypeList(ILibraryConfiguration[] configurationList);

        List<ValueSettingsComponentTemplate> GetAvailableComponentTemplateList();

        ValueSettingsComponentTemplate GetComponentTemplate(string revisionGuid, out bool isAdded);

        List<ValueSettingsString> GetAvailableComponentUniqueFieldList(ILibraryConfiguration[] configurationList);

        bool GetAssociatedComponentTemplate(string componentTypeName, out ValueSettingsComponentTemplate componentTemplate, out bool isAddedToCache);

        List<LifeCycleDefinition> GetAvailableLifeCycleDefinitionList(string contentTypeGuid);

        List<RevisionNamingScheme> GetAvailableRevisionNamingSchemeList(string contentTypeGuid);

        string GetItemNamingScheme(IULB_Folder folder, bool checkTemplate, out DataSource source);
    }

    /// <summary>
    /// The migrator document: libraries can be added to it from commands.
    /// </summary>
    public interface ILibraryMigratorServerDocument
    {
        void AddLibraries(string[] libraryPaths);
    }

    /// <summary>
    /// The migrator document's view, which exports and imports the migration configuration.
    /// </summary>
    public interface ILibraryMigratorServerDocumentView
    {
        bool CanExportConfiguration { get; }

        bool CanImportConfiguration { get; }

        void ExportConfiguration();

        void ImportConfiguration();
    }
}
