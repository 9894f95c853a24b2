using System.Collections.Generic;
using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Catalog
{
    /// <summary>
    /// Where the supply data of a catalog item comes from (schematic links, vault, database, manual) and its part choices.
    /// </summary>
    public interface IBomSupplyInfo
    {
        IAggregateResult UpdateResult { get; }
        List<IBomManufacturerLink> ManufacturerLinks { get; }
        IBomPartChoiceCollection PartChoices { get; }
        bool LinkedToVault { get; }
        bool UpdatePartChoices(IEnumerable<IBomPartChoice> partChoices, bool compareBeforeUpdate = false);
        bool IsUpdated { get; }
        BomParameterSource ParameterSource { get; }
    }

    public interface IBomSchematicSupplyInfo : IBomSupplyInfo
    {
        IEnumerable<IBomSupplierLink> SupplierLinks { get; }
    }

    public interface IBomDatabaseSupplyInfo : IBomSupplyInfo
    {
        string TableName { get; set; }
    }

    public interface IBomVaultSupplyInfo : IBomSupplyInfo
    {
        IParameterList ItemParameters { get; set; }
        IParameterList RevisionParameters { get; set; }
        bool IsActive { get; set; }
        string VaultGuid { get; set; }
        string VaultName { get; set; }
        string ItemGuid { get; set; }
        string ItemHrid { get; set; }
        string RevisionGuid { get; set; }
        string RevisionId { get; set; }
        string RevisionHrid { get; set; }
        string RevisionDescription { get; set; }
        string RevisionComment { get; set; }
        bool IsRevisionUpToDate { get; set; }
        string ComponentType { get; set; }
        string Folder { get; set; }
        string LifeCycleStateGuid { get; set; }
        string LifeCycleStateHrid { get; set; }
        string LifeCycleStateColor { get; set; }
        bool IsInitialLifeCycleState { get; set; }
        bool IsApplicableLifeCycleState { get; set; }
        bool HasRevisionData { get; set; }
    }
}
