/*
 * Converts an in-memory LibrarySettings object into the serializable LibrarySettingsStoreData tree
 * declared alongside it. ExportLibrarySettings is the only public entry point. It copies scalar
 * flags directly and passes each nested settings object or list element to a private converter for
 * that type, which builds a new store object. No state is kept between calls. Some converters
 * simplify richer types: lifecycle and revision naming choices become their Guid, parameter types
 * become a Guid looked up by name, and violations keep only their kind and level.
 */
using LibraryMigrator.Contracts;
using LibraryMigrator.Contracts.Violations;
using LibraryMigrator.Engine.ImportExport.StoreData;
using System.Collections.Generic;
using System.Linq;

namespace LibraryMigrator.Engine.ImportExport.Services
{
    public static class ExportService
    {
        public static LibrarySettingsStoreData ExportLibrarySettings(LibrarySettings value)
        {
            var result = new LibrarySettingsStoreData
            {
                IsSplitted = value.IsSplitted,
                IsSkipped = value.IsSkipped,
                IncludeDatasheets = value.IncludeDatasheets.Value,
                Splitting = ExportSplitting(value.Splitting),
                ComponentType = ExportValueSettingsString(value.ComponentType),
                ComponentTemplate = ExportValueSettingsComponentTemplate(value.ComponentTemplate),
                ComponentUniqueField = ExportValueSettingsString(value.ComponentUniqueField)
            };

            // Each list is created empty and then filled, so an empty source list gives an empty,
            // non-null store list. A null source list makes Select throw ArgumentNullException,
            // and nothing is returned.
            result.ParameterMappingList = new List<ParameterMappingStoreData>();
            result.ParameterMappingList.AddRange(value.ParameterMappingList.Select((ParameterMapping map) => { return (ExportParameterMapping(map)); }));

            result.DatasheetMappingList = new List<DatasheetMappingStoreData>();
            result.DatasheetMappingList.AddRange(value.DatasheetMappingList.Select((DatasheetMapping map) => { return (ExportDatasheetMapping(map)); }));

            result.PartChoiceFieldMapList = new List<PartChoiceMappingStoreData>();
            // The source PartChoiceMappingList is written to the store property
            // PartChoiceFieldMapList. Because the names differ, a rename on either side must keep
            // this pairing.
            result.PartChoiceFieldMapList.AddRange(value.PartChoiceMappingList.Select((PartChoiceMapping map) => { return (ExportPartChoiceMapping(map)); }));

            result.EntityTypeSettingList = new List<EntityTypeSettingStoreData>();
            result.EntityTypeSettingList.AddRange(value.EntityTypeSettingList.Select((EntityTypeSetting entity) => { return (ExportEntityTypeSetting(entity)); }));

            result.ViolationList = new List<ViolationSettingsStoreData>();
            // Every violation is reduced to its Kind and Level, whatever concrete type derived
            // from ViolationSettingsBase it is.
            result.ViolationList.AddRange(value.ViolationList.Select((ViolationSettingsBase violation) => { return (ExportViolationSettings(violation)); }));

            return result;
        }

        static ValueSettingsStringStoreData ExportValueSettingsString(ValueSettingsString value)
        {
            return new ValueSettingsStringStoreData
            {
                Source = value.Source,
                ReadOnly = value.IsReadOnly,
                Value = value.Value
            };
        }

        static ComponentTemplateSettingsStoreData ExportValueSettingsComponentTemplate(ValueSettingsComponentTemplate value)
        {
            return new ComponentTemplateSettingsStoreData
            {
                Action = value.Action,
                LibraryName = value.LibraryName,
                ItemGuid = value.ItemGuid,
                RevisionGuid = value.RevisionGuid 
            };
        }

        /// <summary>
        /// Stores only the Guid of the chosen scheme, using the same string-valued shape as plain
        /// text settings. The null-conditional turns a null Value into a null stored Value instead
        /// of throwing.
        /// </summary>
        static ValueSettingsStringStoreData ExportValueSettingsRevisionNamingScheme(ValueSettingsRevisionNamingScheme value)
        {
            return new ValueSettingsStringStoreData
            {
                Source = value.Source,
                ReadOnly = value.IsReadOnly,
                Value = (value.Value?.Guid)
            };
        }

        /// <summary>
        /// Works like the revision naming converter: a null Value stores null, otherwise only its
        /// Guid is kept.
        /// </summary>
        static ValueSettingsStringStoreData ExportValueSettingsLifeCycleDefinition(ValueSettingsLifeCycleDefinition value)
        {
            return new ValueSettingsStringStoreData
            {
                Source = value.Source,
                ReadOnly = value.IsReadOnly,
                Value = (value.Value?.Guid)
            };
        }

        /// <summary>
        /// The parameter type is stored as the Guid string that Utils.GetParameterTypeGuidByName
        /// returns for the type name, not as the name itself.
        /// </summary>
        static ParameterMappingStoreData ExportParameterMapping(ParameterMapping value)
        {
            return new ParameterMappingStoreData
            {
                Source = value.Source,
                IsRequired = value.IsRequired,
                ServerParameter = value.ServerParameter,
                SourceParameter = value.SourceParameter,
                TypeGuid = Utils.GetParameterTypeGuidByName(value.Type)
            };
        }

        static DatasheetMappingStoreData ExportDatasheetMapping(DatasheetMapping value)
        {
            return new DatasheetMappingStoreData
            {
                DescriptionParameter = value.DescriptionParameter,
                URLParameter = value.URLParameter
            };
        }

        /// <summary>
        /// IsExcluded is the negation of IsIncluded.Value. For example, IsIncluded true is stored
        /// as IsExcluded false. NamingScheme and FolderPath are copied as strings, while
        /// LifeCycleDefinition and RevisionNamingScheme go through the Guid-only converters.
        /// </summary>
        static EntityTypeSettingStoreData ExportEntityTypeSetting(EntityTypeSetting value)
        {
            return new EntityTypeSettingStoreData
            {
                EntityType = value.EntityType,
                IsExcluded = !value.IsIncluded.Value,
                NamingScheme = ExportValueSettingsString(value.NamingScheme),
                FolderPath = ExportValueSettingsString(value.FolderPath),
                LifeCycleDefinition = ExportValueSettingsLifeCycleDefinition(value.LifeCycleDefinition),
                RevisionNamingScheme = ExportValueSettingsRevisionNamingScheme(value.RevisionNamingScheme)
            };
        }

        static PartChoiceMappingStoreData ExportPartChoiceMapping(PartChoiceMapping value)
        {
            return new PartChoiceMappingStoreData
            {
                IsSupplierData = value.IsSupplierData,
                IsCustom = value.IsCustom,
                NameFieldName = value.NameFieldName,
                PartNumberFieldName = value.PartNumberFieldName
            };
        }

        static ViolationSettingsStoreData ExportViolationSettings(ViolationSettingsBase value)
        {
            return new ViolationSettingsStoreData
            {
                Kind = value.Kind,
                Level = value.Level
            };
        }

        /// <summary>
        /// The List constructor enumerates the Select immediately, so the stored list is filled
        /// here and is not a lazy query over the source list.
        /// </summary>
        static SplittingStoreData ExportSplitting(Splitting value)
        {
            return new SplittingStoreData
            {
                IsCustomDesignatorMapping = value.IsCustomDesignatorMapping,
                CustomDesignatorMappingList = new List<CustomDesignatorMappingStoreData>(value.CustomDesignatorMappingList.Select((CustomDesignatorMapping map) => { return (ExportCustomDesignatorMapping(map)); })),
                IsParameterGrouping = value.IsParameterGrouping,
                GroupParameterName = value.GroupParameterName
            };
        }

        static CustomDesignatorMappingStoreData ExportCustomDesignatorMapping(CustomDesignatorMapping value)
        {
            return new CustomDesignatorMappingStoreData
            {
                ComponentType = value.ComponentType,
                Designators = value.Designators
            };
        }
    }
}
