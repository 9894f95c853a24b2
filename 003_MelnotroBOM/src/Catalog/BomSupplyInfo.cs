/*
 * Base for a catalog item's supply data. It holds part choices and manufacturer links, merges new
 * part choices, and copies both between instances. On export it writes parameters tagged with the
 * subclass's ParameterSource. CopyFrom and CopyTo both go through Assign, so overriding Assign
 * changes both directions.
 */
using Melnotro.BOM.Contracts;
using Melnotro.BOM.Export.Contracts;
using Melnotro.BOM.Repository;
using Melnotro.BOM.Schema;
using System;
using System.Collections.Generic;

namespace Melnotro.BOM.Catalog
{
    public abstract class BomSupplyInfo : IBomSupplyInfo, IImportable<IBomRepositoryComponent>, IExportable<IBomParameterDictionary>, ICopyable<IBomSupplyInfo>
    {
        protected BomSupplyInfo(IBomCatalogItem catalogItem)
            : this(catalogItem, new BomPartChoiceCollection())
        {
        }

        public IAggregateResult UpdateResult { get; } = new AggregateResult();

        public List<IBomManufacturerLink> ManufacturerLinks { get; } = new List<IBomManufacturerLink>();

        protected BomSupplyInfo(IBomCatalogItem catalogItem, IBomPartChoiceCollection partChoices)
        {
            CatalogItem = catalogItem;
            PartChoices = partChoices;
        }

        public IBomPartChoiceCollection PartChoices { get; }

        public virtual bool LinkedToVault => false;

        /// <summary>
        /// IsUpdated is set even when Update reports no change, and the list is re-sorted after
        /// each merge so PartChoices stays ordered; Update's result is returned unchanged.
        /// </summary>
        public bool UpdatePartChoices(IEnumerable<IBomPartChoice> partChoices, bool compareBeforeUpdate = false)
        {
            var result = PartChoices.Update(partChoices, compareBeforeUpdate);
            PartChoices.Sort();
            IsUpdated = true;
            return result;
        }

        public bool IsUpdated
        {
            get; private set;
        }

        /// <summary>
        /// Empty by default, so importing leaves this object unchanged unless a subclass overrides
        /// it.
        /// </summary>
        public virtual void ImportFrom(IBomRepositoryComponent component)
        {
        }

        public virtual void ExportTo(IBomParameterDictionary parameters)
        {
            // The revision state is written only when the repository allows component lifecycles;
            // otherwise this method exports nothing.
            if (CatalogItem.Catalog.Repository.IsComponentsLifecycleAllowed)
            {
                SetBomParameter(parameters, "Revision State", "Not managed");
            }
        }

        public virtual void Assign(IBomSupplyInfo other)
        {
            PartChoices.Assign(other.PartChoices);
            ManufacturerLinks.Assign(other.ManufacturerLinks);
        }

        public void CopyFrom(IBomSupplyInfo source)
        {
            Assign(source);
        }

        /// <summary>
        /// This reverses CopyFrom: the destination's Assign runs with this as its source, so an
        /// override in the destination decides what is copied.
        /// </summary>
        public void CopyTo(IBomSupplyInfo destination)
        {
            destination.AsCopyable().Assign(this);
        }

        public abstract BomParameterSource ParameterSource { get; }

        protected IBomCatalogItem CatalogItem { get; }

        /// <summary>
        /// Tags the value with this instance's ParameterSource, for example Manual for
        /// ManualSupplyInfo; the next overload takes an explicit source instead.
        /// </summary>
        protected void SetBomParameter<T>(IBomParameterDictionary parameters, string name, T value)
        {
            parameters.SetParameter<T>(name, value, ParameterSource, null);
        }

        protected void SetBomParameter<T>(IBomParameterDictionary parameters, string name, T value, BomParameterSource source)
        {
            parameters.SetParameter<T>(name, value, source, null);
        }
    }
}
