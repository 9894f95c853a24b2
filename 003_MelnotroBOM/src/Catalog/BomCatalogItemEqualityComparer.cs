/*
 * Provides three item equality comparers, each built once on first use. Default matches UniqueId
 * and SelectedParametersHash, LibraryReference matches ItemSource and DesignItemId, and
 * DesignItemId matches that field alone. Strings are compared with the case-sensitive != operator.
 * Two null items are equal, a null and a non-null are not, and null items or fields hash to 0.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.BOM.Catalog
{
	public static class BomCatalogItemEqualityComparer
	{
		public static IEqualityComparer<IBomCatalogItem> Default
		{
			get { return defaultComparer.Value; }
		}


		public static IEqualityComparer<IBomCatalogItem> LibraryReference
		{
			get { return libraryReferenceComparer.Value; }
		}

		public static IEqualityComparer<IBomCatalogItem> DesignItemId
		{
			get { return designItemIdComparer.Value; }
		}

		private static readonly Lazy<IEqualityComparer<IBomCatalogItem>> defaultComparer = new Lazy<IEqualityComparer<IBomCatalogItem>>
		(
			()  =>  new DefaultEqualityComparer()
		);

		private class DefaultEqualityComparer : IEqualityComparer<IBomCatalogItem>
		{
			public bool Equals(IBomCatalogItem x, IBomCatalogItem y)
			{
				// The reference check also treats two null items as equal before the null test
				// below.
				if (ReferenceEquals(x, y))
					return true;
				if (x == null || y == null)
					return false;

				if (x.UniqueId != y.UniqueId)
					return false;

				if (x.SelectedParametersHash != y.SelectedParametersHash)
					return false;

				return true;
			}


			public int GetHashCode(IBomCatalogItem obj)
			{
				if (obj == null)
					return 0;

				// XOR of the two field hashes, with a null field counting as 0; items that are
				// equal get equal hashes.
				return (obj.UniqueId?.GetHashCode() ?? 0) ^
					   (obj.SelectedParametersHash?.GetHashCode() ?? 0);
			}
		}


		private static readonly Lazy<IEqualityComparer<IBomCatalogItem>> libraryReferenceComparer = new Lazy<IEqualityComparer<IBomCatalogItem>>
		(
			() => new LibraryReferenceEqualityComparer()
		);

		private class LibraryReferenceEqualityComparer : IEqualityComparer<IBomCatalogItem>
		{
			public bool Equals(IBomCatalogItem x, IBomCatalogItem y)
			{
				if (ReferenceEquals(x, y))
					return true;
				if (x == null || y == null)
					return false;

				if (x.ItemSource != y.ItemSource)
					return false;

				if (x.DesignItemId != y.DesignItemId)
					return false;

				return true;
			}


			public int GetHashCode(IBomCatalogItem obj)
			{
				if (obj == null)
					return 0;

				// XOR means that swapping the ItemSource and DesignItemId values gives the same
				// hash, which is allowed because the hash only has to agree with Equals.
				return (obj.ItemSource?.GetHashCode() ?? 0) ^ (obj.DesignItemId?.GetHashCode() ?? 0);
			}
		}


		private static readonly Lazy<IEqualityComparer<IBomCatalogItem>> designItemIdComparer = new Lazy<IEqualityComparer<IBomCatalogItem>>
		(
			() => new DesignItemIdEqualityComparer()
		);

		private class DesignItemIdEqualityComparer : IEqualityComparer<IBomCatalogItem>
		{
			public bool Equals(IBomCatalogItem x, IBomCatalogItem y)
			{
				if (ReferenceEquals(x, y))
					return true;
				if (x == null || y == null)
					return false;

				if (x.DesignItemId != y.DesignItemId)
                    return false;

				return true;
			}
			

			public int GetHashCode(IBomCatalogItem obj)
			{
				if (obj == null)
					return 0;

				// Hashes only the field that Equals compares.
				return obj.DesignItemId?.GetHashCode() ?? 0;
			}
		}
	}
}
