using System.Collections.Generic;
using System.IO;
using System.Linq;
using LibraryMigrator.Contracts.Violations;
using RT_IntegratedLibrary;

namespace LibraryMigrator.Contracts
{
    /// <summary>
    /// Where and how one kind of entity of a library is released: folder, item naming, lifecycle
    /// definition and revision naming scheme.
    /// </summary>
    public class EntityTypeSetting
    {
        public EntityTypeSetting(EntityType entityType, string entityName, string entityContentTypeGuid)
        {
            EntityType = entityType;
            EntityName = entityName;
            EntityContentTypeGuid = entityContentTypeGuid;
        }

        public EntityType EntityType { get; }

        public string EntityName { get; }

        public string EntityContentTypeGuid { get; }

        public ValueSettingsBool IsIncluded { get; set; } = new ValueSettingsBool(true);

        public ValueSettingsString NamingScheme { get; set; } = new ValueSettingsString(string.Empty);

        public ValueSettingsString FolderPath { get; set; } = new ValueSettingsString(string.Empty);

        public ValueSettingsLifeCycleDefinition LifeCycleDefinition { get; set; } = new ValueSettingsLifeCycleDefinition();

        public ValueSettingsRevisionNamingScheme RevisionNamingScheme { get; set; } = new ValueSettingsRevisionNamingScheme();

        public EntityTypeSetting Clone()
        {
            return new EntityTypeSetting(EntityType, EntityName, EntityContentTypeGuid)
            {
                IsIncluded = (ValueSettingsBool)IsIncluded.Clone(),
                NamingScheme = (ValueSettingsString)NamingScheme.Clone(),
                FolderPath = (ValueSettingsString)FolderPath.Clone(),
                LifeCycleDefinition = (ValueSettingsLifeCycleDefinition)LifeCycleDefinition.Clone(),
                RevisionNamingScheme = (ValueSettingsRevisionNamingScheme)RevisionNamingScheme.Clone(),
            };
        }
    }

    /// <summary>
    /// The migration settings of one library: component type and template, parameter, datasheet
    /// and part choice mappings, per-entity release settings, splitting and violation levels.
    /// A backup keeps the defaults the user can go back to.
    /// </summary>
    public class LibrarySettings
    {
        private const string NamingSchemeFormat = "$CONTENT_TYPE_CODE-{0:000}-{{00000}}";

        private LibrarySettings backup;

        public LibrarySettings(TLibraryKind libraryKind, TLibraryType libraryType, string folderPath, LifeCycleDefinitionManager lifeCycleDefinitionManager,
            RevisionNamingSchemeManager revisionNamingSchemeManager, FeatureAllowance featureAllowance)
        {
            LibraryKind = libraryKind;
            LibraryType = libraryType;
            FolderPath = folderPath;

            ComponentTemplate = featureAllowance.ComponentTemplates
                ? new ValueSettingsComponentTemplate(ComponentTemplateAction.AssignComponentTypeBasedSuitableComponentTemplate, string.Empty, string.Empty, string.Empty, string.Empty)
                : new ValueSettingsComponentTemplate(ComponentTemplateAction.SelectFolderForComponentType, string.Empty, string.Empty, string.Empty, string.Empty);

            var rootFolder = folderPath ?? string.Empty;
            if (libraryKind == TLibraryKind.Component)
            {
                EntityTypeSettingList.Add(CreateEntityTypeSetting(EntityType.Component, "Component", ContentTypeGuids.Component, Path.Combine(rootFolder, @"Components\[ComponentType]"), lifeCycleDefinitionManager, revisionNamingSchemeManager));
                EntityTypeSettingList.Add(CreateEntityTypeSetting(EntityType.ComponentTemplate, "Component Template", ContentTypeGuids.ComponentTemplate, Path.Combine(rootFolder, "Component Templates"), lifeCycleDefinitionManager, revisionNamingSchemeManager));
            }
            EntityTypeSettingList.Add(CreateEntityTypeSetting(EntityType.Symbol, "Symbol", ContentTypeGuids.Symbol, Path.Combine(rootFolder, @"Symbols\[LibraryName]"), lifeCycleDefinitionManager, revisionNamingSchemeManager));
            EntityTypeSettingList.Add(CreateEntityTypeSetting(EntityType.Footprint, "Footprint", ContentTypeGuids.Footprint, Path.Combine(rootFolder, @"Footprints\[LibraryName]"), lifeCycleDefinitionManager, revisionNamingSchemeManager));
            EntityTypeSettingList.Add(CreateEntityTypeSetting(EntityType.Simulation, "Simulation Model", ContentTypeGuids.Simulation, Path.Combine(rootFolder, @"Simulation Models\[LibraryName]"), lifeCycleDefinitionManager, revisionNamingSchemeManager));
            RecreateEntityNamingTemplateList(featureAllowance, 1, null);

            foreach (var kind in new[]
            {
                ViolationKind.PartChoiceMappingIsInvalid, ViolationKind.IsDuplicated, ViolationKind.ComponentIsDuplicatedByParameter,
                ViolationKind.ComponentIsDuplicatedByPartNumber, ViolationKind.DatasheetNotFound, ViolationKind.TypeIsUndefined,
                ViolationKind.ParameterValueIsEmpty, ViolationKind.PinMappingNotSupported, ViolationKind.SimulationParametersSkipped,
            })
            {
                ViolationList.Add(new ViolationSettingsBase(kind, kind.ToString(), ViolationLevel.Warning));
            }
        }

        private LibrarySettings(LibrarySettings source)
        {
            CopyFrom(source);
        }

        public TLibraryKind LibraryKind { get; }

        public TLibraryType LibraryType { get; }

        /// <summary>
        /// The vault folder the library's entity folders are created under (child libraries of a
        /// split get the same one).
        /// </summary>
        public string FolderPath { get; }

        public SettingsKind Kind { get; set; }

        /// <summary>
        /// Set when the settings came from an imported configuration file.
        /// </summary>
        public bool ConfigurationUsed { get; set; }

        public bool IsSplitted { get; set; }

        public bool IsSkipped { get; set; }

        public bool IsBackupCreated => backup != null;

        public ValueSettingsBool IncludeDatasheets { get; set; } = new ValueSettingsBool(true);

        public Splitting Splitting { get; set; } = new Splitting();

        public ValueSettingsString ComponentType { get; set; } = new ValueSettingsString(string.Empty);

        public ValueSettingsComponentTemplate ComponentTemplate { get; set; }

        public ValueSettingsString ComponentUniqueField { get; set; } = new ValueSettingsString(string.Empty);

        /// <summary>
        /// Item naming scheme of migrated datasheets; empty means the default scheme.
        /// </summary>
        public string DatasheetNameTemplate { get; set; }

        public List<ParameterMapping> ParameterMappingList { get; private set; } = new List<ParameterMapping>();

        public List<DatasheetMapping> DatasheetMappingList { get; private set; } = new List<DatasheetMapping>();

        public List<PartChoiceMapping> PartChoiceMappingList { get; private set; } = new List<PartChoiceMapping>();

        public List<EntityTypeSetting> EntityTypeSettingList { get; private set; } = new List<EntityTypeSetting>();

        public List<ViolationSettingsBase> ViolationList { get; private set; } = new List<ViolationSettingsBase>();

        public EntityTypeSetting GetEntityTypeSetting(EntityType entityType)
        {
            return EntityTypeSettingList.FirstOrDefault(i => i.EntityType == entityType);
        }

        public void AddParameterMapping(DataSource source, bool isRequired, string serverParameter, string sourceParameter, string typeGuid)
        {
            ParameterMappingList.Add(new ParameterMapping
            {
                Source = source,
                IsRequired = isRequired,
                ServerParameter = serverParameter,
                SourceParameter = sourceParameter,
                Type = Utils.GetParameterTypeNameByGuid(typeGuid)
            });
        }

        public void AddDatasheetMapping(string descriptionParameter, string urlParameter)
        {
            DatasheetMappingList.Add(new DatasheetMapping { DescriptionParameter = descriptionParameter, URLParameter = urlParameter });
        }

        /// <summary>
        /// Server parameters that get a value from the source, each once, in mapping order: the
        /// candidates for identifying a component.
        /// </summary>
        public List<string> GetAvailableUniqueFieldList()
        {
            var result = new List<string>();
            foreach (var mapping in ParameterMappingList)
            {
                if (string.IsNullOrEmpty(mapping.ServerParameter) || string.IsNullOrEmpty(mapping.SourceParameter) || !mapping.IsImported
                    || mapping.SourceParameter.IsSameText(ParameterMapping.AutoSourceParameter) || result.Exists(i => i.IsSameText(mapping.ServerParameter)))
                {
                    continue;
                }
                result.Add(mapping.ServerParameter);
            }
            return result;
        }

        /// <summary>
        /// Gives the entities their default item naming scheme, numbered by the library's index
        /// in the vault ("$CONTENT_TYPE_CODE-007-{00000}"), so libraries do not share item IDs.
        /// Only the given settings (all when null) that the user has not changed are renamed;
        /// templates get one only where the vault allows component templates.
        /// </summary>
        public void RecreateEntityNamingTemplateList(FeatureAllowance featureAllowance, int libraryIndex, List<EntityTypeSetting> entityTypeSettingList)
        {
            foreach (var setting in EntityTypeSettingList)
            {
                if (entityTypeSettingList != null && !entityTypeSettingList.Contains(setting) || setting.NamingScheme.IsModifiedByUser)
                {
                    continue;
                }
                if (setting.EntityType == EntityType.ComponentTemplate && !featureAllowance.ComponentTemplates)
                {
                    setting.NamingScheme = new ValueSettingsString(string.Empty);
                    continue;
                }
                setting.NamingScheme = new ValueSettingsString(string.Format(NamingSchemeFormat, libraryIndex));
            }
        }

        public void CreateBackup()
        {
            backup = new LibrarySettings(this);
        }

        /// <summary>
        /// Goes back to the settings saved by CreateBackup; nothing happens without one.
        /// </summary>
        public void RestoreBackup()
        {
            if (backup != null)
            {
                CopyFrom(backup);
            }
        }

        private void CopyFrom(LibrarySettings source)
        {
            Kind = source.Kind;
            ConfigurationUsed = source.ConfigurationUsed;
            IsSplitted = source.IsSplitted;
            IsSkipped = source.IsSkipped;
            IncludeDatasheets = (ValueSettingsBool)source.IncludeDatasheets.Clone();
            Splitting = source.Splitting.Clone();
            ComponentType = (ValueSettingsString)source.ComponentType.Clone();
            ComponentTemplate = (ValueSettingsComponentTemplate)source.ComponentTemplate.Clone();
            ComponentUniqueField = (ValueSettingsString)source.ComponentUniqueField.Clone();
            DatasheetNameTemplate = source.DatasheetNameTemplate;
            ParameterMappingList = source.ParameterMappingList.Select(i => i.Clone()).ToList();
            DatasheetMappingList = source.DatasheetMappingList.Select(i => i.Clone()).ToList();
            PartChoiceMappingList = source.PartChoiceMappingList.Select(i => i.Clone()).ToList();
            EntityTypeSettingList = source.EntityTypeSettingList.Select(i => i.Clone()).ToList();
            ViolationList = source.ViolationList.Select(i => i.Clone()).ToList();
        }

        private static EntityTypeSetting CreateEntityTypeSetting(EntityType entityType, string entityName, string contentTypeGuid, string folderPath,
            LifeCycleDefinitionManager lifeCycleDefinitionManager, RevisionNamingSchemeManager revisionNamingSchemeManager)
        {
            var result = new EntityTypeSetting(entityType, entityName, contentTypeGuid) { FolderPath = new ValueSettingsString(folderPath) };
            result.LifeCycleDefinition.Value = lifeCycleDefinitionManager?.FindFirstLifeCycleDefinition(contentTypeGuid);
            result.RevisionNamingScheme.Value = revisionNamingSchemeManager?.FindFirstRevisionNamingScheme(contentTypeGuid);
            return result;
        }
    }
}
