/*
 * Chooses a DevExpress grid row template: a row whose underlying item implements IGridRow and
 * reports IsLastRow gets LastRowTemplate, and any other row gets null.
 */
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Controls;
using Melnotro.Edp.ComponentSearch.View.ViewModels;

namespace Melnotro.Edp.ComponentSearch.View.Behaviors
{
    public class ComponentsGridRowTemplateSelector : DataTemplateSelector
    {
		public DataTemplate LastRowTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var row = item as RowData;
            if (row != null)
            {
                var r = row.Row as IGridRow;
                if (r != null)
                {
					if (r.IsLastRow)
					{
						return LastRowTemplate;
					}
                }
            }

            // Returning null lets the grid fall back to its default row template.
            return null;
        }
	}
}
