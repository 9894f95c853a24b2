/*
 * Copies a stored settings snapshot (LibrarySettingsStoreData) into a live LibrarySettings model
 * through the single public method ImportLibrarySettings. Flags, the splitting block, the common
 * values and every mapping list are replaced outright. Entity type and violation settings are only
 * merged into entries the target already holds, matched by EntityType and Kind. Stored parameter
 * names are resolved against the caller's available parameter list with IsSameText, so the target
 * keeps the list's own spelling or an empty string when nothing matches. Templates, revision
 * naming schemes and life cycle definitions are looked up through the directory service and the
 * managers passed in.
 */
using System.Collections.Generic;
using System.Linq;
using LibraryMigrator.Contracts;
using LibraryMigrator.Contracts.Interfaces;
using LibraryMigrator.Contracts.Violations;
using LibraryMigrator.Engine.ImportExport.StoreData;
namespace LibraryMigrator.Engine.ImportExport.Services {

    /// <summary>
    /// const file import service
    /// </summary>
    public class ImportService {
        /// <summary>
        /// Used only when a stored component template has the SearchLibrary action.
        /// </summary>
        readonly IMigrationDirectoryService migrationDirectoryService;

        /// <summary>
        /// Create service
        /// </summary>
        /// <param name="migrationDirectoryService">Migration directory service</param>
        public ImportService(IMigrationDirectoryService migrationDirectoryService) {
            this.migrationDirectoryService = migrationDirectoryService;
        }

        /// <summary>
        /// const file import
        /// </summary>
        /// <param name="value">const data</param>
        /// <param name="target">targetModel</param>
        /// <param name="availableParameterList">available parameters</param>
        /// <param name="revisionNamingSchemeManager">revision naming scheme service</param>
        /// <param name="lifeCycleDefinitionManager">Life cycle definition service</param>
        public void ImportLibrarySettings(LibrarySettingsStoreData value, LibrarySettings target, List<string> availableParameterList, RevisionNamingSchemeManager revisionNamingSchemeManager, LifeCycleDefinitionManager lifeCycleDefinitionManager) {
            target.IsSplitted = value.IsSplitted;
            target.IsSkipped = value.IsSkipped;
            target.IncludeDatasheets = new ValueSettingsBool(value.IncludeDatasheets);

            // Builds a new Splitting rather than updating the existing one, so nothing from the
            // target's previous splitting survives.
            target.Splitting = ImportSplitting(value.Splitting);

            //common
            target.ComponentType = ImportValueSettingsString(value.ComponentType);
            target.ComponentTemplate =ImportValueSettingsComponentTemplate( value.ComponentTemplate);

            //parameter mappings
            target.ParameterMappingList.Clear();
            // Each list is cleared before AddRange, so an import replaces the mappings instead of
            // appending to them; entries whose names are not found in availableParameterList are
            // still added, with empty parameter names.
            target.ParameterMappingList.AddRange(value.ParameterMappingList.Select(map => ImportParameterMapping(map, availableParameterList)));
            target.DatasheetMappingList.Clear();
            target.DatasheetMappingList.AddRange(value.DatasheetMappingList.Select(map => ImportDatasheetMapping(map, availableParameterList)));

            //partchoice
            target.PartChoiceMappingList.Clear();
            target.PartChoiceMappingList.AddRange(value.PartChoiceFieldMapList.Select(map => ImportPartChoiceMapping(map, availableParameterList)));

            //entity settgins
            foreach (EntityTypeSetting entityTypeSetting in target.EntityTypeSettingList) {
                // Only entity types already in the target are updated: stored entries for other
                // types are ignored, target entries with no stored data keep their current values,
                // and if the store repeats a type the first entry wins.
                EntityTypeSettingStoreData entitySettingData = value.EntityTypeSettingList.FirstOrDefault(i => i.EntityType == entityTypeSetting.EntityType);
                if (entitySettingData is null) {
                    continue;

                } else {
                    this.ImportEntityTypeSetting(entitySettingData, entityTypeSetting, revisionNamingSchemeManager, lifeCycleDefinitionManager);
                }
            }

            //violation settgins
            foreach (var violation in target.ViolationList) {
                // Same merge rule as for entity types, keyed by Kind: unmatched target violations
                // are left unchanged.
                ViolationSettingsStoreData violationData = value.ViolationList.FirstOrDefault(i => i.Kind == violation.Kind);
                if (violationData is null) {
                    continue;

                } else {
                    ImportViolationSettings(violationData, violation);
                }
            }

            //unique column
            target.ComponentUniqueField = ImportComponentUniqueField(target, value.ComponentUniqueField);

            //-- Flag for the corresponding settings file
            //*Required in current spec
            //This can only be determined by the user's operation when it can be omitted (*information can be omitted for projects in which data has been migrated in the past)
            target.ConfigurationUsed = true;

            //--Conversion destination format type (must be uploaded)
            target.Kind = SettingsKind.Json;
        }

        /// <summary>
        /// Resolves the stored unique field against the settings' candidate list, falling back when
        /// the stored value is null, empty or unmatched. Example: stored "PartNo" with candidates
        /// ["Name","Value"] gives "Name"; with ["Value","Code"] it gives "Value"; with no
        /// candidates the result is null.
        /// </summary>
        private ValueSettingsString ImportComponentUniqueField(LibrarySettings settings, ValueSettingsStringStoreData value) {
            List<string> availableParameterList = settings.GetAvailableUniqueFieldList();

            // Starting empty sends a null store object or an empty stored value straight to the
            // fallback below.
            string result = string.Empty;
            string componentUniqueField = value?.Value;
            if (!string.IsNullOrEmpty(componentUniqueField)) {
                result = availableParameterList.FirstOrDefault(i => i.IsSameText(componentUniqueField));
            }

            //read～<auto> lookup.
            //Does not specify name, specifies name (if it exists)
            if (string.IsNullOrEmpty(result)) {
                result = availableParameterList.Contains("Name") ? "Name" : availableParameterList.FirstOrDefault();
            }
            return new ValueSettingsString(result);
        }

        #region Common / Template

        /// <summary>
        /// Copies value, source and read-only flag; unlike the unique field, a null store object is
        /// not checked here and would throw.
        /// </summary>
        private ValueSettingsString ImportValueSettingsString(ValueSettingsStringStoreData value) {
            var result = new ValueSettingsString(value.Value);
            result.Source     = value.Source;
            result.IsReadOnly = value.ReadOnly;
            return result;
        }
        /// <summary>
        /// Turns the stored action into a template. Skip gives an empty Skip template, and
        /// UseLibrary keeps the library name. Without a library name, UseLibrary becomes
        /// UseBlankComponent. SearchLibrary asks the directory service by revision GUID and uses a
        /// blank component when it returns null. Any other action also yields a blank component.
        /// </summary>
        private ValueSettingsComponentTemplate ImportValueSettingsComponentTemplate(ComponentTemplateSettingsStoreData value) {

            switch (value.Action) {
                case ComponentTemplateAction.Skip:
                    return new ValueSettingsComponentTemplate(ComponentTemplateAction.Skip, "", "", "", "");

                case ComponentTemplateAction.UseLibrary:
                    if (!string.IsNullOrEmpty(value.LibraryName)) {
                        return new ValueSettingsComponentTemplate(ComponentTemplateAction.UseLibrary, value.LibraryName, "", "", "");
                    } else {
                        return new ValueSettingsComponentTemplate(ComponentTemplateAction.UseBlankComponent, "", "", "", "");
                    }
                case ComponentTemplateAction.SearchLibrary:
                    // The out flag from the lookup is discarded; only a null result triggers the
                    // fallback.
                    ValueSettingsComponentTemplate result = migrationDirectoryService.GetComponentTemplate(value.RevisionGuid, out bool _);
                    if (result != null)
                        return result;
                    return new ValueSettingsComponentTemplate(ComponentTemplateAction.UseBlankComponent, "", "", "", "");
            }
            return new ValueSettingsComponentTemplate(ComponentTemplateAction.UseBlankComponent, "", "", "", "");
        }
        /// <summary>
        /// Value stays at its default when the stored name is empty; otherwise the manager looks
        /// the name up within the given content type GUID.
        /// </summary>
        private ValueSettingsRevisionNamingScheme ImportValueSettingsRevisionNamingScheme(ValueSettingsStringStoreData value, string contentTypeGuid, RevisionNamingSchemeManager manager) {
            var result = new ValueSettingsRevisionNamingScheme();
            result.Source     = value.Source;
            result.IsReadOnly = value.ReadOnly;

            if (!string.IsNullOrEmpty(value.Value)) {
                result.Value = manager.FindRevisionNamingScheme(contentTypeGuid, value.Value);
            }
            return result;
        }
        /// <summary>
        /// Same pattern as the revision naming scheme: empty stored names leave Value unset, and
        /// other names are resolved by the manager per content type.
        /// </summary>
        private ValueSettingsLifeCycleDefinition ImportValueSettingsLifeCycleDefinition(ValueSettingsStringStoreData value, string contentTypeGuid, LifeCycleDefinitionManager manager) {
            var result = new ValueSettingsLifeCycleDefinition();
            result.Source     = value.Source;
            result.IsReadOnly = value.ReadOnly;

            if (!string.IsNullOrEmpty(value.Value)) {
                result.Value = manager.FindLifeCycleDefinition(contentTypeGuid, value.Value);
            }
            return result;
        }

        #endregion

        #region Parameter Mapping

        /// <summary>
        /// The "&lt;Auto&gt;" and "&lt;Skip&gt;" markers are kept exactly as stored, while any
        /// other name is replaced by the matching available entry or by an empty string. The type
        /// name is derived from the stored TypeGuid.
        /// </summary>
        private ParameterMapping ImportParameterMapping(ParameterMappingStoreData value, List<string> availableParameterList) {
            string parameter = string.Empty;
            if (value.SourceParameter.IsSameText("<Auto>") || value.SourceParameter.IsSameText("<Skip>")) {
                parameter = value.SourceParameter;
            } else {
                parameter = availableParameterList.FirstOrDefault(i => i.IsSameText(value.SourceParameter)) ?? string.Empty;
            }

            return new ParameterMapping {
                Source          = value.Source,
                IsRequired      = value.IsRequired,
                ServerParameter = value.ServerParameter,
                SourceParameter = parameter,
                Type            = Utils.GetParameterTypeNameByGuid(value.TypeGuid),
            };
        }
        /// <summary>
        /// An unmatched description or URL parameter becomes an empty string rather than keeping
        /// the stored name.
        /// </summary>
        private DatasheetMapping ImportDatasheetMapping(DatasheetMappingStoreData value, List<string> availableParameterList) {
            return new DatasheetMapping {
                DescriptionParameter = availableParameterList.FirstOrDefault(i => i.IsSameText(value.DescriptionParameter)) ?? string.Empty,
                URLParameter = availableParameterList.FirstOrDefault(i => i.IsSameText(value.URLParameter)) ?? string.Empty,
            };
        }

        #endregion

        #region EntityTypeSetting

        private void ImportEntityTypeSetting(EntityTypeSettingStoreData value, EntityTypeSetting target, RevisionNamingSchemeManager revisionNamingSchemeManager, LifeCycleDefinitionManager lifeCycleDefinitionManager) {
            // The store records exclusion, so the flag is inverted to fill IsIncluded.
            target.IsIncluded = new ValueSettingsBool(!value.IsExcluded);

            target.NamingScheme  = ImportValueSettingsString(value.NamingScheme);
            target.FolderPath    = ImportValueSettingsString(value.FolderPath);

            // Both lookups use the target's EntityContentTypeGuid rather than anything stored, so
            // they are scoped to the live entity type.
            target.LifeCycleDefinition  = ImportValueSettingsLifeCycleDefinition(value.LifeCycleDefinition, target.EntityContentTypeGuid, lifeCycleDefinitionManager);
            target.RevisionNamingScheme = ImportValueSettingsRevisionNamingScheme(value.RevisionNamingScheme, target.EntityContentTypeGuid, revisionNamingSchemeManager);
        }

        #endregion

        #region partchoice

        /// <summary>
        /// The name and part number fields are resolved against the available list, and an
        /// unmatched field becomes an empty string. The supplier and custom flags are copied
        /// unchanged.
        /// </summary>
        private PartChoiceMapping ImportPartChoiceMapping(PartChoiceMappingStoreData value, List<string> availableParameterList) {

            //Parameter names differ from those from servers at storage cache
            string nameFieldName =       availableParameterList.FirstOrDefault(i => i.IsSameText(value.NameFieldName)) ?? string.Empty; ;
            string partNumberFieldName = availableParameterList.FirstOrDefault(i => i.IsSameText(value.PartNumberFieldName)) ?? string.Empty; ;

            return new PartChoiceMapping(value.IsSupplierData, value.IsCustom, nameFieldName, partNumberFieldName);
        }
        #endregion

        #region violation

        /// <summary>
        /// Only the level is imported; any other violation properties on the target keep their
        /// current values.
        /// </summary>
        private void ImportViolationSettings(ViolationSettingsStoreData value, ViolationSettingsBase target) {
            target.Level = value.Level;
        }
        #endregion

        #region
        /// <summary>
        /// GroupParameterName and the custom designator mappings are copied as stored, without
        /// being checked against the available parameter list.
        /// </summary>
        private Splitting ImportSplitting(SplittingStoreData value) {
            var result = new Splitting {
                IsCustomDesignatorMapping = value.IsCustomDesignatorMapping,
                IsParameterGrouping       = value.IsParameterGrouping,
                GroupParameterName        = value.GroupParameterName,
            };
            result.CustomDesignatorMappingList.AddRange(value.CustomDesignatorMappingList.Select(i => ImportCustomDesignatorMapping(i)));

            return result;
        }

        /// <summary>
        /// Copies component type and designators one-to-one for each stored mapping.
        /// </summary>
        private CustomDesignatorMapping ImportCustomDesignatorMapping(CustomDesignatorMappingStoreData value) {
            return new CustomDesignatorMapping {
                ComponentType = value.ComponentType,
                Designators   = value.Designators,
            };
        }
        #endregion
    }
}
