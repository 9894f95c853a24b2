/*
 * Sends a grid column's cell validation to a bound command. On each Validate event, the command
 * gets the event arguments and the event is marked handled. When no command is bound, the event is
 * left untouched for the grid's default handling.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Input;

namespace Melnotro.PCB.DocumentViews
{
    public class GridValidationBehavior : Behavior<GridColumn>
    {
        public static readonly DependencyProperty ValidateCommandProperty = DependencyProperty.Register("ValidateCommand", typeof(ICommand), typeof(GridValidationBehavior), new PropertyMetadata(null));

        public ICommand ValidateCommand {
            get { return (ICommand)GetValue(ValidateCommandProperty); }
            set { SetValue(ValidateCommandProperty, value); }
        }

        protected override void OnAttached()
        {
            AssociatedObject.Validate += AssociatedObject_Validate;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Validate -= AssociatedObject_Validate;
        }

        private void AssociatedObject_Validate(object sender, GridCellValidationEventArgs e)
        {
            if (ValidateCommand != null)
            {
                // The command receives the GridCellValidationEventArgs object itself, so it can
                // read the edited value and set the result. CanExecute is never checked.
                ValidateCommand.Execute(e);
                e.Handled = true;
            }
        }
    }
}
