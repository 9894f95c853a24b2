/*
 * Per-thread cache of iterators that list only the direct children of a container whose ids are in
 * SchDataConsts.SpatialObjectSet.
 */
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Iterator
{
	public class SchDataIteratorCacheSpatial : SchDataIteratorCacheBase
	{
		/// <summary>
		/// Each thread gets its own stack. ReleaseIterator reads cache directly, so AcquireIterator
		/// must already have run on the same thread.
		/// </summary>
		[System.ThreadStatic]
		private static SchDataIteratorCacheSpatial cache;

		protected override void RegisterFilters(SchDataIterator iterator)
		{
			iterator.SetDepth(TLookupDepth.eDIRECT);
			iterator.AddObjectIdFilter(SchDataConsts.SpatialObjectSet);
		}

		public static SchDataIterator AcquireIterator(ISchDataObject obj)
		{
			return GetCache().EnterIterator(obj);
		}

		public static void ReleaseIterator(SchDataIterator iterator)
		{
			cache.LeaveIterator(iterator);
		}

		private static SchDataIteratorCacheSpatial GetCache()
		{
			if (cache == null)
			{
				cache = new SchDataIteratorCacheSpatial();
			}
			return cache;
		}
	}
}
