/*
 * Base for filters that judge an object by its owner: an object whose owner is not an
 * IBasicContainer fails, and any other object is decided by the subclass's
 * InternalObjectPassFilter on that container.
 */
using RT_SchDataModel;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.Iterator.Filters
{
	public abstract class SchDataIteratorFilterAbstract : ISchDataIteratorFilter
	{
		public static int BoolToInt(bool value)
		{
			if (!value)
			{
				return 0;
			}
			return 1;
		}

		public bool ObjectPassFilter(ISchDataObject dataObject)
		{
			if (dataObject.GetOwner() is IBasicContainer container)
			{
				return InternalObjectPassFilter(container);
			}
			return false;
		}

		protected abstract bool InternalObjectPassFilter(IBasicContainer container);
	}
}
