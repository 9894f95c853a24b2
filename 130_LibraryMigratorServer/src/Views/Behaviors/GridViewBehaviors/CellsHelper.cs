using System.Windows;
using System.Windows.Input;

namespace LibraryMigrator.Server.Views.Behaviors.GridViewBehaviors
{
    /// <summary>
    /// Commands a grid view runs before and after the grid behaviours change several cells at
    /// once (paste, clear, multi-row edit), so the view model can treat the change as one.
    /// </summary>
    public static class CellsHelper
    {
        public static readonly DependencyProperty BeginCellsChangeCommandProperty = DependencyProperty.RegisterAttached(
            "BeginCellsChangeCommand", typeof(ICommand), typeof(CellsHelper));

        public static readonly DependencyProperty EndCellsChangeCommandProperty = DependencyProperty.RegisterAttached(
            "EndCellsChangeCommand", typeof(ICommand), typeof(CellsHelper));

        public static ICommand GetBeginCellsChangeCommand(DependencyObject element) => (ICommand)element.GetValue(BeginCellsChangeCommandProperty);

        public static void SetBeginCellsChangeCommand(DependencyObject element, ICommand value) => element.SetValue(BeginCellsChangeCommandProperty, value);

        public static ICommand GetEndCellsChangeCommand(DependencyObject element) => (ICommand)element.GetValue(EndCellsChangeCommandProperty);

        public static void SetEndCellsChangeCommand(DependencyObject element, ICommand value) => element.SetValue(EndCellsChangeCommandProperty, value);
    }
}
