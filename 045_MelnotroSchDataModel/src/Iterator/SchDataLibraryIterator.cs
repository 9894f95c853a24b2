/*
 * Iterates a library. Besides the base gathering, it walks the library's component list, filters
 * each SchDataComponent itself and descends into it according to Depth. gatherCurrentLast moves
 * the base gathering after the component walk.
 */
using Melnotro.Sch.DataModel.Objects;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Iterator
{
	public class SchDataLibraryIterator : SchDataIterator, ISchDataLibraryIterator, ISchDataIterator
	{
		private bool gatherCurrentLast;

		public SchDataLibraryIterator()
		{
		}

		public SchDataLibraryIterator(ISchDataLibrary library)
			: base(library)
		{
		}

		public bool GetGatherCurrentLast()
		{
			return gatherCurrentLast;
		}

		public void SetGatherCurrentLast(bool argValue)
		{
			gatherCurrentLast = argValue;
		}

		protected override void GatherIteratedObjects()
		{
			if (!gatherCurrentLast)
			{
				base.GatherIteratedObjects();
			}
			if (Container is ISchDataLibrary schDataLibrary)
			{
				ISchDataObjectList componentList = schDataLibrary.GetComponentList();
				int i = 0;
				int num = componentList.Count();
				for (; i < num; i++)
				{
					if (!(componentList.Get(i) is SchDataComponent schDataComponent))
					{
						continue;
					}
					// A component that passes is added, and its objects are gathered for
					// eRECURSIVE or eFILTERED. A component that fails is not added but is still
					// descended into for eRECURSIVE, so eFILTERED leaves out everything below a
					// rejected component.
					if (FilterList.ObjectPassFilters(schDataComponent))
					{
						ProcessObject(schDataComponent, null);
						if (Depth == TLookupDepth.eRECURSIVE || Depth == TLookupDepth.eFILTERED)
						{
							schDataComponent.GetIteratedObjectList(this);
						}
					}
					else if (Depth == TLookupDepth.eRECURSIVE)
					{
						schDataComponent.GetIteratedObjectList(this);
					}
				}
			}
			if (gatherCurrentLast)
			{
				base.GatherIteratedObjects();
			}
		}
	}
}
