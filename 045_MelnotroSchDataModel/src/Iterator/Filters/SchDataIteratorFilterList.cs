/*
 * Holds the filters an iterator applies: an ordered list of SchDataIteratorFilterBase checks
 * combined with AND, and one optional custom ISchDataIteratorFilter that is checked separately.
 * Callers can also ask which part-primitive filters are present.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.DataModel.Objects;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Iterator.Filters
{
	public class SchDataIteratorFilterList
	{
		private ISchDataIteratorFilter customFilter;

		private List<SchDataIteratorFilterBase> filterList;

		public SchDataIteratorFilterList()
		{
			customFilter = null;
			filterList = new List<SchDataIteratorFilterBase>();
		}

		public void Add(SchDataIteratorFilterBase argFilter)
		{
			filterList.Add(argFilter);
		}

		/// <summary>
		/// Only the list is emptied; a custom filter set through SetCustom stays in place.
		/// </summary>
		public void Clear()
		{
			filterList.Clear();
		}

		/// <summary>
		/// When no custom filter is set, every object passes.
		/// </summary>
		public bool ObjectPassCustomFilter(SchDataObject argObject)
		{
			if (customFilter != null)
			{
				return customFilter.ObjectPassFilter(argObject);
			}
			return true;
		}

		/// <summary>
		/// Stops at the first filter that fails. An empty list lets every object pass.
		/// </summary>
		public bool ObjectPassFilters(SchDataObject argObject)
		{
			foreach (SchDataIteratorFilterBase filter in filterList)
			{
				if (!filter.ObjectPassFilter(argObject))
				{
					return false;
				}
			}
			return true;
		}

		public void SetCustom(ISchDataIteratorFilter argFilter)
		{
			customFilter = argFilter;
		}

		public bool ContainsCurrentPartPrimitivesFilter()
		{
			return filterList.OfType<SchDataIteratorFilterCurrentPartPrimitives>().Any();
		}

		/// <summary>
		/// Reports the first part-primitives filter whose part id is not -1. Filters with -1 are
		/// skipped, so partId is -1 whenever false is returned.
		/// </summary>
		public bool ContainsPartPrimitivesFilter(out int partId)
		{
			partId = -1;
			foreach (SchDataIteratorFilterBase filter in filterList)
			{
				if (filter is SchDataIteratorFilterPartPrimitives schDataIteratorFilterPartPrimitives)
				{
					partId = schDataIteratorFilterPartPrimitives.GetPartId();
					if (partId != -1)
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
