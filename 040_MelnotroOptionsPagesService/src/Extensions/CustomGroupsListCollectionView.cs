/*
 * Lets a ListCollectionView show fixed groups built by the caller ahead of any groups from its own
 * grouping. Each fixed group keeps its full item array and, on every read of Groups, refills its
 * visible items through the view's current Filter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;

namespace Melnotro.OptionsPages.Service.Extensions
{
	/// <summary>
	/// The simple group implement that support fixed order items.
	/// </summary>
	public class CustomCollectionViewGroup : CollectionViewGroup
	{
		private object[] items = new object[0];
		public CustomCollectionViewGroup(object name) : base(name) { }
		public CustomCollectionViewGroup(object name, IEnumerable<object> items) : base(name)
		{
			this.items = items.ToArray();
		}

		public override bool IsBottomLevel { get; }


		public void ApplyFilter(Predicate<object> predicate)
		{
			// Clearing first means repeated reads do not duplicate items; a null predicate keeps
			// every item.
			ProtectedItems.Clear();
 			foreach (var item in items)
			{
				if (predicate == null || predicate(item))
					ProtectedItems.Add(item);
			}
		}
	}

	/// <summary>
	/// Adding the ability to use a fixed grouping in ListCollectionView.
	/// </summary>
	public class CustomGroupsListCollectionView : ListCollectionView
	{
		private IEnumerable<CustomCollectionViewGroup> customGroups;

		public CustomGroupsListCollectionView(IList list) : this(list, new CustomCollectionViewGroup[]{})
		{
		}

		public CustomGroupsListCollectionView(IList list, CustomCollectionViewGroup[] customGroup) : base(list)
		{
			customGroups = new ObservableCollection<CustomCollectionViewGroup>(customGroup);
		}

		private IEnumerable<CollectionViewGroup> GetCustomGroups()
		{
 			foreach (var customGroup in customGroups)
			{
				customGroup.ApplyFilter(Filter);
			}
			return customGroups;
		}

		/// <summary>
		/// Builds a new collection on each read, so callers get a snapshot; base.Groups is null
		/// when no grouping is set, and Union then yields the fixed groups alone.
		/// </summary>
		public override ReadOnlyObservableCollection<object> Groups =>
			new ReadOnlyObservableCollection<object>(
				new ObservableCollection<object>(GetCustomGroups().Union(base.Groups ?? Enumerable.Empty<object>())));
	}
}
