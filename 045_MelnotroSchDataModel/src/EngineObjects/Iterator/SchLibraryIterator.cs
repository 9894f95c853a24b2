/*
 * Extends SchIterator so that iterating a library also walks every entry in its component list,
 * applying the iterator's filters and depth to each component.
 */
using Melnotro.Sch.DataModel.Iterator;
using Melnotro.Sch.DataModel.Objects;
using Rt_Schematic;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.EngineObjects.Iterator
{
	public class SchLibraryIterator : SchIterator
	{
		public SchLibraryIterator(ISchDataObject container)
			: base(container, TLookupDepth.ifheAll)
		{
		}

		public SchLibraryIterator(ISchDataObject container, TLookupDepth depth, TObjectSet objectSet)
			: base(container, depth, objectSet)
		{
		}

		public SchLibraryIterator(ISchDataObject container, TLookupDepth depth, TObjectId objectId)
			: base(container, depth, objectId)
		{
		}

		protected override void PrepareObjectsToIterate()
		{
			base.PrepareObjectsToIterate();

			if (!(Container is ISchDataLibrary dataLibrary)) return;
			var objectList = dataLibrary.GetComponentList();
			var numObjects = objectList.Count();
			// A component that passes the filters is added and, at depth One or All, its contents
			// are collected too. A component that fails is still descended into, but at depth All
			// only. At depth None only the matching components themselves are added.
			for (var i = 0; i < numObjects; i++)
			{
				// Entries that are not SchDataComponent are skipped.
				if (!(objectList.Get(i) is SchDataComponent dataComponent)) continue;
				if (FilterList.ObjectPassFilters(dataComponent))
				{
					ProcessObject(dataComponent, null);

					if (Depth == TLookupDepth.ifheAll || Depth == TLookupDepth.ifheOne)
						dataComponent.GetIteratedObjectList(this);
				}
				else if (Depth == TLookupDepth.ifheAll) dataComponent.GetIteratedObjectList(this);
			}
		}
	}
}
