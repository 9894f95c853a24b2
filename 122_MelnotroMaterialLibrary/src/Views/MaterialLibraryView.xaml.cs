/*
 * Code-behind for the library view: it records whether grid properties were modified at commit
 * time and closes the view after the grid's commit command runs.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Melnotro.ExtensibleLibraries.InteractionServices;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Windows;

namespace Melnotro.MaterialLibrary.Views
{
  /// <summary>
  /// Interaction logic for MaterialLibraryView.xaml
  /// </summary>
  public partial class MaterialLibraryView : DIView
  {
    public MaterialLibraryView()
    {
      InitializeComponent();
      EntityGrid.BeforeCommit += OnBeforeCommit;

      // Adds a second Executed handler to the grid's existing commit binding; if the grid has no
      // such binding, committing does not close the view.
      var commitCommandBinding = EntityGrid.CommandBindings.OfType<CommandBinding>().FirstOrDefault(x => x.Command == EntityGrid.CommitChangesCommand);
      if (commitCommandBinding != null)
      {
        commitCommandBinding.Executed += OnCommitChangedExecuted;
      }
    }

    private void OnBeforeCommit(object sender, EventArgs e)
    {
      // Set before the commit runs, so it reflects pending modifications, not the commit's
      // outcome.
      this.PropertiesChangesCommitted = this.EntityGrid.HaveModifiedProperties();
    }

    public bool PropertiesChangesCommitted { get; private set; }

    private void OnCommitChangedExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      ApplicationCommands.Close.Execute(null, this);
    }

    private void OnWindowClosing(object sender, RoutedEventArgs e)
    {
      EntityGrid.RaiseEvent(e);
    }
  }
}
