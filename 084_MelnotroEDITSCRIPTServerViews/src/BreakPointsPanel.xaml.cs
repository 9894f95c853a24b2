/*
 * Keeps a grid-bound list of breakpoint models in step with the scripting system and routes the
 * grid's commands to it. The constructor registers the panel for client notifications, and
 * HandleNotification then adds, removes or refreshes models as the native list changes. Command
 * handlers never edit BreakPoints directly: they call BreakPointMethods or a dialog from the
 * server, and the resulting notification updates the collection. Command_CanExecute enables the
 * per-row commands from the command parameter and the grid's selection.
 */
using Melnotro.EDITSCRIPT.ServerViews.Models;
using DevExpress.Xpf.Grid;
using RT_ClientServerInterface;
using RT_ScriptingSystem;
using ServerInterfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;

namespace Melnotro.EDITSCRIPT.ServerViews
{
    public partial class BreakPointsPanel : EditScriptPanelBase, INotificationHandler
    {
        /// <summary>
        /// The Add and Properties commands use this host module only if it also implements
        /// IEditScriptDialogs, and it is passed on to the dialog.
        /// </summary>
        RT_ClientServerInterface.IServerModule server;
        /// <summary>
        /// Bound to the grid through DataContext, and filled and emptied only by
        /// HandleNotification.
        /// </summary>
        public ObservableCollection<BreakPoint> BreakPoints { get; } = new ObservableCollection<BreakPoint>();

#region Commands

        /// <summary>
        /// Routed commands with localized text from resources, owned by the panel type and bound on
        /// the grid control in the constructor.
        /// </summary>
        public static ICommand BreakPointEnabled { get; } = new RoutedUICommand(Properties.Resources.Command_BreakPoint_Enabled, "BreakPointEnabled", typeof(BreakPointsPanel));
        public static ICommand BreakPointDelete { get; } = new RoutedUICommand(Properties.Resources.Command_BreakPoint_Delete, "BreakPointDelete", typeof(BreakPointsPanel));
        public static ICommand BreakPointViewSource { get; } = new RoutedUICommand(Properties.Resources.Command_BreakPoint_ViewSource, "BreakPointViewSource", typeof(BreakPointsPanel));
        public static ICommand BreakPointEditSource { get; } = new RoutedUICommand(Properties.Resources.Command_BreakPoint_EditSource, "BreakPointEditSource", typeof(BreakPointsPanel));
        public static ICommand BreakPointProperties { get; } = new RoutedUICommand(Properties.Resources.Command_BreakPoint_Properties, "BreakPointProperties", typeof(BreakPointsPanel));
        public static ICommand BreakPointAdd { get; } = new RoutedUICommand(Properties.Resources.Command_BreakPoint_Add, "BreakPointAdd", typeof(BreakPointsPanel));
        public static ICommand BreakPointDeleteAll { get; } = new RoutedUICommand(Properties.Resources.Command_BreakPoint_DeleteAll, "BreakPointDeleteAll", typeof(BreakPointsPanel));
        public static ICommand BreakPointEnableAll { get; } = new RoutedUICommand(Properties.Resources.Command_BreakPoint_EnableAll, "BreakPointEnableAll", typeof(BreakPointsPanel));
        public static ICommand BreakPointDisableAll { get; } = new RoutedUICommand(Properties.Resources.Command_BreakPoint_DisableAll, "BreakPointDisableAll", typeof(BreakPointsPanel));
#endregion

        public BreakPointsPanel(RT_ClientServerInterface.IServerModule server)
        {
            this.server = server;
            // Set before InitializeComponent so that the XAML bindings resolve against this
            // panel's properties, such as BreakPoints.
            this.DataContext = this;
            this.InitializeComponent();
            DXP.GlobalVars.Client.RegisterNotificationHandler(this);

#region initialize commands
            this.BreakPointsGridControl.CommandBindings.Add(new CommandBinding(BreakPointEnabled, BreakPointEnabled_Executed, Command_CanExecute));
            this.BreakPointsGridControl.CommandBindings.Add(new CommandBinding(BreakPointDelete, BreakPointDelete_Executed, Command_CanExecute));
            this.BreakPointsGridControl.CommandBindings.Add(new CommandBinding(BreakPointViewSource, BreakPointViewSource_Executed, Command_CanExecute));
            this.BreakPointsGridControl.CommandBindings.Add(new CommandBinding(BreakPointEditSource, BreakPointEditSource_Executed, Command_CanExecute));
            this.BreakPointsGridControl.CommandBindings.Add(new CommandBinding(BreakPointProperties, BreakPointProperties_Executed, Command_CanExecute));
            // The last four bindings have no CanExecute handler, so WPF treats them as always
            // available, even with an empty grid.
            this.BreakPointsGridControl.CommandBindings.Add(new CommandBinding(BreakPointAdd, BreakPointAdd_Executed));
            this.BreakPointsGridControl.CommandBindings.Add(new CommandBinding(BreakPointDeleteAll, BreakPointDeleteAll_Executed));
            this.BreakPointsGridControl.CommandBindings.Add(new CommandBinding(BreakPointEnableAll, BreakPointEnableAll_Executed));
            this.BreakPointsGridControl.CommandBindings.Add(new CommandBinding(BreakPointDisableAll, BreakPointDisableAll_Executed));
 #endregion
       }

        ~BreakPointsPanel()
        {
            // Undoes the registration made in the constructor.
            DXP.GlobalVars.Client.UnregisterNotificationHandler(this);
        }

        public void HandleNotification([In, MarshalAs(UnmanagedType.Interface)] INotification argNotification)
        {
            // Notifications of other kinds also reach this handler and are ignored.
            IBreakpointNotification notification = argNotification as IBreakpointNotification;
            if (notification == null)
                return;

            IBreakPoint nativeBreakPoint = notification.GetBreakPoint();

            int code = notification.GetCode();

            // Codes other than Add, Delete and UpdateBreakPoint pass through the switch with no
            // effect.
            switch (code)
            {
                case BreakPointNotification.Add:
                    {
                        // Add does not look for an existing model, so each Add notification
                        // appends a new row.
                        BreakPoint breakPoint = new BreakPoint(nativeBreakPoint);
                        this.BreakPoints.Add(breakPoint);
                        break;
                    }

                case BreakPointNotification.Delete:
                    {
                        // Models are matched to the native breakpoint by reference equality of the
                        // interface, and a Delete for an unknown breakpoint changes nothing.
                        var bp = this.BreakPoints.FirstOrDefault(x => x.NativeBreakPoint == nativeBreakPoint);
                        if (bp != null)
                            this.BreakPoints.Remove(bp);
                        break;
                    }

                case BreakPointNotification.UpdateBreakPoint:
                    {
                        var bp = this.BreakPoints.FirstOrDefault(x => x.NativeBreakPoint == nativeBreakPoint);
                        // The matching row is told to refresh, and a breakpoint that is not in the
                        // list is skipped rather than added.
                        bp?.Update();
                        break;
                    }
            }

        }

#region Command Event Handlers

        private void Command_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Convert.ToBoolean gives false for a null parameter, so without a parameter the
            // command needs exactly one selected row. For example, with two rows selected the
            // command is disabled, but a true parameter enables it.
            var items = Convert.ToBoolean(e.Parameter);
            e.CanExecute = items || IsSingleItemSelected();
        }

        private void BreakPointDelete_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Iterates a ToList copy of the selection, so the loop never enumerates the grid's
            // live SelectedItems while breakpoints are being removed.
            GetSelectedItemsGridControl()?.ForEach(breakPoint => BreakPointMethods.Remove(breakPoint));
        }

        private void BreakPointAdd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            IEditScriptDialogs dialogService = this.server as IEditScriptDialogs;
            if (dialogService != null)
            {
                string moduleName = string.Empty;
                // Defaults handed to the dialog by ref. The dialog may overwrite all four, and a
                // breakpoint is added with the edited values only when it returns true.
                int line = -1;
                string condition = string.Empty;
                bool enabled = true;
                // The first argument is true here and false in the Properties handler.
                if (dialogService.ShowBreakPointDialog(true, this.server, ref moduleName, ref line, ref condition, ref enabled))
                {
                    BreakPointMethods.AddBreakPoint(moduleName, line, condition, enabled);
                }
            }
        }

        private void BreakPointEnabled_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            BreakPoint breakPoint = GetBreakPoint(e);
            if (breakPoint != null)
            {
                // Toggles the breakpoint by inverting the model's current Enabled value.
                BreakPointMethods.SetEnabled(breakPoint, !breakPoint.Enabled);
            }
        }

        private void BreakPointProperties_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var dialogService = this.server as IEditScriptDialogs;
            if (dialogService != null)
            {
                // When the command comes from the table view, the grid's SelectedItem is used;
                // otherwise the first selected row is used. Nothing happens if neither gives a
                // breakpoint.
                IBreakPoint nativeBreakPoint = ((e.OriginalSource as TableView)?.Grid.SelectedItem as BreakPoint)?.NativeBreakPoint ?? GetBreakPoint(e)?.NativeBreakPoint;
                if (nativeBreakPoint != null)
                {
                    // The current values seed the dialog, which can change the module, line,
                    // condition and enabled flag before they are written back through
                    // UpdateBreakPoint.
                    string moduleName = nativeBreakPoint.GetModuleName();
                    int line = nativeBreakPoint.GetLine();
                    string condition = nativeBreakPoint.GetCondition();
                    bool enabled = nativeBreakPoint.GetEnabled();
                    if (dialogService.ShowBreakPointDialog(false, this.server, ref moduleName, ref line, ref condition, ref enabled))
                    {
                        BreakPointMethods.UpdateBreakPoint(moduleName, line, condition, enabled);
                    }
                }
            }
        }

        private void BreakPointEnableAll_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Only breakpoints that are not yet enabled are sent, so those already in the wanted
            // state cause no update call.
            foreach (BreakPoint breakPoint in this.BreakPoints.Where(x => !x.Enabled))
            {
                BreakPointMethods.SetEnabled(breakPoint, true);
            }
        }

        private void BreakPointDisableAll_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Mirror of EnableAll: only breakpoints that are currently enabled get the call.
            foreach (BreakPoint breakPoint in this.BreakPoints.Where(x => x.Enabled))
            {
                BreakPointMethods.SetEnabled(breakPoint, false);
            }
        }

        private void BreakPointDeleteAll_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // delete collection in reversed order to avoid recalculation of all breakpoints after deleting every item.
            for (int i = this.BreakPoints.Count - 1; i >= 0; i--)
            {
                // Goes by index from the end, so if a removal drops an item from BreakPoints
                // during the call, the lower indices still to visit stay valid.
                BreakPointMethods.Remove(this.BreakPoints[i]);
            }
        }

        private void BreakPointViewSource_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            BreakPointMethods.EditSource(GetBreakPoint(e));
            // Unlike EditSource, this command returns focus to the grid after the document has
            // been shown.
            this.BreakPointsGridControl.Focus(); // Place focus to Breakpoints panel
        }

        private void BreakPointEditSource_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            BreakPointMethods.EditSource(GetBreakPoint(e));
        }
         #endregion

        #region Event Handlers

        private void GridViewItem_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Uses the grid's selected row rather than the clicked element, and Handled stops the
            // double click from being processed further up.
            BreakPointMethods.EditSource(((DataControlBase)e.Source).SelectedItem as BreakPoint);
            e.Handled = true;
        }
        #endregion


        #region Helper methods
        private BreakPoint GetBreakPoint(RoutedEventArgs e)
        {
            // Returns null if nothing is selected; the commands that call this need exactly one selected
            // row unless the parameter is true.
            return GetSelectedItemsGridControl().FirstOrDefault();
        }

        private bool IsSingleItemSelected()
        {
            // Zero selected rows and several selected rows both give false.
            return this.BreakPointsGridControl.SelectedItems.Count == 1;
        }

        private List<BreakPoint> GetSelectedItemsGridControl()
        {
           // The cast expects every selected grid item to be a BreakPoint model, and ToList makes
           // a snapshot that callers can iterate while the grid changes.
           return this.BreakPointsGridControl.SelectedItems.Cast<BreakPoint>().ToList();
        }
        #endregion
    }
}
