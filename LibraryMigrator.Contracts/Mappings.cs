using System.Collections.Generic;
using LibraryMigrator.Contracts.Violations;

namespace LibraryMigrator.Contracts
{
    /// <summary>
    /// Maps a source library parameter (or the markers "&lt;Auto&gt;" and "&lt;Skip&gt;") to a
    /// server parameter of a type.
    /// </summary>
    public class ParameterMapping
    {
        public const string AutoSourceParameter = "<Auto>";
        public const string SkipSourceParameter = "<Skip>";

        public DataSource Source { get; set; }

        public bool IsRequired { get; set; }

        public string ServerParameter { get; set; }

        public string SourceParameter { get; set; }

        /// <summary>
        /// Parameter type name (see Utils.GetParameterTypeGuidByName).
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// False when the source parameter is skipped, so no value reaches the server.
        /// </summary>
        public bool IsImported => !SourceParameter.IsSameText(SkipSourceParameter);

        public ParameterMapping Clone()
        {
            return (ParameterMapping)MemberwiseClone();
        }
    }

    /// <summary>
    /// The two source fields that give a part choice: a manufacturer (or supplier) name and its
    /// part number.
    /// </summary>
    public class PartChoiceMapping
    {
        public PartChoiceMapping(bool isSupplierData, bool isCustom, string nameFieldName, string partNumberFieldName)
        {
            IsSupplierData = isSupplierData;
            IsCustom = isCustom;
            NameFieldName = nameFieldName;
            PartNumberFieldName = partNumberFieldName;
        }

        public bool IsSupplierData { get; set; }

        public bool IsCustom { get; set; }

        public string NameFieldName { get; set; }

        public string PartNumberFieldName { get; set; }

        public PartChoiceMapping Clone()
        {
            return (PartChoiceMapping)MemberwiseClone();
        }
    }

    /// <summary>
    /// The source parameters holding a datasheet's description and its URL (or file path).
    /// </summary>
    public class DatasheetMapping
    {
        public string DescriptionParameter { get; set; }

        public string URLParameter { get; set; }

        public DatasheetMapping Clone()
        {
            return (DatasheetMapping)MemberwiseClone();
        }
    }

    /// <summary>
    /// A component type and the comma-separated designator prefixes of its components.
    /// </summary>
    public class CustomDesignatorMapping
    {
        public string ComponentType { get; set; }

        public string Designators { get; set; }

        public CustomDesignatorMapping Clone()
        {
            return (CustomDesignatorMapping)MemberwiseClone();
        }
    }

    /// <summary>
    /// How a library is split into child libraries: by designator mapping and/or by the values of
    /// a grouping parameter.
    /// </summary>
    public class Splitting
    {
        public bool IsCustomDesignatorMapping { get; set; }

        public List<CustomDesignatorMapping> CustomDesignatorMappingList { get; } = new List<CustomDesignatorMapping>();

        public bool IsParameterGrouping { get; set; }

        public string GroupParameterName { get; set; }

        public Splitting Clone()
        {
            var result = new Splitting
            {
                IsCustomDesignatorMapping = IsCustomDesignatorMapping,
                IsParameterGrouping = IsParameterGrouping,
                GroupParameterName = GroupParameterName,
            };
            CustomDesignatorMappingList.ForEach(i => result.CustomDesignatorMappingList.Add(i.Clone()));
            return result;
        }
    }
}

namespace LibraryMigrator.Contracts.Violations
{
    /// <summary>
    /// The level a library reports one kind of violation at; None turns the check off.
    /// </summary>
    public class ViolationSettingsBase
    {
        public ViolationSettingsBase(ViolationKind kind, string name, ViolationLevel level)
        {
            Kind = kind;
            Name = name;
            Level = level;
        }

        public ViolationKind Kind { get; }

        public string Name { get; }

        public ViolationLevel Level { get; set; }

        public ViolationSettingsBase Clone()
        {
            return (ViolationSettingsBase)MemberwiseClone();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
