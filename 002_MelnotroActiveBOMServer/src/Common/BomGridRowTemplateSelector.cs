/*
 * Picks the row template for the DevExpress grid. A row gets GroupingRowTemplate only when its
 * data is a RowData whose Row is an IBomItemViewModel flagged IsGroupingRowModel.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Melnotro.ActiveBOM.Server.ViewModels;

namespace Melnotro.ActiveBOM.Server.Common
{
    public class BomGridRowTemplateSelector : DataTemplateSelector
    {
        public DataTemplate GroupingRowTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var rowData = item as RowData;

            if (rowData != null)
            {
                var itemVm = rowData.Row as IBomItemViewModel;

                if (itemVm != null && itemVm.IsGroupingRowModel)
                {
                    return GroupingRowTemplate;
                }
            }

            // Returning null for every other row, or for non-RowData items, leaves those rows on
            // the grid's default template.
            return null;
        }
    }
}
