/*
 * Contract for tree items that keep their own selection state and can supply the items spanning a
 * range between two items.
 */
using System.Collections.Generic;

namespace CSharpPlugin.Panels.Helpers
{
	public interface IMultiselectTreeViewItem
	{
		bool IsSelected { get; set; }

		bool CanSelectRange(IMultiselectTreeViewItem from, IMultiselectTreeViewItem to);

		IEnumerable<object> GetSelectRange(IMultiselectTreeViewItem from, IMultiselectTreeViewItem to);
	}
}
