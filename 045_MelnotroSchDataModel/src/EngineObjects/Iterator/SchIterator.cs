/*
 * Gathers schematic objects from a data container into a list and hands that list out through
 * IEnumerable, GetObjects<T> and the FirstSchObject/NextSchObject pair. Filters and a lookup depth
 * are stored on the iterator, and the iterator passes itself to the container's
 * GetIteratedObjectList. ProcessObject is the method shown here that appends to the list. The list
 * is cleared and rebuilt each time an enumerator is created, so set the container, depth and
 * filters first. Every enumeration shares that one list, so starting a new enumeration while
 * another is still being read changes the list under it, and List<T>.Enumerator then throws on
 * MoveNext.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.DataModel.Iterator.Filters;
using Melnotro.Sch.DataModel.Objects;
using Rt_Schematic;
using RT_SchDataModel;
using Melnotro.Sch.DataModel.Interfaces;

namespace Melnotro.Sch.DataModel.EngineObjects.Iterator
{
	public partial class SchIterator : 
		IEnumerable<SchBasicContainer>, 
		ISchDataObjectFilter,
		ISchDataObjectProcessor,
		ISch_Iterator
	{
		/// <summary>
		/// Cursor shared by FirstSchObject and NextSchObject; it stays null until FirstSchObject
		/// runs.
		/// </summary>
		private IEnumerator<SchBasicContainer> enumerator;
		/// <summary>
		/// Null when the object given was not a SchDataContainer, in which case enumeration yields
		/// nothing.
		/// </summary>
		protected SchDataContainer Container { get; private set; }

		public SchDataIteratorFilterList FilterList { get; } = new SchDataIteratorFilterList();

		/// <summary>
		/// Shared result buffer that PrepareObjectsToIterate clears and refills on every
		/// enumeration.
		/// </summary>
		private readonly List<SchBasicContainer> iteratedObjectList = new List<SchBasicContainer>();
		public TLookupDepth Depth { get; set; } = TLookupDepth.ifheAll;

		public SchIterator()
		{
		}

		public SchIterator(ISchDataObject container, TLookupDepth depth = TLookupDepth.ifheAll)
		{
			SetContainerToIterate(container);
			Depth = depth;
		}

		public SchIterator(ISchDataObject container, TLookupDepth depth, TObjectSet objectSet)
			: this(container, depth)
		{
			AddFilterToList(new SchDataIteratorFilterObjectSet(objectSet));
		}

		/// <summary>
		/// A single object id becomes a one-element TObjectSet, so this adds the same kind of
		/// object-set filter as the overload above.
		/// </summary>
		public SchIterator(ISchDataObject container, TLookupDepth depth, TObjectId objectId)
			: this(container, depth, new TObjectSet(objectId))
		{
		}

		//https://docs.microsoft.com/en-gb/previous-versions/twcw0f1c(v%3dvs.90)
		public static IEnumerable<T> GetObjects<T>(ISchDataObject container, TLookupDepth depth, TObjectId objectId)
		{
			return GetObjects<T>(container, depth, new TObjectSet(objectId));
		}
		
		public static IEnumerable<T> GetObjects<T>(ISchDataObject container, TLookupDepth depth, TObjectSet objectSet)
		{
			var iterator = new SchIterator(container, depth, objectSet);
			return iterator.GetObjects<T>();
		}
		
		/// <summary>
		/// Uses the hash-set filter type rather than the TObjectSet filter, and adds it before
		/// anything is enumerated, because the list is built only when iteration starts.
		/// </summary>
		public static IEnumerable<T> GetObjects<T>(ISchDataObject container, TLookupDepth depth, HashSet<TObjectId> objectSet)
		{
			var iterator = new SchIterator(container, depth);
			iterator.AddObjectIdFilter(objectSet);
			return iterator.GetObjects<T>();
		}

		// LINQ syntax https://msdn.microsoft.com/en-gb/library/vstudio/bb534427(v=vs.100).aspx
		// description of IEnumerable interface https://msdn.microsoft.com/en-us/library/9eekhta0(v=vs.110).aspx
		public IEnumerable<T> GetObjects<T>()
		{
			// Runs lazily: nothing is collected until the caller starts iterating, and each new
			// iteration rebuilds the shared list.
			using (var enumerator = GetEnumerator())
				while (enumerator.MoveNext())
				{
					var currObj = enumerator.Current;
					// IsAssignableFrom on the runtime type also accepts subclasses and implemented
					// interfaces of T; the cast goes through object because T and
					// SchBasicContainer are unrelated at compile time.
					if (typeof(T).IsAssignableFrom(currObj.GetType())) yield return (T)(object)currObj;
				}
		}

		public IEnumerator<SchBasicContainer> GetEnumerator()
		{
			return CreateEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void ProcessObject(ISchDataObject obj, ISchDataObjectFilter filter)
		{
			// Anything that is not a SchDataObject, or that has no Owner, is skipped; otherwise
			// the Owner is stored rather than the data object, and the filter argument plays no
			// part here.
			if (!(obj is SchDataObject schDataObject)) return;
			if (schDataObject.Owner == null) return;
			iteratedObjectList.Add(schDataObject.Owner as SchBasicContainer);
		}

		public void AddObjectIdFilter(TObjectSet argObjectSet)
		{
			var argFilter = new SchDataIteratorFilterObjectSet(argObjectSet);
			AddFilterToList(argFilter);
		}

		public void AddObjectIdFilter(HashSet<TObjectId> argObjectSet)
		{
			var argFilter = new SchDataIteratorFilterObjectHashSet(argObjectSet);
			AddFilterToList(argFilter);
		}

		public void AddFilter(ISchDataIteratorFilter argFilter)
		{
			var filter = new SchDataIteratorFilterExternal(argFilter);
			AddFilterToList(filter);
		}

		// IMPORTANT: custom iterator interface isn't convenient when you need to store multiple loops at the same time
		private List<SchBasicContainer>.Enumerator CreateEnumerator()
		{
			// Rebuilding before returning the enumerator makes each GetEnumerator call reflect the
			// current container, depth and filters.
			PrepareObjectsToIterate();
			return iteratedObjectList.GetEnumerator();
		}

		private void SetContainerToIterate(ISchDataObject c)
		{
			// The as-cast leaves Container null for any other kind of ISchDataObject.
			Container = c as SchDataContainer;
		}

		protected virtual void PrepareObjectsToIterate()
		{
			iteratedObjectList.Clear();
			if (Container == null) return;

			// Passes the iterator itself, as filter and processor, to the container.
			Container.GetIteratedObjectList(this);

			// When the container is the current component of its top-most library, the library's
			// own objects are collected as well; ReferenceEquals requires the very same instance.
			if (!(Container is SchDataComponent schDataComponent)) return;
			if (!(schDataComponent.GetTopMostContainer() is ISchDataLibrary dataLibrary)) return;
			
			// The cast assumes the library is a SchDataLibrary; any other ISchDataLibrary raises
			// InvalidCastException here.
			if (dataLibrary.GetCurrentComponent() != null && ReferenceEquals(dataLibrary.GetCurrentComponent(), schDataComponent))
				((SchDataLibrary) dataLibrary).GetIteratedObjectList(this);
		}
		#region extra filter methods

		private void AddFilterToList(SchDataIteratorFilterBase filter)
		{
			FilterList.Add(filter);
		}

		#region API functions
		#region Interface ISch_Iterator
		public void SetState_FilterAll()
		{
			// Removes every filter, so nothing restricts the next collection.
			FilterList.Clear();
		}

		/// <summary>
		/// The ref parameter is only read, never assigned.
		/// </summary>
		public void AddFilter_ObjectSet(ref TObjectSet argObjectSet)
		{
			AddObjectIdFilter(argObjectSet);
		}

		public void AddFilter_CurrentPartPrimitives()
		{
			var filteredObject = new SchDataIteratorFilterCurrentPartPrimitives();
			AddFilterToList(filteredObject);
		}

		public void AddFilter_CurrentDisplayModePrimitives()
		{
			var filteredObject = new SchDataIteratorFilterCurrentDisplayModePrimitives();
			AddFilterToList(filteredObject);
		}

		public void AddFilter_PartPrimitives(int argPartId, byte argDisplayMode)
		{
			var filteredObject = new SchDataIteratorFilterPartPrimitives(argPartId, argDisplayMode);
			AddFilterToList(filteredObject);
		}
		public void AddFilter_Area(int argx1, int argy1, int argx2, int argy2)
		{
			var filteredObject = new SchDataIteratorFilterArea(argx1, argy1, argx2, argy2);
			AddFilterToList(filteredObject);
		}

		public void SetState_IterationDepth(TIterationDepth argIterationDepth)
		{
			// Maps the API depth enum one-to-one onto TLookupDepth; any other value throws and
			// leaves Depth unchanged.
			switch (argIterationDepth) {
				case TIterationDepth.ifhNoness:
					this.Depth = TLookupDepth.ifheNone;
					break;
				case TIterationDepth.ifhOne:
					this.Depth = TLookupDepth.ifheOne;
					break;
				case TIterationDepth.ifhAll:
					this.Depth = TLookupDepth.ifheAll;
					break;
				default:
					throw new ArgumentOutOfRangeException(
						$"Unhandled value for iterator depth: {argIterationDepth}");
				}
		}

		public ISch_BasicContainer FirstSchObject()
		{
			// Creating the enumerator rebuilds the list, so each call restarts from the first
			// object.
			enumerator = this.GetEnumerator();
			return this.NextSchObject();
		}

		public ISch_BasicContainer NextSchObject()
		{
			// Returns null both before FirstSchObject has been called and once the list is
			// exhausted.
			return enumerator?.MoveNext() ?? false ? enumerator.Current : null;
		}

		public void SetContainer(ISch_BasicContainer argContainer)
		{
			// Arguments that are not SchContainer are ignored, and the previous container stays in
			// place.
			if(argContainer is SchContainer container)
				SetContainerToIterate(container.GetDataContainer());
		}
		#endregion
		#endregion
		#endregion
	}
}
