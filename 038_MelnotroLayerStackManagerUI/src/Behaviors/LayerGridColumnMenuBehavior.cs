/*
 * Rewrites the column header context menu of a TableViewEx. OnAttached subscribes to ShowGridMenu
 * and OnDetaching unsubscribes. For column menus only, the handler removes the built-in chooser,
 * sorting, grouping and best-fit items. When the view allows editing, it also adds a "Select
 * columns..." button. That button runs the "EditTableSettings" command through CommandProxyManager
 * and is enabled only while a manager is set.
 */
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;
using Melnotro.Controls.Wpf;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.LayerStackManager.Services;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;

namespace Melnotro.LayerStackManager.UI.Behaviors
{
    public class LayerGridColumnMenuBehavior : Behavior<TableViewEx>
    {
        /// <summary>
        /// A dependency property, so a view can bind it. While it is null, the added button is
        /// disabled and running it does nothing.
        /// </summary>
        public ICommandProxyManager CommandProxyManager
        {
            get { return (ICommandProxyManager)GetValue(CommandProxyManagerProperty); }
            set { SetValue(CommandProxyManagerProperty, value); }
        }

        public static readonly DependencyProperty CommandProxyManagerProperty =
            DependencyProperty.Register("CommandProxyManager", typeof(ICommandProxyManager),
            typeof(LayerGridColumnMenuBehavior), new PropertyMetadata(null));

        protected override void OnAttached()
        {
            base.OnAttached();

            if (AssociatedObject != null)
            {
                AssociatedObject.ShowGridMenu += OnShowGridMenu;
            }
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject != null)
            {
                AssociatedObject.ShowGridMenu -= OnShowGridMenu;
            }

            base.OnDetaching();
        }

        private void OnShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Row, group panel and other menu types are left unchanged.
            if (e.MenuType != GridMenuType.Column)
            {
                return;
            }

            // Clearing drops any customizations already on the arguments, so the list built here
            // is the full set applied to the column menu.
            e.Customizations?.Clear();

            e.Customizations?.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemColumnChooser" });
            e.Customizations?.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemSortAscending" });
            e.Customizations?.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemSortDescending" });
            e.Customizations?.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemClearSorting" });
            e.Customizations?.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemGroupBox" });
            e.Customizations?.Add(new RemoveBarItemAndLinkAction() { ItemName = "ItemGroupColumn" });
            e.Customizations?.Add(new RemoveBarItemAndLinkAction() { ItemName = "BestFit" });
            e.Customizations?.Add(new RemoveBarItemAndLinkAction() { ItemName = "BestFitColumns" });

            // A null anywhere in this chain counts as not editable. Read-only grids get only the
            // removals and no replacement button.
            if (AssociatedObject?.Grid?.View?.AllowEditing != true)
            {
                return;
            }

            // The built-in chooser item is looked up only to borrow its glyph. Without it, the new
            // button shows text alone.
            var currentItem = e.Items?.FirstOrDefault(x => x.BarItemName == "ItemColumnChooser");
            var configCmd = new BarButtonItem()
            {
                Name = "ColumnsSettings",
                Content = "Select columns...",
                Glyph = currentItem?.Glyph,
                BarItemDisplayMode = currentItem != null ? BarItemDisplayMode.ContentAndGlyph : BarItemDisplayMode.Content,
                Command = new SimpleCommand(ShowColumnCooser, CanShowColumnChooser),
            };

            e.Customizations?.Add(configCmd);
        }


        private void ShowColumnCooser()
        {
            CommandProxyManager?.ExecuteCommand("EditTableSettings", null);
        }

        /// <summary>
        /// Serves as the command's can-execute check, matching the null-conditional call in
        /// ShowColumnCooser.
        /// </summary>
        private bool CanShowColumnChooser()
        {
            return CommandProxyManager != null;
        }
    }
}
