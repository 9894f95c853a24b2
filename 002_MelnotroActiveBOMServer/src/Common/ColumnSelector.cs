/*
 * Opens the column chooser for a BOM column set and writes the confirmed choice back. Show lists
 * the current ChosenColumns as visible entries, followed by the remaining available columns as
 * hidden ones. Each entry carries its source and an icon converter read from the application
 * resources. The dialog edits only the IsVisible flags. On confirmation,
 * ProcessDialogResultColumns builds the new ordered list from the visible entries and moves each
 * newly added column next to its group from the previous layout. ChosenColumns is replaced only
 * when the dialog returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Melnotro.ActiveBOM.Server.Columns;
using Melnotro.ActiveBOM.Server.Columns.Core;
using Melnotro.BOM;
using Melnotro.BOM.Schema;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Extensions;

namespace Melnotro.ActiveBOM.Server.Common
{
    public class ColumnSelector
    {
        private const string HelpServerName = "ActiveBOM";
        private enum ParameterGroupKind
        {
            Details,
            Manufacturer,
            Supplier
        }
        public static void Show(BomColumnsSetup columnSet, IEnumerable<Melnotro.BOM.Common.UI.Columns.IColumnViewModel> columnViewModels)
        {
            var iconConverter = Application.Current.Resources["SourceToIconConverter"];
            var converter = iconConverter as IValueConverter;
            var lastVisibleColumns = columnSet.ChosenColumns;
            var visibleColumns = lastVisibleColumns.Select(col => new ColumnDisplayViewModelSourced<BomColumnSource>(converter)
            {
                Origin = col,
                DisplayName = col.Header,
                Source = (col as BomColumn).GetSource(),
                IsVisible = true,
            });
            // Except drops columns already listed as visible, so a chosen column is not offered a
            // second time as hidden.
            var additionalColumns = columnSet.GetAvailableColumns()
                .Except(lastVisibleColumns)
                .Select(col => new ColumnDisplayViewModelSourced<BomColumnSource>(converter)
                {
                    Origin = col,
                    DisplayName = col.Header,
                    Source = (col as BomColumn).GetSource(),
                    IsVisible = false,
                });
            var viewModel = new SelectColumnsViewModel(visibleColumns.Concat(additionalColumns));

            if (SelectColumns.ShowDialog(viewModel, new HelpWindowDecorator(HelpServerName)))
            {
                var newVisibleColumns = ProcessDialogResultColumns(viewModel, lastVisibleColumns);
                columnSet.ChosenColumns = newVisibleColumns;
            }
        }


        /// <summary>
        /// The result starts from the dialog order of the visible entries; any repositioning is
        /// done on the copy orderedColumns.
        /// </summary>
        private static List<IColumn> ProcessDialogResultColumns(SelectColumnsViewModel selectColumnsViewModel, IReadOnlyList<IColumn> lastVisibleColumns)
        {
            // Previous columns are matched by Header here, so a column counts as added only when
            // its header was not visible before.
            var lastVisibleColumnNames = new HashSet<string>(lastVisibleColumns.Select(x => x.Header));
            var newVisibleColumns = selectColumnsViewModel.ColumnsSource
                .Where(col => col.IsVisible)
                .Select(col => col.Origin)
                .Cast<IColumn>()
                .ToList();
            // With no previous layout there is no group to anchor to, so the columns are sorted by
            // ParentHeader; OrderBy is stable and keeps the dialog order within each parent.
            if (!lastVisibleColumns.Any())
            {
                return newVisibleColumns
                    .OrderBy(x => x.ParentHeader)
                    .ToList();
            }
            // Sorts fields into supplier, manufacturer or details parameters; the supplier test
            // runs first, so a name matching both counts as supplier.
            bool IsSameParameterKind(IColumn a, IColumn b)
            {
                ParameterGroupKind GetParameterKind(IColumn column)
                {
                    string fieldName = column.FiledName;
                    if (ParameterName.Supplier.IsSupplierParameter(fieldName))
                        return ParameterGroupKind.Supplier;
                    if (ParameterName.Manufacturer.IsManufacturerParameter(fieldName))
                        return ParameterGroupKind.Manufacturer;
                    return ParameterGroupKind.Details;
                }
                var aKind = GetParameterKind(a);
                var bKind = GetParameterKind(b);
                return aKind == bKind;
            }
            var addedColumns = newVisibleColumns
                .Where(x => !lastVisibleColumnNames.Contains(x.Header))
                .ToList();
            var orderedColumns = newVisibleColumns.ToList();
            // Unlike the added check, this counts removed columns by the column objects themselves
            // rather than by header.
            int removedColumnNumber = lastVisibleColumns.Count(x => !newVisibleColumns.Contains(x));
            foreach (IColumn addedColumn in addedColumns)
            {
                // Example: 5 old columns with 1 removed leaves 4 kept. If the new list has 4 or
                // fewer columns, every added column is repositioned. Otherwise only added columns
                // sitting at index 4 or later are moved, and one at index 2 stays where the dialog
                // put it.
                if ((newVisibleColumns.Count <= lastVisibleColumns.Count - removedColumnNumber) || (newVisibleColumns.IndexOf(addedColumn) >= lastVisibleColumns.Count - removedColumnNumber))
                {
                    IColumn previous = null;
                    int lastColumnIndex = lastVisibleColumns.Count - 1;
                    bool parentSearched = false;
                    // The scan waits for the first old column with the added column's
                    // ParentHeader. From there the anchor is the first column where the parent
                    // header changes, or where the parameter kind leaves the added column's kind.
                    // The old last column is the fallback.
                    for (int i = 0; i <= lastColumnIndex; i++)
                    {
                        IColumn current = lastVisibleColumns[i];
                        // Reaching the final old column makes it the anchor, so an added column
                        // with no matching group goes after the previous last column.
                        if (i == lastColumnIndex)
                        {
                            previous = current;
                            break;
                        }

                        parentSearched |= current.ParentHeader == addedColumn.ParentHeader;
                        if (parentSearched)
                        {
                            var next = lastVisibleColumns[i + 1];
                            var isBorder = current.ParentHeader != next.ParentHeader;
                            var isKindGroupBorder = IsSameParameterKind(current, addedColumn) && !IsSameParameterKind(current, next);
                            if (isBorder || isKindGroupBorder)
                            {
                                previous = current;
                                break;
                            }
                        }
                    }

                    // If the anchor was hidden in the dialog, the added column keeps its dialog
                    // position.
                    if (previous != null && orderedColumns.Contains(previous))
                    {
                        // The anchor index is read before the added column is removed. If that
                        // index is at or past the end of the shortened list, the column is
                        // appended; otherwise it is inserted right after that index.
                        int newColumnIndex = orderedColumns.IndexOf(previous);
                        orderedColumns.Remove(addedColumn);
                        if (newColumnIndex >= orderedColumns.Count - 1)
                            orderedColumns.Add(addedColumn);
                        else
                            orderedColumns.Insert(newColumnIndex + 1, addedColumn);
                    }
                }
            }
            return orderedColumns;
        }
    }
}
