/*
 * Forwards a DevExpress grid's selection changes to a bound command. It passes a GridTypes value,
 * so one view-model command can tell which grid raised the change. The handler is hooked in
 * OnAttached and removed in OnDetaching, so a detached behavior stops firing.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using Melnotro.PCB.DocumentViews.Models;

namespace Melnotro.PCB.DocumentViews.Behaviors
{
    public class GridSelectionChangeBehavior : Behavior<GridControl>
    {
        public static readonly DependencyProperty SelectionChangedCommandProperty =
            DependencyProperty.Register("SelectionChangedCommand", typeof(ICommand),
                typeof(GridSelectionChangeBehavior), null);

        /// <summary>
        /// Registered with null metadata, so an unset parameter reads as default(GridTypes), which
        /// is the first member, RuleClasses.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(GridTypes),
                typeof(GridSelectionChangeBehavior),
                null);

        public ICommand SelectionChangedCommand
        {
            get { return (ICommand) GetValue(SelectionChangedCommandProperty); }
            set { SetValue(SelectionChangedCommandProperty, value); }
        }

        public GridTypes CommandParameter
        {
            get { return (GridTypes) GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        protected override void OnAttached()
        {
            AssociatedObject.SelectionChanged += AssociatedObject_SelectionChanged;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SelectionChanged -= AssociatedObject_SelectionChanged;
        }

        protected void AssociatedObject_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            // With no command bound, the event passes through unhandled. Otherwise the command
            // runs without consulting CanExecute, and the event is marked handled.
            if (SelectionChangedCommand != null)
            {
                SelectionChangedCommand.Execute(CommandParameter);
                e.Handled = true;
            }
        }
    }
}
