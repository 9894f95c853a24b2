/*
 * Supplies the rows and columns of a list view, with events for rows being added, removed or
 * modified, and for a full reload.
 */
using System;
using System.Collections.Generic;

namespace MELMELIA.Controls.ListViewModel
{
	public interface IListViewModel
	{
		event EventHandler<RowsAddedEventArgs> RowsAdded;
		event EventHandler<RowsRemovedEventArgs> RowsRemoved;
		event EventHandler<RowsModifiedEventArgs> RowsModified;
		event EventHandler Reload;

		IEnumerable<IListViewRow> Rows { get; }
		IEnumerable<IListViewColumn> Columns { get; }

	}
}
