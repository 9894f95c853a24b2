/*
 * Code-behind for the selector dialog: it enables Ok only while the entity grid has a selection
 * and forwards window closing to the grid.
 */
using System.Windows;
using System.Windows.Input;
using Melnotro.ExtensibleLibraries.InteractionServices;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Commands;
using Melnotro.Infrastructure.Wpf.Windows;

namespace Melnotro.MaterialLibrary.Views
{
  /// <summary>
  /// Interaction logic for MaterialSelectorView.xaml
  /// </summary>
  public partial class MaterialSelectorView : DIView
  {
    public MaterialSelectorView()
    {
      InitializeComponent();
    }

    private void OnCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      if (e.Command == DialogCommands.Ok)
      {
        e.CanExecute = EntityGrid.SelectedEntityId != null;
        e.Handled = true;
      }
    }

    /// <summary>
    /// Leaves the event unhandled, so the Ok command keeps routing to outer handlers.
    /// </summary>
    private void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      return;
    }

    /// <summary>
    /// Re-raises the closing event on the grid so it sees the window close.
    /// </summary>
    private void OnWindowClosing(object sender, RoutedEventArgs e)
    {
      EntityGrid.RaiseEvent(e);
    }
  }
}
