/*
 * Adds many items with change notification off, then raises a single reset instead of one event
 * per item.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace MELMELIA.Controls
{
	public static class BindingListExtensions
	{
		public static void AddRange<T>( this BindingList<T> bindingList, IEnumerable<T> range )
		{
			bool raiseListChangedEvents = bindingList.RaiseListChangedEvents;
            bindingList.RaiseListChangedEvents = false;

            foreach (T item in range)
			{
				bindingList.Add( item );
			}

			// If notifications were already off, they stay off and no reset is raised.
			if (raiseListChangedEvents)
			{
				bindingList.RaiseListChangedEvents = true;
				bindingList.ResetBindings();
			}
		}
	}
}
