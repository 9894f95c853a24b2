/*
 * Holds a component's vault identity (vault, item and revision GUIDs) and revision details, and
 * writes them out as BOM parameters. ImportFrom copies only the three GUIDs from a repository
 * component, and both LinkedToVault and equality depend on those three values. ExportTo writes a
 * full set only when HasRevisionData is set: the item and/or revision parameter lists chosen by
 * the constructor flags, then fixed GUID, revision, lifecycle and folder entries.
 */
using System;
using Melnotro.BOM.Repository;
using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Catalog
{
    public sealed class VaultSupplyInfo : BomSupplyInfo, IBomVaultSupplyInfo, IEquatable<IBomVaultSupplyInfo>
    {
        public IParameterList ItemParameters { get; set; } = new ParameterList();

        public IParameterList RevisionParameters { get; set; } = new ParameterList();

        public bool IsActive { get; set; } = true;
        
        public const string RevisionStatusUpToDateValue = "Up to date";

        public const string RevisionStatusOutOfDateValue = "Out of date";

        public const string RevisionStatusDeletedValue = "Deleted";

        private const bool UseItemParametersDefault = true;

        private const bool UseRevisionParametersDefault = false;

        /// <summary>
        /// Both flags are fixed at construction: the single-argument constructor keeps item
        /// parameters on and revision parameters off, and only the constructor taking part choices
        /// can change them.
        /// </summary>
        private readonly bool useRevisionParameters;

        internal const string UnknownServerValue = "Unknown server";

        private readonly bool useItemParameters = UseItemParametersDefault;

        public VaultSupplyInfo(IBomCatalogItem catalogItem)
            : base(catalogItem)
        {
        }

        public VaultSupplyInfo(IBomCatalogItem catalogItem, 
                               IBomPartChoiceCollection partChoices, 
                               bool useItemParameters = UseItemParametersDefault, 
                               bool useRevisionParameters = UseRevisionParametersDefault)
            : base(catalogItem, partChoices)
        {
            this.useItemParameters = useItemParameters;
            this.useRevisionParameters = useRevisionParameters;
        }

        public string VaultGuid { get; set; }

        public string VaultName { get; set; }

        public string ItemGuid { get; set; }

        public string ItemHrid { get; set; }

        public string RevisionGuid { get; set; }

        public string RevisionId { get; set; }

        public string RevisionHrid { get; set; }

        public string RevisionDescription { get; set; }

        public string RevisionComment { get; set; }

        public bool IsRevisionUpToDate { get; set; }

        public string ComponentType { get; set; }

        public string Folder { get; set; }

        public string LifeCycleStateGuid { get; set; }

        public string LifeCycleStateHrid { get; set; }

        public string LifeCycleStateColor { get; set; }

        public bool IsInitialLifeCycleState { get; set; }

        public bool IsApplicableLifeCycleState { get; set; }

        public bool HasRevisionData { get; set; }

        #region Equals && Hashing

        public bool Equals(IBomVaultSupplyInfo other)
        {
            // Only the three GUIDs are compared, ordinally and with case. A null argument supplies
            // null for each GUID, so it equals an instance whose three GUIDs are all null.
            return string.Equals(VaultGuid, other?.VaultGuid) && 
                   string.Equals(ItemGuid, other?.ItemGuid) &&
                   string.Equals(RevisionGuid, other?.RevisionGuid);
        }

        public override bool Equals(object other)
        {
            var otherAsVaultSupplyInfo = other as IBomVaultSupplyInfo;
            return otherAsVaultSupplyInfo != null && Equals(otherAsVaultSupplyInfo);
        }

        public override int GetHashCode()
        {
            // If any GUID is null the lifted XOR becomes null and the hash falls back to 0; for
            // example, a null RevisionGuid alone gives 0.
            return  (VaultGuid?.GetHashCode() ^ ItemGuid?.GetHashCode() ^ RevisionGuid?.GetHashCode()) ?? 0; 
        }

        #endregion

        #region IBomSupplyInfo

        public override bool LinkedToVault
        {
            // Linked only when all three GUIDs are non-blank, so a whitespace GUID counts as
            // missing here although Equals still compares it as a value.
            get { return !string.IsNullOrWhiteSpace(VaultGuid) && !string.IsNullOrWhiteSpace(ItemGuid) && !string.IsNullOrWhiteSpace(RevisionGuid); }
        }
        
        public override void ImportFrom(IBomRepositoryComponent component)
        {
            VaultGuid = component.VaultGuid;
            ItemGuid = component.ItemGuid;
            RevisionGuid = component.RevisionGuid;
        }

        public override void ExportTo(IBomParameterDictionary parameters)
        {
            // The item list is written before the revision list, and the fixed entries below
            // follow both lists.
            if (HasRevisionData)
            {
                if (useItemParameters)
                {
                    foreach (var parameter in ItemParameters)
                    {
                        this.SetBomParameter(parameters, parameter.Key, parameter.Value);
                    }
                }

                if (useRevisionParameters)
                {
                    foreach (var parameter in RevisionParameters)
                    {
                        this.SetBomParameter(parameters, parameter.Key, parameter.Value);
                    }
                }


                this.SetBomParameter(parameters, "VaultGUID", VaultGuid);
                this.SetBomParameter(parameters, "ItemGUID", ItemGuid);
                this.SetBomParameter(parameters, "RevisionGUID", RevisionGuid);


                this.SetBomParameter(parameters, "Description", RevisionDescription);
                this.SetBomParameter(parameters, "Comment", RevisionComment);
                this.SetBomParameter(parameters, "Revision", RevisionId);
                this.SetBomParameter(parameters, "LibRef", RevisionHrid);
                // RevisionHrid is written under three names: LibRef, DesignItemId and Revision ID.
                this.SetBomParameter(parameters, "DesignItemId", RevisionHrid);
                
                this.SetBomParameter(parameters, "Item ID", ItemHrid);
                this.SetBomParameter(parameters, "Revision ID", RevisionHrid);
                
                // An inactive revision writes the Deleted text for both state and status whatever
                // the lifecycle setting; an active one writes its state only when the repository
                // allows component lifecycles.
                if (IsActive)
                {
                    if (CatalogItem.Catalog.Repository.IsComponentsLifecycleAllowed)
                    {
                        this.SetBomParameter(parameters, "Revision State", LifeCycleStateHrid);    
                    }
                    this.SetBomParameter(parameters, "Revision Status", RevisionUpToDateValue(IsRevisionUpToDate));
                }
                else
                {
                    this.SetBomParameter(parameters, "Revision State", RevisionStatusDeletedValue);
                    this.SetBomParameter(parameters, "Revision Status", RevisionStatusDeletedValue);
                }

                this.SetBomParameter(parameters, "Revision Applicability", RevisionApplicabilityValue(IsApplicableLifeCycleState));
                
                this.SetBomParameter(parameters, "ComponentType", ComponentType);
                this.SetBomParameter(parameters, "Folder", Folder);
            }
            else
            {
                // Without revision data, the only entry written is the UnknownServerValue state,
                // and only when lifecycles are allowed.
                if (CatalogItem.Catalog.Repository.IsComponentsLifecycleAllowed)
                {
                    this.SetBomParameter(parameters, "Revision State", UnknownServerValue);
                }
            }
        }

        public override BomParameterSource ParameterSource
        {
            // Reports the same source as SchematicSupplyInfo, not a vault-specific one.
            get { return BomParameterSource.Schematic; }
        }

        #endregion

        #region Helper functions

        /// <summary>
        /// Maps the flag to the text written under "Revision Applicability".
        /// </summary>
        internal static string RevisionApplicabilityValue(bool isApplicable)
        {
            return isApplicable ? "Applicable" : "Inapplicable";
        }

        internal static string RevisionUpToDateValue(bool isUpToDate)
        {
            return isUpToDate ? RevisionStatusUpToDateValue : RevisionStatusOutOfDateValue;
        }

        #endregion
    }
}
