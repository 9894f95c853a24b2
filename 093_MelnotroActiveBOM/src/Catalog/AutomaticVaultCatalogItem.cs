/*
 * Vault catalog item that can belong to an alternative group. A non-blank group name is appended
 * to UniqueId and Description and carried through Assign, parameter import and export, and
 * parameter mappings, together with a comma-separated list of alternative unique ids. Export
 * writes UniqueIdOnly under "UniqueId" and puts the group in its own key, which import reads back.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Catalog.Updaters;
using Melnotro.BOM.Schema;

namespace Melnotro.ActiveBOM.Catalog
{
    internal sealed class AutomaticVaultCatalogItem : ActiveBomVaultCatalogItem
    {
        public AutomaticVaultCatalogItem(IBomCatalog catalog)
            : base(catalog, BomItemType.Vault)
        {
        }

        /// <summary>
        /// Example: base id "X" with group "G" gives "X\G", while a blank group leaves the base id;
        /// Find(component) compares UniqueIdOnly because of this suffix.
        /// </summary>
        public override string UniqueId
        {
            get
            {
                if (string.IsNullOrWhiteSpace(AlternativeGroupName))
                    return base.UniqueId;

                return base.UniqueId + "\\" + AlternativeGroupName;
            }
        }

        /// <summary>
        /// Example: "Resistor" with group "G" reads "Resistor (G)".
        /// </summary>
        public override string Description
        {
            get
            {
                if (string.IsNullOrWhiteSpace(AlternativeGroupName))
                    return base.Description;

                return base.Description + " (" + AlternativeGroupName + ")";
            }
        }

        /// <summary>
        /// Base fields are copied first, then the group name and the alternative id list are taken
        /// from the other item.
        /// </summary>
        public override void Assign(IActiveBomCatalogItem other)
        {
            base.Assign(other);

            AlternativeGroupName = other.AlternativeGroupName;
            AlternativeUniqueIds.Assign(other.AlternativeUniqueIds);
        }

        /// <summary>
        /// A missing list reads as "", which yields no ids; empty entries are dropped, so "C1,,C2"
        /// gives C1 and C2.
        /// </summary>
        public override void ImportFrom(IParameterList parameters)
        {
            base.ImportFrom(parameters);

            // Import special fields:
            AlternativeGroupName = parameters.Get("AlternativeGroupName", "");

            AlternativeUniqueIds.Assign(parameters.Get("AlternativeUniqueIds", "")
                                                  .Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Runs after the base export, so the "UniqueId" written here overrides the base value.
        /// With a blank group nothing extra is written, so alternative ids are exported only
        /// together with a group name.
        /// </summary>
        public override void ExportTo(IParameterList parameters)
        {
            base.ExportTo(parameters);

            // Ensure proper UniqueId is exported for special fields:
            if (!string.IsNullOrWhiteSpace(AlternativeGroupName))
            {
                parameters.Set("UniqueId", UniqueIdOnly);
                parameters.Set("AlternativeGroupName", AlternativeGroupName);
                parameters.Set("AlternativeUniqueIds", string.Join(",", AlternativeUniqueIds));
            }
        }

        /// <summary>
        /// Adds the group to the BOM parameter dictionary as a user-sourced "Alternative Group
        /// Name", and only when the group is set.
        /// </summary>
        public override void ExportTo(IBomParameterDictionary parameters)
        {
            base.ExportTo(parameters);

            // Export special fields:
            if (!string.IsNullOrWhiteSpace(AlternativeGroupName))
                parameters.SetParameter("Alternative Group Name", AlternativeGroupName, BomParameterSource.User);
        }

        /// <summary>
        /// Maps "Alternative Group Name" to the property's getter and setter, so reading or setting
        /// that parameter goes through AlternativeGroupName; the dictionary export above uses the
        /// same name.
        /// </summary>
        protected override void InitializeParameterMappings()
        {
            base.InitializeParameterMappings();

            Parameters.AddMapping("Alternative Group Name",
                                  ParameterMapping<string>.Create(() => AlternativeGroupName, value => AlternativeGroupName = value));
        }
    }
}
