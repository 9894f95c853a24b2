/*
 * Common base of iterator filters: one predicate that decides whether an object passes.
 */
using Melnotro.Sch.DataModel.Objects;

namespace Melnotro.Sch.DataModel.Iterator.Filters
{
	public abstract class SchDataIteratorFilterBase
	{
		public abstract bool ObjectPassFilter(SchDataObject argObj);
	}
}
