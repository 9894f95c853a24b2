/*
 * Passes objects whose object id is in the HashSet given at construction. A null set throws
 * ArgumentNullException, and a null object fails. The set is held by reference, so later changes
 * to it change what passes.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.DataModel.Objects;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Iterator.Filters
{
	public class SchDataIteratorFilterObjectHashSet : SchDataIteratorFilterBase
	{
		private readonly HashSet<TObjectId> objectSet;

		public SchDataIteratorFilterObjectHashSet(HashSet<TObjectId> objectSet)
		{
			if (objectSet == null)
			{
				throw new ArgumentNullException();
			}
			this.objectSet = objectSet;
		}

		public override bool ObjectPassFilter(SchDataObject argObj)
		{
			if (argObj == null)
			{
				return false;
			}
			return objectSet.Contains(argObj.GetObjectID());
		}
	}
}
