/*
 * Runs a bound command when the mouse goes down on a read-only cell of a TableView row, passing
 * GridType as the parameter. The same handler is hooked to both the tunnelling PreviewMouseDown
 * and the bubbling MouseDown, and it hit-tests the pointer position against the view.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using Melnotro.PCB.DocumentViews.Models;

namespace Melnotro.PCB.DocumentViews.Behaviors
{
    public class TableViewRowSelectionChangedBehavior : Behavior<TableView>
    {
        public static readonly DependencyProperty RowClickCommandProperty =
            DependencyProperty.Register("RowClickCommand", typeof(ICommand),
                typeof(TableViewRowSelectionChangedBehavior), null);

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("GridType", typeof(GridTypes),
                typeof(TableViewRowSelectionChangedBehavior),
                null);

        public ICommand RowClickCommand
        {
            get { return (ICommand) GetValue(RowClickCommandProperty); }
            set { SetValue(RowClickCommandProperty, value); }
        }

        public GridTypes GridType
        {
            get { return (GridTypes) GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        protected override void OnAttached()
        {
            AssociatedObject.AddHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(OnMouseButtonDown), false);
            AssociatedObject.AddHandler(UIElement.PreviewMouseDownEvent, new MouseButtonEventHandler(OnMouseButtonDown), false);
        }

        private void OnMouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            var view = (TableView) sender;
            // Presses outside a row or on an editable column fail the check below, so clicks meant
            // to start editing pass through untouched.
            var hitInfo = view.CalcHitInfo(e.GetPosition(view));

            if (hitInfo.InRow && RowClickCommand != null && hitInfo.Column != null && hitInfo.Column.ReadOnly)
            {
                RowClickCommand.Execute(GridType);
                // Marking the preview event handled also marks the paired MouseDown. The bubbling
                // subscription is registered without handledEventsToo, so it does not run the
                // command a second time for the same press.
                e.Handled = true;
            }
        }

        protected override void OnDetaching()
        {
            // A fresh delegate still removes the earlier one, because delegates compare equal by
            // target and method.
            AssociatedObject.RemoveHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(OnMouseButtonDown));
            AssociatedObject.RemoveHandler(UIElement.PreviewMouseDownEvent,
                    new MouseButtonEventHandler(OnMouseButtonDown));
        }
    }
}
