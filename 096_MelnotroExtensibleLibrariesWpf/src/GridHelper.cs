/*
 * Finds the property metadata for a cell of an entity grid, reached either from a grid cell or
 * from an edit form cell. Both routes take the EntityGridColumn from the DevExpress column's
 * DataContext and the EntityGridRow from the row data. They then share GetPropertyMetadataFromCell
 * to choose among the column's properties. The result is null when the column or its info cannot
 * be resolved.
 */
using Melnotro.Infrastructure.Extensions;
using DevExpress.Xpf.Grid;
using System.Linq;

namespace Melnotro.ExtensibleLibraries.Wpf
{
    public static class GridHelper
    {
        public static PropertyMetadataEx GetPropertyMetadataFromGridCellData(this DevExpress.Xpf.Grid.EditGridCellData gridCellData)
        {
            // Extension form that discards the row out-parameter.
            return GetPropertyMetadataFromGridCellData(gridCellData, out Implementation.EntityGridRow row);
        }

        public static PropertyMetadataEx GetPropertyMetadataFromGridCellData(DevExpress.Xpf.Grid.EditGridCellData gridCellData, out Implementation.EntityGridRow row)
        {
            row = null;
            PropertyMetadataEx metadata = null;

            if (gridCellData != null)
            {
                var column = gridCellData.Column?.DataContext as Implementation.EntityGridColumn;
                row = gridCellData.RowData?.Row as Implementation.EntityGridRow;

                metadata = GetPropertyMetadataFromCell(column, row);
            }

            return metadata;
        }

        public static PropertyMetadataEx GetPropertyMetadataFromEditFormCellData(this DevExpress.Xpf.Grid.EditForm.EditFormCellData editFormCellData)
        {
            return GetPropertyMetadataFromEditFormCellData(editFormCellData, out Implementation.EntityGridRow row);
        }

        public static PropertyMetadataEx GetPropertyMetadataFromEditFormCellData(DevExpress.Xpf.Grid.EditForm.EditFormCellData editFormCellData, out Implementation.EntityGridRow row)
        {
            row = null;
            PropertyMetadataEx metadata = null;

            // The edit form cell gives no column object, so the grid is reached through the row's
            // view, and the column is found by matching FieldName; the first match is used.
            var rowData = editFormCellData.RowData.Source as RowData;
            var grid = (rowData?.View as TableView)?.Grid;
            if (grid != null)
            {
                row = rowData.Row as Implementation.EntityGridRow;
                metadata = GetPropertyMetadataFromCell(grid.Columns.Where(x => x.FieldName == editFormCellData.FieldName).FirstOrDefault()?.DataContext as Implementation.EntityGridColumn, row);
            }

            return metadata;
        }

        /// <summary>
        /// A column that covers several properties picks one per row. The row type's default
        /// property for the column's property name gives a source id, and that id selects the
        /// matching property. Example: for a column with properties P1 and P2, on a row whose type
        /// maps that name to a source with P2's id, the result is P2. With a single property, no
        /// row, no row type or no match, the first property is returned. The result is null when
        /// the column or its info is null.
        /// </summary>
        public static PropertyMetadataEx GetPropertyMetadataFromCell(Implementation.EntityGridColumn column, Implementation.EntityGridRow row)
        {
            PropertyMetadataEx metadata = null;

            if (column?.Info != null)
            {
                if (row != null && column.Info.Properties.Count > 1)
                {
                    var gridRow = row;
                    var rowType = gridRow.Type;

                    var defaultSrc = rowType?.DefaultProperties.Dictionary.GetOrDefault(column.Info.PropertyName);
                    if (defaultSrc != null)
                    {
                        metadata = column.Info.Properties.Dictionary.GetOrDefault(defaultSrc.Id);
                    }
                }

                if (metadata == null)
                {
                    metadata = column.Info.Properties.FirstOrDefault();
                }
            }

            return metadata;
        }
    }
}
