/*
 * A list box whose item containers select themselves on the preview left-button press and skip
 * ListBoxItem's normal left and right button-down handling.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melnotro.Edp.Search.Common.View.Controls
{
    public class ListBoxExtended : ListBox
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ListBoxItemExtended();
        }
    }


    public class ListBoxItemExtended : ListBoxItem
    {
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Selects before the base preview handling runs, because the empty overrides below
            // disable the usual click selection.
            IsSelected = true;
            base.OnPreviewMouseLeftButtonDown(e);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
        }

        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
        }
    }

}
