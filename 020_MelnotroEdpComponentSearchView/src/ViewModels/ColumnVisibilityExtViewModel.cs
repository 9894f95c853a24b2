/*
 * Column visibility view model extended with a settable parameter name.
 */
using Melnotro.Controls.Wpf.ColumnSettings;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public class ColumnVisibilityExtViewModel : ColumnVisibilityViewModel
    {
        public string ParamName { get; set; }
    }
}
