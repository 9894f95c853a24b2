/*
 * Routes the stackup view's dialog Ok command to EntityGridSettings.CommitChangesCommand, targeted
 * at LayerGridSettings, so Ok commits that grid's pending changes. Window closing is re-raised on
 * the same element, so the grid answers the close.
 */
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Commands;
using Melnotro.Infrastructure.Wpf.Windows;
using System.Windows;
using System.Windows.Input;

namespace Melnotro.LayerStackManager.UI.Views
{
    /// <summary>
    /// Interaction logic for StackupSettingsView.xaml
    /// </summary>
    public partial class StackupSettingsView : DIView
    {
        public StackupSettingsView()
        {
            InitializeComponent();
        }

        private void OnCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Command == DialogCommands.Ok)
            {
                // Ok availability follows the commit command, asked with the same parameter and
                // target.
                e.CanExecute = EntityGridSettings.CommitChangesCommand.CanExecute(e.Parameter, LayerGridSettings);
                e.Handled = true;
            }
        }

        private void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Command == DialogCommands.Ok)
            {
                // The result object is the command parameter, through which the commit reports
                // Success. A failed commit marks the event handled so the Ok goes no further.
                CommandExecutionResult result = new CommandExecutionResult();
                EntityGridSettings.CommitChangesCommand.Execute(result, LayerGridSettings);
                if (!result.Success)
                {
                    e.Handled = true;
                }
            }
        }

        private void OnWindowClosing(object sender, RoutedEventArgs e)
        {
            LayerGridSettings.RaiseEvent(e);
        }
    }
}
