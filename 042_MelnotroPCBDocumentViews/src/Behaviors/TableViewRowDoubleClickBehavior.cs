/*
 * Turns a double-click on a TableView row into a bound command call. It passes this behavior's
 * GridType, so the view model knows which table was clicked. The RowDoubleClick handler is active
 * only between OnAttached and OnDetaching.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using Melnotro.PCB.DocumentViews.Models;

namespace Melnotro.PCB.DocumentViews.Behaviors
{
    public class TableViewRowDoubleClickBehavior : Behavior<TableView>
    {
        public static readonly DependencyProperty RowDoubleClickCommandProperty =
            DependencyProperty.Register("RowDoubleClickCommand", typeof(ICommand), typeof(TableViewRowDoubleClickBehavior),
                null);

        /// <summary>
        /// Registered with this behavior as owner and the name "GridType", so the
        /// name is tied to this behavior.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty =
           DependencyProperty.Register("GridType", typeof(GridTypes), typeof(TableViewRowDoubleClickBehavior),
               null);

        /// <summary>
        /// A second name for the same property object, matching the GridType CLR property under the
        /// usual NameProperty naming. Setting the value through either field changes the one stored
        /// value.
        /// </summary>
        public static readonly DependencyProperty GridTypeProperty = CommandParameterProperty;

        public ICommand RowDoubleClickCommand
        {
            get { return (ICommand) GetValue(RowDoubleClickCommandProperty); }
            set { SetValue(RowDoubleClickCommandProperty, value); }
        }

        public GridTypes GridType
        {
            get { return (GridTypes)GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        protected override void OnAttached()
        {
            AssociatedObject.RowDoubleClick += AssociatedObject_RowDoubleClick;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.RowDoubleClick -= AssociatedObject_RowDoubleClick;
        }

        protected void AssociatedObject_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // Without a bound command, the double-click stays unhandled for other handlers. With
            // one, CanExecute is not consulted and the event is marked handled. If GridType is
            // unset, the command receives RuleClasses.
            if (RowDoubleClickCommand != null)
            {
                RowDoubleClickCommand.Execute(GridType);
                e.Handled = true;
            }

        }
    }
}
