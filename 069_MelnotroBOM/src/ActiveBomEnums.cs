namespace Melnotro.ActiveBOM
{
    /// <summary>
    /// The ways the Active BOM shows its lines; each mode has its own visible columns and filter.
    /// </summary>
    public enum ActiveBomViewMode
    {
        Base = 0,
        Flat,
        Consolidated,
        Full,
        Edit,
        Variant,
        AlternativeGroup,
        ItemQuantities,
        Simple,
        SourceGrouped,
        UserGrouped
    }

    /// <summary>
    /// How the designators of a grouped line are written: "R1, R2, R3" (disabled), "R1-R3" (simple),
    /// "R1...R3" (spacing) or "R1-3" (consecutive ranges).
    /// </summary>
    public enum DesignatorGroupingType
    {
        Disabled = 0,
        None = Disabled,
        Simple,
        DesignatorAndValue = Simple,
        Spacing,
        ConsecutiveRanges
    }
}

namespace Melnotro.ActiveBOM.Catalog
{
    /// <summary>
    /// The kind of an Active BOM catalog item (stored by name in .BomDoc documents).
    /// </summary>
    public enum BomItemType
    {
        Unknown = 0,
        Automatic,
        Vault,
        Standard,
        Part,
        ManualVault,
        Custom,
        CustomRow,
        Reserved,
        Placeholder,
        Process,
        // Kinds used by the Active BOM document views.
        Component,
        CustomItem,
        Design,
        DesignVariant,
        DoNotFit,
        GenericComponent,
        Library,
        Manufacturer,
        Row,
        Supplier,
        VaultItem,
        Virtual
    }

    public enum BomItemStatus
    {
        Undefined = 0,
        ModifiedMapping
    }

    /// <summary>Where a part choice came from.</summary>
    public enum BomPartChoiceType
    {
        ActiveBom = 0,
        Vault,
        Automatic,
        Manual,
        ManualExisting
    }

    /// <summary>The (version 1 document) star rank of a part choice.</summary>
    public enum BomPartChoiceRank
    {
        NoRank = 0,
        Rank1 = 1,
        Rank2 = 2,
        Rank3 = 3
    }
}

namespace Melnotro.ActiveBOM.Solutions
{
    /// <summary>Supply risk of a part choice, best first.</summary>
    public enum BomPartChoiceRiskLevel
    {
        Best = 0,
        Ok,
        Risky,
        HighRisk
    }
}
