/*
 * Iterates the objects of one schematic container. Each First or GetEnumerator call rebuilds
 * iteratedObjectList: the list is cleared, the container is handed this iterator as its processor,
 * and it adds objects back through ProcessObject. An enumerator over the result is then returned.
 * The GatherIteratedObjects in this class does not read FilterList or Depth; it exposes them for
 * the gathering code. Next walks the stored enumerator, so First must run before Next yields
 * anything.
 */
using System.Collections;
using System.Collections.Generic;
using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.DataModel.Iterator.Filters;
using Melnotro.Sch.DataModel.Objects;
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Iterator
{
	public class SchDataIterator : ISchDataIterator, IEnumerable<ISchDataObject>, IEnumerable, ISchDataObjectFilter, ISchDataObjectProcessor
	{
		private TLookupDepth depth = TLookupDepth.eRECURSIVE;

		private SchDataContainer container;

		/// <summary>
		/// Starts on the shared empty list, so a Next call before First returns null.
		/// </summary>
		private List<ISchDataObject>.Enumerator enumerator = emptyList.GetEnumerator();

		/// <summary>
		/// Created lazily by ProcessObject and reused for every pass. If nothing has ever been
		/// gathered, it stays null and the empty list is enumerated.
		/// </summary>
		private List<ISchDataObject> iteratedObjectList;

		private static readonly List<ISchDataObject> emptyList = new List<ISchDataObject>();

		protected ISchDataContainer Container => container;

		public TLookupDepth Depth => depth;

		public SchDataIteratorFilterList FilterList { get; }

		public SchDataIterator()
		{
			FilterList = new SchDataIteratorFilterList();
		}

		public SchDataIterator(ISchDataObject container)
		{
			SetContainerToIterate(container);
			FilterList = new SchDataIteratorFilterList();
		}

		public void SetDepth(TLookupDepth argDepth)
		{
			Reset();
			depth = argDepth;
		}

		public void SetContainer(ISchDataObject argContainer)
		{
			Reset();
			SetContainerToIterate(argContainer);
		}

		public void AddFilter(ISchDataIteratorFilter argFilter)
		{
			SchDataIteratorFilterExternal filter = new SchDataIteratorFilterExternal(argFilter);
			AddFilterToList(filter);
		}

		public void AddObjectIdFilter(ref TObjectSet argObjectSet)
		{
			AddObjectIdFilter(argObjectSet);
		}

		public void AddObjectIdFilter(TObjectSet argObjectSet)
		{
			SchDataIteratorFilterObjectSet filter = new SchDataIteratorFilterObjectSet(argObjectSet);
			AddFilterToList(filter);
		}

		public void AddPartPrimitivesFilter(int argPartId, byte argDisplayMode)
		{
			SchDataIteratorFilterPartPrimitives filter = new SchDataIteratorFilterPartPrimitives(argPartId, argDisplayMode);
			AddFilterToList(filter);
		}

		public void AddCurrentPartPrimitivesFilter()
		{
			SchDataIteratorFilterCurrentPartPrimitives filter = new SchDataIteratorFilterCurrentPartPrimitives();
			AddFilterToList(filter);
		}

		public void AddCurrentDisplayModePrimitivesFilter()
		{
			SchDataIteratorFilterCurrentDisplayModePrimitives filter = new SchDataIteratorFilterCurrentDisplayModePrimitives();
			AddFilterToList(filter);
		}

		public void AddCurrentDisplayModePrimitivesHiddenParametersFilter()
		{
			SchDataIteratorFilterCurrentDisplayModePrimitivesHiddenParameters filter = new SchDataIteratorFilterCurrentDisplayModePrimitivesHiddenParameters();
			AddFilterToList(filter);
		}

		public void ClearFilterList()
		{
			Reset();
			FilterList.Clear();
		}

		public void SetCustomFilter(ISchDataIteratorFilter argFilter)
		{
			Reset();
			FilterList.SetCustom(argFilter);
		}

		/// <summary>
		/// Sets the container and regathers before returning the first owner. It returns null when
		/// nothing was gathered.
		/// </summary>
		public ISch_BasicContainer First(ISchDataObject container)
		{
			SetContainerToIterate(container);
			enumerator = CreateEnumerator();
			return Next();
		}

		/// <summary>
		/// Returns the Owner of the next gathered object. A null entry and the end of the list both
		/// give null, so a null entry ends a First/Next loop early.
		/// </summary>
		public ISch_BasicContainer Next()
		{
			if (enumerator.MoveNext())
			{
				SchDataObject schDataObject = (SchDataObject)enumerator.Current;
				if (schDataObject != null)
				{
					return schDataObject.Owner;
				}
			}
			return null;
		}

		/// <summary>
		/// Each call gathers again. For example, enumerating twice runs the container's gathering
		/// twice.
		/// </summary>
		public IEnumerator<ISchDataObject> GetEnumerator()
		{
			return CreateEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return CreateEnumerator();
		}

		/// <summary>
		/// Appends every object the container hands back. The filter argument is ignored, and
		/// duplicates are kept.
		/// </summary>
		public void ProcessObject(ISchDataObject obj, ISchDataObjectFilter filter)
		{
			if (iteratedObjectList == null)
			{
				iteratedObjectList = new List<ISchDataObject>();
			}
			iteratedObjectList.Add(obj);
		}

		/// <summary>
		/// After the container adds its objects, a component that is the current component of its
		/// top-most library also lets that library add its objects to the same list.
		/// </summary>
		protected virtual void GatherIteratedObjects()
		{
			if (container != null)
			{
				container.GetIteratedObjectList(this);
				if (container is ISchDataComponent schDataComponent && schDataComponent.GetTopMostContainer() is ISchDataLibrary schDataLibrary && schDataLibrary.GetCurrentComponent() != null && schDataLibrary.GetCurrentComponent() == schDataComponent)
				{
					((SchDataLibrary)schDataLibrary).GetIteratedObjectList(this);
				}
			}
		}

		private void PrepareObjectsToIterate()
		{
			// Clearing before gathering keeps objects from an earlier pass out of the new one.
			iteratedObjectList?.Clear();
			GatherIteratedObjects();
		}

		private void Reset()
		{
			((IEnumerator)enumerator).Reset();
		}

		/// <summary>
		/// All passes share iteratedObjectList, so starting a new pass changes the list under any
		/// enumerator that is still in use.
		/// </summary>
		private List<ISchDataObject>.Enumerator CreateEnumerator()
		{
			PrepareObjectsToIterate();
			if (iteratedObjectList != null)
			{
				return iteratedObjectList.GetEnumerator();
			}
			return emptyList.GetEnumerator();
		}

		private void AddFilterToList(SchDataIteratorFilterBase filter)
		{
			Reset();
			FilterList.Add(filter);
		}

		/// <summary>
		/// A container that is not a SchDataContainer is stored as null, and iteration then yields
		/// nothing.
		/// </summary>
		public void SetContainerToIterate(ISchDataObject container)
		{
			this.container = container as SchDataContainer;
		}
	}
}
