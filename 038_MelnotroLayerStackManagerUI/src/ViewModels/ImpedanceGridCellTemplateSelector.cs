/*
 * Picks an impedance grid cell template by resource name. Rows of transmission lines usable for
 * signals get ImpedanceGrid{FieldName}CellTemplate. Lines usable only for signal plating get that
 * template just for the IsEnabled column. All other cells get the empty-cell template.
 * FindResource throws when the name is missing.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class ImpedanceGridCellTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var templateNamePrepend = "ImpedanceGridEmtyCellTemplate";
            var gridCell = item as EditGridCellData;
            var lineViewModel = gridCell?.RowData?.Row as TransmissionLineViewModel;

            if (lineViewModel != null)
            {
                if (lineViewModel.CanUseForSignal || (lineViewModel.CanUseForSignalPlating && gridCell.Column.FieldName == "IsEnabled"))
                {
                    templateNamePrepend = "ImpedanceGrid" + gridCell.Column.FieldName + "CellTemplate";
                }
            }
            var templateName = $"{templateNamePrepend}";

            return (DataTemplate)Application.Current.FindResource(templateName);
        }
    }
}
