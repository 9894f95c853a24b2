/*
 * Runs a bound command, with a Repository as parameter, when a row of the table view is
 * double-clicked with the left button or, if IsDefaultEnterCommand is set, when Return is pressed.
 * Both paths check CanExecuteCommand first, so nothing runs while the command is unset or refuses
 * the parameter, and the event is marked handled only when the command ran. IsEnabled adds or
 * removes the double-click handler at run time. OnAttached subscribes to both events whatever
 * IsEnabled holds, so the double-click path works until IsEnabled is changed.
 */
using Melnotro.VersionControl.Contracts.Models;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Input;

namespace Melnotro.VersionControl.Wpf.Behaviors
{
    public class TableViewRowDoubleClickBehavior : Behavior<TableView>
    {
        public static readonly DependencyProperty RowDoubleClickCommandProperty =
            DependencyProperty.Register(
                nameof(RowDoubleClickCommand),
                typeof(ICommand),
                typeof(TableViewRowDoubleClickBehavior),
                null);

        /// <summary>
        /// The same Repository value goes to both CanExecute and Execute.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register(
                nameof(CommandParameter),
                typeof(Repository),
                typeof(TableViewRowDoubleClickBehavior));

        /// <summary>
        /// Its default is false, but the callback runs only when the value changes, so the initial
        /// subscription stays until IsEnabled is set. On a change it removes the handler first and
        /// adds it back only for true, so setting true twice never subscribes twice. Before the
        /// behavior is attached the callback does nothing.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.Register(
                nameof(IsEnabled),
                typeof(bool),
                typeof(TableViewRowDoubleClickBehavior),
                new PropertyMetadata((s, e) =>
                {
                    if (s is TableViewRowDoubleClickBehavior behavior && behavior.AssociatedObject != null)
                    {
                        behavior.AssociatedObject.RowDoubleClick -= behavior.AssociatedObject_RowDoubleClick;
                        if ((bool)e.NewValue)
                        {
                            behavior.AssociatedObject.RowDoubleClick += behavior.AssociatedObject_RowDoubleClick;
                        }
                    }
                }));
        /// <summary>
        /// Defaults to false, so Return is ignored unless this is set.
        /// </summary>
        public static readonly DependencyProperty IsDefaultEnterCommandProperty =
            DependencyProperty.Register(
                nameof(IsDefaultEnterCommand),
                typeof(bool),
                typeof(TableViewRowDoubleClickBehavior),
                new PropertyMetadata(false));

        public ICommand RowDoubleClickCommand
        {
            get { return (ICommand)GetValue(RowDoubleClickCommandProperty); }
            set { SetValue(RowDoubleClickCommandProperty, value); }
        }

        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        public bool IsDefaultEnterCommand
        {
            get { return (bool)GetValue(IsDefaultEnterCommandProperty); }
            set { SetValue(IsDefaultEnterCommandProperty, value); }
        }

        public Repository CommandParameter
        {
            get { return (Repository)GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        protected override void OnAttached()
        {
            base.AssociatedObject.RowDoubleClick += AssociatedObject_RowDoubleClick;
            AssociatedObject.PreviewKeyDown += AssociatedObject_PreviewKeyDown;
        }

        protected override void OnDetaching()
        {
            base.AssociatedObject.RowDoubleClick -= AssociatedObject_RowDoubleClick;
            AssociatedObject.PreviewKeyDown -= AssociatedObject_PreviewKeyDown;
        }

        public void AssociatedObject_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // Right and middle double-clicks are ignored even when the command could run.
            if (!CanExecuteCommand() || e.ChangedButton != MouseButton.Left)
            {
                return;
            }

            ExecuteCommand();
            e.Handled = true;
        }

        protected void AssociatedObject_PreviewKeyDown(object sender, KeyEventArgs e)
        {      
            // PreviewKeyDown tunnels before KeyDown, so marking it handled keeps the Return key
            // from reaching the view's own KeyDown handlers.
            if (!IsDefaultEnterCommand || e.Key != Key.Return || !CanExecuteCommand())
            {
                return;
            }

            ExecuteCommand();
            e.Handled = true;
        }

        private bool CanExecuteCommand()
        {
            return RowDoubleClickCommand != null && RowDoubleClickCommand.CanExecute(CommandParameter);
        }

        private void ExecuteCommand()
        {
            // Relies on CanExecuteCommand having returned true; both callers check it first, so
            // the command is not null here.
            RowDoubleClickCommand.Execute(CommandParameter);
        }
    }
}
