/*
 * Keeps catalog items in insertion order in a plain list and exposes them as a mutable collection.
 * It also offers lookups by numeric id, by unique id, by unique id plus parameter hash, by default
 * equality, or by a caller-supplied comparer. The owning catalog is consulted only when a
 * repository component must be matched, to pick the parameter names that feed the hash. Single
 * lookups return the first match or null.
 */
using System.Collections.Generic;
using System.Linq;

using Melnotro.BOM.Repository;


namespace Melnotro.BOM.Catalog
{
	internal sealed class BomCatalogItemCollection : IBomCatalogItemCollection
	{
		#region Constructors

		public BomCatalogItemCollection(IBomCatalog catalog) { this.catalog = catalog; }

		#endregion

		#region ICollection implementation

		public int Count => items.Count;

		public bool IsReadOnly => false;

		/// <summary>
		/// Duplicates are not rejected, so every Find overload returns the earliest added match.
		/// </summary>
		public void Add(IBomCatalogItem item) { items.Add(item); }

		public void Clear() { items.Clear(); }

		public bool Contains(IBomCatalogItem item) => items.Contains(item);

		public void CopyTo(IBomCatalogItem[] array, int arrayIndex) { items.CopyTo(array, arrayIndex); }

		public bool Remove(IBomCatalogItem item) => items.Remove(item);

		#endregion

		#region IEnumerable implementation

		public IEnumerator<IBomCatalogItem> GetEnumerator() => items.GetEnumerator();

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => items.GetEnumerator();

		#endregion

		#region IBomCatalogItemCollection implementation

		private readonly IBomCatalog catalog;
		private readonly List<IBomCatalogItem> items = new List<IBomCatalogItem>();

		public IBomCatalogItem Find(long id) => items.FirstOrDefault(item => item.Id == id);

		public IBomCatalogItem Find(string uniqueId) => items.FirstOrDefault(item => item.UniqueId == uniqueId);

		public IBomCatalogItem Find(string uniqueId, string selectedParametersHash) => items.FirstOrDefault(item => item.UniqueId == uniqueId && item.SelectedParametersHash == selectedParametersHash);

		public IBomCatalogItem Find(IBomRepositoryComponent component)
		{
			var uniqueId = component.GetCatalogItemUniqueId();
			// The hash depends on the catalog's current check parameter names, so the same
			// component can resolve to a different item, or to null, after the group parameters
			// change.
			var selectedParametersHash = component.GetSelectedParametersHash(catalog.GroupParameters.CheckParameterNames);

			return Find(uniqueId, selectedParametersHash);
		}

		public IBomCatalogItem Find(IBomCatalogItem item)
		{
			// IndexOf uses the items' own Equals, so the stored instance is returned, which need
			// not be the argument itself.
			var index = items.IndexOf(item);

			if (index < 0)
				return null;

			return items[index];
		}

		public IBomCatalogItem Find(IBomCatalogItem item, IEqualityComparer<IBomCatalogItem> comparer) =>
			items.FirstOrDefault(i => comparer.Equals(i, item));

		/// <summary>
		/// Returns a new list of every equal item, empty when nothing matches.
		/// </summary>
		public IEnumerable<IBomCatalogItem> FindAll(IBomCatalogItem item) => items.FindAll(i => i.Equals(item));

		public IEnumerable<IBomCatalogItem> FindAll(IBomCatalogItem item, IEqualityComparer<IBomCatalogItem> comparer)
			=> items.FindAll(i => comparer.Equals(i, item));

		#endregion
	}
}
