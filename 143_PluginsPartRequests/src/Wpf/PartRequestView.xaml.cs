/*
 * Code-behind that opens context menus for the part request table. When the DataContext becomes a
 * PartRequestViewModel, the view gives it a command that calls back into DoShowContextMenu. Clicks
 * on column headers go to the view model's ContextMenuCommand, and clicks elsewhere open the
 * clicked element's own menu, filled with the view model's request actions.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using Melnotro.Controls.Wpf;
using VaultExplorer.Common.Framework;
using VaultExplorer.Common.Wpf.Classes;
using VaultExplorer.Common.Wpf.Utils;

namespace Plugins.PartRequests.Wpf
{
    /// <summary>
    /// Interaction logic for PartRequestView.xaml
    /// </summary>
    public partial class PartRequestView : UserControl
    {
        private PartRequestViewModel viewModel;

        public PartRequestView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // Any other DataContext yields null here, so later menu requests return early.
            viewModel = e.NewValue as PartRequestViewModel;
            if (viewModel != null)
            {
                viewModel.ContextMenuSelectorCommand = new RelayCommand<ContextMenuEventArgs>(DoShowContextMenu);
            }
        }

        private void DoShowContextMenu(ContextMenuEventArgs args)
        {
            var cmdParam = new TableViewCommandParameter(args);
            // Header clicks are handed to the view model and never open the row menu.
            if (cmdParam.InColumnHeader)
            {
                if (viewModel != null && viewModel.ContextMenuCommand.CanExecute(cmdParam))
                {
                    viewModel.ContextMenuCommand.Execute(cmdParam);
                }
                return;
            }

            var element = args.Source as System.Windows.FrameworkElement;
            var contextMenu = element?.ContextMenu as Melnotro.Controls.Wpf.ContextMenu;
            // Only menus of the Melnotro ContextMenu type are handled, and others are ignored.
            if (contextMenu == null || viewModel == null) return;

            // Theme and items are set only when the menu is first opened while still empty, and
            // later openings reuse them.
            if (contextMenu.HasItems == false)
            {
                contextMenu.ApplyDialogsTheme();
                contextMenu.ItemsSource = viewModel.RequestActions;
            }
            // Points the actions at the clicked row, or at null when the hit is not a
            // PartRequestTaskItem, before the menu opens.
            viewModel.ResetActionsParameters(cmdParam.HitItem as PartRequestTaskItem);
            contextMenu.PlacementTarget = element;
            contextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint;
            contextMenu.IsOpen = true;
        }
    }
}
