/*
 * Chooses grid cell templates for BOM rows, only for the "Revision State" and "Revision Status"
 * columns of rows backed by a BomItemViewModel. A deleted item gets the matching "when deleted"
 * template in either column. A live item in "Revision State" gets RevisionStateTemplate only when
 * it has a lifecycle state colour. Every other case returns null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Melnotro.ActiveBOM.Server.ViewModels;

namespace Melnotro.ActiveBOM.Server.Common {
    public class BomGridCellTemplateSelector : DataTemplateSelector {
        public DataTemplate RevisionStateTemplate { get; set; }
        public DataTemplate RevisionStateWhenDeletedTemplate { get; set; }
        public DataTemplate RevisionStatusWhenDeletedTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            var cell = item as GridCellData;
            var bomItem = cell?.RowData.Row as BomItemViewModel;
            if (bomItem != null) {
                // Column names are compared exactly, so a header differing only in case gets no
                // custom template.
                if (string.Equals(cell.Column.FieldName, "Revision State",
                        StringComparison.InvariantCulture)) {
                    // Deletion is checked before the colour, so a deleted item with a colour still
                    // gets the deleted template.
                    if (bomItem.IsDeleted) {
                        return RevisionStateWhenDeletedTemplate;
                    }
                    if (bomItem.LifeCycleStateColor != null) {
                        return RevisionStateTemplate;
                    }

                }

                if (string.Equals(cell.Column.FieldName,
                    "Revision Status",
                    StringComparison.InvariantCulture)) {
                    if (bomItem.IsDeleted) {
                        return RevisionStatusWhenDeletedTemplate;
                    }
                }
            }

            return null;
        }
    }
}
