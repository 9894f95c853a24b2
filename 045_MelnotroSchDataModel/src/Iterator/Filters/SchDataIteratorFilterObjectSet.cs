/*
 * Passes objects whose object id is a value in the given TObjectSet, checked with ContainsValue. A
 * null object fails.
 */
using Melnotro.Sch.DataModel.Objects;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Iterator.Filters
{
	public sealed class SchDataIteratorFilterObjectSet : SchDataIteratorFilterBase
	{
		private TObjectSet objectSet;

		public SchDataIteratorFilterObjectSet(TObjectSet objectSet)
		{
			this.objectSet = objectSet;
		}

		public override bool ObjectPassFilter(SchDataObject argObj)
		{
			if (argObj == null)
			{
				return false;
			}
			return objectSet.ContainsValue(argObj.GetObjectID());
		}
	}
}
