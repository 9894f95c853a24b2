/*
 * Keeps the catalog of BOM items for one repository and runs bulk supplier-data updates over them.
 * A static factory, created on first use, builds catalogs, vault or non-vault items (empty,
 * imported from a repository component, or copied from another item), part choices, price breaks
 * and manufacturer and supplier links. Assigning a different non-null repository reloads the
 * catalog at once, and Update reloads and can then refresh supplier data. A supplier update
 * registers each updateable item with one shared set of updaters, runs them in a single
 * asynchronous pass, then drops duplicated errors; the synchronous forms block on that task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.BOM.Catalog.Updaters;
using Melnotro.BOM.Options;
using Melnotro.BOM.Repository;

namespace Melnotro.BOM.Catalog
{
	public partial class BomCatalog : IBomCatalog
	{
		private IBomCatalogItemCollection items;
		private IBomRepository repository;
		/// <summary>
		/// Created once per catalog and handed out by the GroupParameters property; ImportFrom on
		/// an item reads CheckParameterNames from it to build the parameters hash.
		/// </summary>
		private readonly IBomGroupParametersOption groupParameters = new GroupParametersOption();
		private readonly IManufacturerLinkParametersOption manufacturerLinkParameters = new ManufacturerLinkParametersOption();

		/// <summary>
		/// Protected, so outside code gets catalogs through Factory.CreateCatalog.
		/// </summary>
		protected BomCatalog()
		{
		}


		public static IBomCatalogFactory Factory
		{
			get { return factory.Value; }
		}

		/// <summary>
		/// Lazy&lt;T&gt; in its default mode runs the delegate only once, even if several threads
		/// read Factory at the same time.
		/// </summary>
		private static readonly Lazy<IBomCatalogFactory> factory = new Lazy<IBomCatalogFactory>
		(
			()  =>  new BomCatalogFactory()
		);

		protected class BomCatalogFactory : IBomCatalogFactory
		{
			public IBomCatalog CreateCatalog()
			{
				return new BomCatalog();
			}

			public IBomCatalog CreateCatalog(IBomRepository repository)
			{
				var catalog = CreateCatalog();

				catalog.Repository = repository;

				return catalog;
			}

			public IBomCatalogItem CreateItem(IBomCatalog catalog, bool linkedToVault)
			{
				// The flag alone picks the concrete item type; no data is set on it yet.
				return linkedToVault ? (IBomCatalogItem)new VaultCatalogItem(catalog) : new NonVaultCatalogItem(catalog);
			}

			public IBomCatalogItem CreateItem(IBomCatalog catalog, bool linkedToVault, IBomRepositoryComponent component)
			{
				var bomItem = CreateItem(catalog, linkedToVault);

				bomItem?.AsImportable<IBomRepositoryComponent>().ImportFrom(component);

				return bomItem;
			}

			public IBomCatalogItem CreateItem(IBomCatalog catalog, IBomRepositoryComponent component)
			{
				// The component decides through LinkedToVault() whether the new item is a vault
				// item.
				return CreateItem(catalog, component.LinkedToVault(), component);
			}

			public IBomCatalogItem CreateItem(IBomCatalog catalog, IBomCatalogItem other)
			{
				if (other == null)
					throw new ArgumentNullException(nameof(other));

				// The copy takes the source's vault flag, so a vault item is copied into a vault
				// item before Assign copies its fields.
				var bomItem = CreateItem(catalog, other.LinkedToVault);

				bomItem?.AsCopyable().Assign(other);

				return bomItem;
			}

			public IBomPartChoice CreatePartChoice()
			{
				return new BomPartChoice();
			}

			public IBomPriceBreak CreatePriceBreak()
			{
				return new BomPriceBreak();
			}

			public IBomPriceBreak CreatePriceBreak(int quantity, double unitPrice, string location)
			{
				return new BomPriceBreak(quantity, unitPrice, location);
			}

			public IBomManufacturerLink CreateManufacturerLink(string manufacturerName, string manufacturerPartNumber, bool persistent)
			{
				return new ManufacturerLink(manufacturerName, manufacturerPartNumber, persistent);
			}

			public IBomManufacturerLink CreateManufacturerLink(IBomManufacturerLink other)
			{
				// Makes a separate instance that has the same name, part number and persistence
				// flag as the source.
				return CreateManufacturerLink(other.ManufacturerName, other.ManufacturerPartNumber, other.Persistent);
			}

			public IBomSupplierLink CreateSupplierLink(int index, string supplierName, string supplierPartNumber)
			{
				return new SupplierLink(index, supplierName, supplierPartNumber);
			}

			public IBomSupplierLink CreateSupplierLink(IBomSupplierLink other)
			{
				return CreateSupplierLink(other.Index, other.SupplierName, other.SupplierPartNumber);
			}
		}

		public static string UniqueIdForComponent(IBomRepositoryComponent component)
		{
			// Vault components are keyed by item and revision GUIDs, and library components by
			// library identifier and design item id.
			return component.LinkedToVault() ? UniqueIdForVaultComponent(component.ItemGuid, component.RevisionGuid) : UniqueIdForLibraryComponent(component.LibraryIdentifier, component.DesignItemId);
		}

		public static string UniqueIdForVaultComponent(string itemGuid, string revisionGuid)
		{
			// Joins the two parts with a backslash, so "A" and "B" give "A\B".
			return itemGuid + '\\' + revisionGuid;
		}

		public static string UniqueIdForLibraryComponent(string libraryIdentifier, string designItemId)
        {
			return libraryIdentifier + '\\' + designItemId;
		}

		public static bool UniqueIdContainsItemGuid(string uniqueId, string itemGuid)
		{
			// The backslash is added to the GUID so that only a whole leading segment matches:
			// "AB\R" does not contain item GUID "A", because it does not start with "A\". A null
			// uniqueId gives false.
			return uniqueId?.StartsWith(itemGuid + '\\') == true;
		}

		#region IBomCatalog implementation

		IBomCatalogFactory IBomCatalog.Factory => Factory;


		public IBomRepository Repository
		{
			get { return repository; }
			set { SetRepository(value); }
		}

		public IBomCatalogItemCollection Items
		{
			get { return GetBomCatalogItemCollection(); }
		}

		public void Update(bool updateSupplierData)
		{
			// With no repository there is nothing to reload, so supplier data is not refreshed
			// either.
			if (Repository == null)
				return;

			UpdateFromRepository();

			if (updateSupplierData)
			{
				UpdateSupplierData(true);
			}
		}

		public IAggregateResult UpdateSupplierData(bool fullUpdate = true)
		{
			try
			{
				var updateResultTask = UpdateSupplierDataAsync(fullUpdate);

				updateResultTask.WaitAndProcessMessages();

				return updateResultTask.Result;
			}
			catch (AggregateException aggregateException)
			{
				// Tasks wrap failures in AggregateException; Flatten merges nested aggregates and
				// InnerException is the first of them, so callers catch the underlying exception
				// type.
				throw aggregateException.Flatten().InnerException;
			}
		}

		public Task<IAggregateUpdateResult> UpdateSupplierDataAsync(bool fullUpdate = true)
		{
			return UpdateSupplierDataAsync(CancellationToken.None, fullUpdate);
		}

		public Task<IAggregateUpdateResult> UpdateSupplierDataAsync(CancellationToken cancellationToken, bool fullUpdate = true)
		{
			// A partial update keeps only items whose SupplyInfo is not yet updated. The query is
			// deferred, so it is evaluated when the core overload enumerates it.
			IEnumerable<IBomCatalogItem> itemsToUpdateQuery = fullUpdate ? Items : from item in Items where !item.SupplyInfo.IsUpdated select item;

			return UpdateSupplierDataAsync(itemsToUpdateQuery, cancellationToken);
		}

		public IAggregateResult UpdateSupplierData(IEnumerable<IBomCatalogItem> items)
		{
			try
			{
				var updateResultTask = UpdateSupplierDataAsync(items);

				updateResultTask.WaitAndProcessMessages();

				return updateResultTask.Result;
			}
			catch (AggregateException aggregateException)
			{
				throw aggregateException.Flatten().InnerException;
			}
		}

		public Task<IAggregateUpdateResult> UpdateSupplierDataAsync(IEnumerable<IBomCatalogItem> items)
		{
			return UpdateSupplierDataAsync(items, CancellationToken.None);
		}

		public async Task<IAggregateUpdateResult> UpdateSupplierDataAsync(IEnumerable<IBomCatalogItem> items, CancellationToken cancellationToken)
		{
			// An empty input returns an empty result without creating any updaters.
			if (items.Nothing())
				return new AggregateUpdateResult();

			var updaters = CreateSupplyInfoUpdaters();

			// Every updateable item registers with the same updaters object, which lets one
			// UpdateAsync call serve the whole batch. Errors from earlier runs are cleared first,
			// so the result shows only this run.
			foreach (var item in items.Updateable())
			{
				item.RegisterForUpdate(updaters);

				item.UpdateResult.ClearErrors();
			}

			// ConfigureAwait(false) lets the method resume without the caller's synchronization
			// context. The synchronous wrappers block on this task, so this matters for them.
			var result = await updaters.UpdateAsync(cancellationToken).ConfigureAwait(false);

			result.ClearDuplicatedErrors();

			return result;
		}

		public IBomGroupParametersOption GroupParameters => groupParameters;

		public IManufacturerLinkParametersOption ManufacturerLinkParameters => manufacturerLinkParameters;

#pragma warning disable CS0618 // Type or member is obsolete
		public bool UseDirectApi { get; set; }
#pragma warning restore CS0618 // Type or member is obsolete

		string IBomCatalog.UniqueIdForComponent(IBomRepositoryComponent component)
		{
			return UniqueIdForComponent(component);
		}

		string IBomCatalog.UniqueIdForVaultComponent(string itemGuid, string revisionGuid)
		{
			return UniqueIdForVaultComponent(itemGuid, revisionGuid);
		}

		string IBomCatalog.UniqueIdForLibraryComponent(string libraryIdentifier, string designItemId)
		{
			return UniqueIdForLibraryComponent(libraryIdentifier, designItemId);
		}
		#endregion

		private void SetRepository(IBomRepository repository)
		{
			// Setting the same repository again does nothing and does not reload.
			if (this.repository == repository)
				return;

			this.repository = repository;

			// Setting null only clears the reference and leaves the current items as they are.
			if (repository == null)
				return;

			UpdateFromRepository();
		}

		protected virtual IBomCatalogItemCollection GetBomCatalogItemCollection()
		{
			// The collection is created on first access and the same instance is returned after
			// that.
			return items ?? (items = new BomCatalogItemCollection(this));
		}

		protected virtual IBomSupplyInfoUpdaters CreateSupplyInfoUpdaters()
		{
			// Virtual, so a subclass can supply different updaters for the registration loop
			// above.
			return new SupplyInfoUpdaters(this);
		}
	}
}
