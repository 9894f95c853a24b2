/*
 * Abstract base for catalog entries. It keeps the descriptive fields and leaves the supply data to
 * a SupplyInfo object that the subclass creates on first access. Import from a repository
 * component, export to a parameter dictionary and copying each handle the item's own fields, then
 * pass the same work on to SupplyInfo. Equality and hashing go through an overridable comparer,
 * which by default matches UniqueId and SelectedParametersHash and ignores Id. Each instance gets
 * a new Id from a static counter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.BOM.Catalog.Updaters;
using Melnotro.BOM.Repository;
using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Catalog
{
	public abstract class BomCatalogItem : IBomCatalogItem, IImportable<IBomRepositoryComponent>, IExportable<IBomParameterDictionary>, ICopyable<IBomCatalogItem>, IEquatable<IBomCatalogItem>
	{
		private readonly IBomCatalog catalog;
		private readonly Lazy<IBomSupplyInfo> supplyInfo;
		private readonly long objectId;
		private string uniqueId;
		private static long objectIdCounter;

		protected BomCatalogItem(IBomCatalog catalog)
		{
			this.catalog = catalog;
			// Lazy postpones the call to the abstract GetSupplyInfoInstance until SupplyInfo is
			// first read, so the subclass override does not run while the base constructor is
			// still running.
			supplyInfo = new Lazy<IBomSupplyInfo>(GetSupplyInfoInstance);
			objectId = GetNextObjectId();
		}
		
		#region IBomCatalogItem implementation 
		public IBomCatalog Catalog
		{
			get { return catalog; }
		}
		
		public long Id
		{
			get { return objectId; }
		}

		public virtual string UniqueId
		{
			get { return uniqueId; }
			set { uniqueId = value; }
		}

		/// <summary>
		/// Reads the backing field directly, so a subclass override of UniqueId is bypassed here.
		/// UniqueIdFull instead goes through the virtual property.
		/// </summary>
		public string UniqueIdOnly => uniqueId;

		public virtual string UniqueIdFull => UniqueId;

		public virtual string ItemSource { get; set; }

		public virtual string DesignItemId { get; set; }

		public virtual string Description { get; set; }

		public string Comment { get; set; }

		public string SelectedParametersHash { get; set; }

		public IBomSupplyInfo SupplyInfo => supplyInfo.Value;

		public IBomPartChoiceCollection PartChoices => SupplyInfo.PartChoices;

		public bool LinkedToVault => SupplyInfo.LinkedToVault;

		/// <summary>
		/// By default an item can be updated only when it has at least one manufacturer link.
		/// </summary>
		public virtual bool CanUpdate => ManufacturerLinks.Count > 0;

		public bool IsUpdated => SupplyInfo.IsUpdated;

		public virtual void RegisterForUpdate(IBomSupplyInfoUpdaters updaters)
		{
			if (ManufacturerLinks.Count > 0)
				updaters.ManufacturerLinkUpdater.RegisterForUpdate(SupplyInfo);
		}

		public void UpdateSupplierData()
		{
			// The single-item update goes through the catalog, so the item gets the same
			// registration, error clearing and duplicate-error removal as a batch.
			Catalog.UpdateSupplierData(new[] { this });
		}

		public Task UpdateSupplierDataAsync()
		{
			return UpdateSupplierDataAsync(CancellationToken.None);
		}

		public Task UpdateSupplierDataAsync(CancellationToken cancellationToken)
		{
			return Catalog.UpdateSupplierDataAsync(new[] { this }, cancellationToken);
		}

		public IAggregateResult UpdateResult => SupplyInfo.UpdateResult;

		public List<IBomManufacturerLink> ManufacturerLinks => SupplyInfo.ManufacturerLinks;

		public virtual void ImportFrom(IBomRepositoryComponent component)
		{
			UniqueId = component.GetCatalogItemUniqueId();

			ItemSource = component.LibraryIdentifier;
			DesignItemId = component.DesignItemId;
			Description = component.Description;
			Comment = component.Comment;

			// The hash covers only the parameter names configured on the catalog. Two items from
			// the same component but with different selected values therefore compare unequal
			// under the default comparer.
			SelectedParametersHash = component.GetSelectedParametersHash(Catalog.GroupParameters.CheckParameterNames);

			SupplyInfo.AsImportable<IBomRepositoryComponent>().ImportFrom(component);
		}

		public virtual void ExportTo(IBomParameterDictionary parameters)
		{
			parameters.SetParameter("SourceLibraryName", ItemSource, BomParameterSource.Data);
			// The design item id is written under both "LibRef" and "DesignItemId".
			parameters.SetParameter("LibRef", DesignItemId, BomParameterSource.Data);
			parameters.SetParameter("DesignItemId", DesignItemId, BomParameterSource.Data);
			parameters.SetParameter("Description", Description, BomParameterSource.Data);
			parameters.SetParameter("Comment", Comment, BomParameterSource.Data);

			SupplyInfo.AsExportable<IBomParameterDictionary>().ExportTo(parameters);
		}

		public virtual void Assign(IBomCatalogItem other)
		{
			// Id is not copied, so a copy keeps its own Id while matching the source under the
			// default comparer.
			UniqueId = other.UniqueId;
			DesignItemId = other.DesignItemId;
			ItemSource = other.ItemSource;
			Description = other.Description;
			Comment = other.Comment;
			SelectedParametersHash = other.SelectedParametersHash;

			SupplyInfo.AsCopyable().Assign(other.SupplyInfo);
		}

		public void CopyFrom(IBomCatalogItem source)
		{
			Assign(source);
		}

		public void CopyTo(IBomCatalogItem destination)
		{
			// Calls the destination's Assign, so any overrides on the destination's type are
			// applied.
			destination.AsCopyable().Assign(this);
		}
		
		bool IEquatable<IBomCatalogItem>.Equals(IBomCatalogItem other)
		{
			return EqualityComparer.Equals(this, other);
		}

		public override bool Equals(object other)
		{
			// A non-item argument becomes null, and the comparer returns false for it.
			return EqualityComparer.Equals(this, other as IBomCatalogItem);
		}

		public override int GetHashCode()
		{
			return EqualityComparer.GetHashCode(this);
		}

		/// <summary>
		/// Equals and GetHashCode both use this comparer, which keeps them consistent when a
		/// subclass overrides it.
		/// </summary>
		protected virtual IEqualityComparer<IBomCatalogItem> EqualityComparer
		{
			get { return BomCatalogItemEqualityComparer.Default; }
		}
		
		protected abstract IBomSupplyInfo GetSupplyInfoInstance();

		private static long GetNextObjectId()
		{
			// Interlocked makes ids unique across threads; the first item gets 1.
			return System.Threading.Interlocked.Increment(ref objectIdCounter);
		}
		
#endregion
	}
}
