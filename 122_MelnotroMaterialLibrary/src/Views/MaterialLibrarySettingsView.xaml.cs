/*
 * Code-behind for the grid settings dialog: it ties the dialog's Ok command to the
 * EntityGridSettings control's commit command and forwards window closing to that control.
 */
using System.Windows;
using System.Windows.Input;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Commands;
using Melnotro.Infrastructure.Wpf.Windows;

namespace Melnotro.MaterialLibrary.Views
{
  /// <summary>
  /// Interaction logic for MaterialLibrarySettingsView.xaml
  /// </summary>
  public partial class MaterialLibrarySettingsView : DIView
  {
    public MaterialLibrarySettingsView()
    {
      InitializeComponent();
    }

    private void OnCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      if (e.Command == DialogCommands.Ok)
      {
        e.CanExecute = EntityGridSettings.CommitChangesCommand.CanExecute(null, EntityGridSettings);
        e.Handled = true;
      }
    }

    private void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      if (e.Command == DialogCommands.Ok)
      {
        // A failed commit marks the event handled, which stops its routing; on success it keeps
        // routing to other handlers.
        var result = new CommandExecutionResult();
        EntityGridSettings.CommitChangesCommand.Execute(result, EntityGridSettings);
        if (!result.Success)
        {
          e.Handled = true;
        }
      }
    }

    /// <summary>
    /// Re-raises the closing event on the settings control so it sees the window close.
    /// </summary>
    private void OnWindowClosing(object sender, RoutedEventArgs e)
    {
      EntityGridSettings.RaiseEvent(e);
    }
  }
}
