using System.Linq;
using System.Collections.Generic;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Native;
using System;
using System.Windows.Input;

namespace Melnotro.Edp.ComponentSearch.View.CustomControl
{
    /// <summary>
    /// Helps to save and restore state of grid's visual parameters - like group rows state. Can be extended to support other parameters.
    /// </summary>
    public class GridVisualStateManager
    {
        private List<GridGroupingRowInfo> groupsExpandInfo;

        /// <summary>
        /// Structure that holds collapsed/expanded state of grouping rows. 
        /// </summary>
        public List<GridGroupingRowInfo> GroupsExpandInfo
        {
            // Created on first read, so callers never see null even before any state has been
            // collected.
            get { return groupsExpandInfo = groupsExpandInfo ?? new List<GridGroupingRowInfo>(); }
        }

        /// <summary>
        /// The GridControl attached to this instance of the manager.
        /// </summary>
        public GridControl AttachedGrid { get; set; }

        /// <summary>
        /// Does nothing until a grid is attached, which lets the manager exist before the view has
        /// set AttachedGrid.
        /// </summary>
        public void CollectVisualStateInfo()
        {
            if (AttachedGrid != null)
            {
                CollectGroupingInfo();
            }
        }

        /// <summary>
        /// Applies and removes the saved entries, so restoring a second time finds no saved state.
        /// </summary>
        public void RestoreVisualState()
        {
            if (AttachedGrid != null)
            {
                ApplyGroupingInfo();
            }
        }

        //--------------------------------------------Private stuff-----------------------------------------------
        private void CollectGroupingInfo()
        {
            // Returns before clearing, which leaves the last saved state intact while the grid is
            // ungrouped so that it can be restored after regrouping.
            if (AttachedGrid.GroupCount == 0) 
            {
                //save memory
                //and fix GearsUp doesn't clear group row expand state on
                //making each group as expandable one, so prevent it from doing so
                return; 
            }

            // Snapshots are replaced rather than merged, so groups that have disappeared since the
            // last collection are dropped.
            GroupsExpandInfo.Clear();
            // Enumerate the rows in the current view.
            for (int i = -1; i > int.MinValue; i--)
            {
                if (!AttachedGrid.IsValidRowHandle(i))
                {
                    break; // Stop the enumeration once the last row has been visited.
                }

                // Nested groups are reached by recursion in GetGroupInfo, so only top-level rows
                // start a walk here.
                if (AttachedGrid.GetRowLevelByRowHandle(i) == 0) // Process the root rows.
                {
                    GroupsExpandInfo.Add(GetGroupInfo(i));
                }
            }
        }

        private void ApplyGroupingInfo()
        {
            if (AttachedGrid.GroupCount == 0)
            {
                return; 
            }

            // Enumerate the rows in the current view.
            for (int i = -1; i > int.MinValue; i--)
            {
                if (!AttachedGrid.IsValidRowHandle(i))
                {
                    break;
                }

                if (AttachedGrid.GetRowLevelByRowHandle(i) == 0) // Process the root rows.
                {
                    // Each root row looks up its own entry in the saved list, so root groups that
                    // have been reordered still match by value.
                    ExpandGroupRow(i, GroupsExpandInfo);
                }
            }
        }

        private GridGroupingRowInfo GetGroupInfo(int rowHandle)
        {
            var groupRow = new GridGroupingRowInfo
            {
                Value = AttachedGrid.GetGroupRowValue(rowHandle),
                IsExpanded = AttachedGrid.IsGroupRowExpanded(rowHandle),
            };

            // The child count is read again on each pass, so the loop follows the grid's current
            // tree.
            for (int i = 0; i < AttachedGrid.GetChildRowCount(rowHandle); i++)
            {
                int childHandle = AttachedGrid.GetChildRowHandle(rowHandle, i);
                // Data rows are skipped, so only nested groups are recorded.
                if (AttachedGrid.IsGroupRowHandle(childHandle))
                {
                    groupRow.Children.Add(GetGroupInfo(childHandle));
                }
            }

            return groupRow;
        }

        /// <summary>
        /// Matches each grid row with saved state by group value, and leaves any group without
        /// saved state unchanged.
        /// </summary>
        private void ExpandGroupRow(int rowHandle, List<GridGroupingRowInfo> infoList)
        {
            // Get a value identifying a group row.
            object value = AttachedGrid.GetGroupRowValue(rowHandle);
            // Find the GroupRowInfo object associated with it.
            GridGroupingRowInfo info = infoList.Find(i => object.Equals(i.Value, value));
            // If no data has been saved for this row, stop processing.
            if (info == null) return;

            // Expand the group row if it was expanded; otherwise, collapse it.
            if (info.IsExpanded) AttachedGrid.ExpandGroupRow(rowHandle);
            else AttachedGrid.CollapseGroupRow(rowHandle);

            // Apply this procedure to child group rows.
            for (int i = 0; i < AttachedGrid.GetChildRowCount(rowHandle); i++)
            {
                int childHandle = AttachedGrid.GetChildRowHandle(rowHandle, i);
                if (AttachedGrid.IsGroupRowHandle(childHandle))
                {
                    // The recursion searches only this entry's Children, so equal values under
                    // different parents do not collide.
                    ExpandGroupRow(childHandle, info.Children);
                }
            }

            // The entry is removed once it is applied, so a later group row with an equal value
            // cannot reuse it.
            infoList.Remove(info);
        }

        /// <summary>
        /// Gets data row object of view with which mouse event occured.
        /// </summary>
        /// <param name="e">Arguments of mouse event.</param>
        /// <returns>Row object if event occurs on data row (not group row), null if event occur on group row or out of rows</returns>
        public object GetRowObjectUnderMouse(MouseButtonEventArgs e)
        {
            // Handles are checked before GetRow, because an invalid handle or a group row has no
            // data object.
            int handle = AttachedGrid.View.GetRowHandleByMouseEventArgs(e);
            if (handle == DataControlBase.InvalidRowHandle)
	            return null;
            if(AttachedGrid.IsGroupRowHandle(handle))
                return null;
            return AttachedGrid.GetRow(handle);
        }
    }
}
