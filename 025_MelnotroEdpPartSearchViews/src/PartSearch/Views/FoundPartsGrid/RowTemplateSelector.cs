/*
 * Grid row template selector that returns LastRowTemplate for a row whose FoundPartViewModel
 * reports IsLastRow, and null otherwise, so other rows get no template from this selector.
 */
using System.Windows;
using System.Windows.Controls;
using Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels.FoundPartsGrid;
using DevExpress.Xpf.Grid;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.Views.FoundPartsGrid
{
    public class RowTemplateSelector : DataTemplateSelector
    {
        public DataTemplate LastRowTemplate
        {
            get;
            set;
        }

 
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Items that are not grid RowData, or whose row object is not a found-part view model,
            // fall through to null.
            var itemAsRowData = item as RowData;
            if (itemAsRowData != null)
            {
                var rowAsFoundPartsViewModal = itemAsRowData.Row as FoundPartViewModel;
                if (rowAsFoundPartsViewModal != null )
                {
                    if (rowAsFoundPartsViewModal.IsLastRow)
                    {
                        return LastRowTemplate;
                    }
                     
                }
            }

            return null;
        }
    }


}
