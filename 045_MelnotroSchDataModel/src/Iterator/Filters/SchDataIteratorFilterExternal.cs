/*
 * Wraps an ISchDataIteratorFilter so it can sit in a SchDataIteratorFilterList, and forwards each
 * check to it unchanged.
 */
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Iterator.Filters
{
	public sealed class SchDataIteratorFilterExternal : SchDataIteratorFilterBase
	{
		private readonly ISchDataIteratorFilter filter;

		public SchDataIteratorFilterExternal(ISchDataIteratorFilter filter)
		{
			this.filter = filter;
		}

		public override bool ObjectPassFilter(Objects.SchDataObject argObj)
		{
			return filter.ObjectPassFilter(argObj);
		}
	}
}
