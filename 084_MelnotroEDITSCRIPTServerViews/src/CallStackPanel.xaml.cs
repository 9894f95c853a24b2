/*
 * Shows the script debugger's call stack while execution is paused and lets the user jump to a
 * frame's source. A change of debugger state reaches the panel through DebuggerStateChanged, which
 * leaves the refresh to the visibility handler built around UpdateCallStack. UpdateCallStack
 * clears the list and asks the debugger for its frames, and the debugger calls back
 * AddCallStackItem once per frame. When execution is not paused, a single placeholder row is shown
 * instead. Jumps go through the EditScript server module's debugger UI helper.
 */
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.EDITSCRIPT.ServerViews.Models;
using RT_ClientServerInterface;
using RT_EditScript;
using RT_ScriptingSystem;
using ServerInterfaces;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace Melnotro.EDITSCRIPT.ServerViews
{
    public partial class CallStackPanel : EditScriptPanelBase, ICallStackCallBack, IDebuggerStateHandler, IVisibilityDependentPanel
    {
        RT_ClientServerInterface.IServerModule server;
        public IVisibilityHandler VisibilityHandler { get; private set; }
        
        public static ICommand JumpToCommand { get; } = new RoutedUICommand(Properties.Resources.Command_JumpToCode, "JumpToCommand", typeof(CallStackPanel));
        public ObservableCollection<CallStackItem> CallStack { get; } = new ObservableCollection<CallStackItem>();
        
        public CallStackPanel(RT_ClientServerInterface.IServerModule server)
        {
            this.server = server;
            this.DataContext = this;
            InitializeComponent();
            // UpdateCallStack is handed over as the handler's action, and the panel does not call
            // it directly.
            this.VisibilityHandler = new DefaultPanelVisibilityHandler(UpdateCallStack, false, true);

            this.CommandBindings.Add(new CommandBinding(CallStackPanel.JumpToCommand, JumpToCommand_Executed));

            // Registration happens only if the host module offers debugger-state notifications.
            var debuggerState = this.server as IDebuggerStateObservable;
            if (debuggerState != null)
            {
                debuggerState.RegisterDebuggerStateHandler(this);
            }
        }

        void UpdateCallStack()
        {
            // Cleared first so that each refresh rebuilds the list; if no debugger is available,
            // the list stays empty.
            this.CallStack.Clear();

            IScriptingSystemDebugger dbg = NativeMethods.ScriptingSystem.GetDebugger();
            if (dbg == null)
                return;

            if (dbg.GetState() == TDebuggerState.dsPause)
            {
                AddCallStackItems(dbg);
            }
            else
            {
                ProcessNotAccessible();
            }
        }

        #region *** ICallStackCallback Implementation ***
        private void AddCallStackItems(IScriptingSystemDebugger debugger)
        {
            if (debugger == null)
                return;

            // Passes the panel as the ICallStackCallBack, so the rows arrive through
            // AddCallStackItem.
            debugger.GetCallStackItems(this);
        }

        public void AddCallStackItem([In, MarshalAs(UnmanagedType.BStr)] string argProjectName, [In, MarshalAs(UnmanagedType.BStr)] string argModuleName, [In, MarshalAs(UnmanagedType.BStr)] string argCallName, int argLine)
        {
            CallStackItem item = new CallStackItem()
            {
                ProjectName = argProjectName,
                ModuleName = argModuleName,
                CallName = argCallName,
                Line = argLine
            };
            this.CallStack.Add(item);
        }
        #endregion
        #region *** Event handlers ***
        private void JumpToCode(CallStackItem callStackItem)
        {
            // Null items, such as an empty selection, and negative lines are ignored.
            if (callStackItem == null || callStackItem.Line < 0)
                return;

            var dbg = DXP.GlobalVars.Client.GetServerModuleByName("EditScript") as IDebuggerUIHelper;
            if (dbg == null)
                return;

            // Opens the module at the frame's line, with column 0.
            dbg.ShowErrorPoint(callStackItem.ModuleName, callStackItem.Line, 0);
        }

        private void JumpToCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The command is bound on the panel but reads the list box's selected row.
            var callStackItem = this.CallStackListBox.SelectedItem as CallStackItem;

            JumpToCode(callStackItem);
        }

        private void CallStackItem_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The clicked element inherits the row's DataContext, so its CallStackItem is found
            // without the selection. Any other element gives null and no jump.
            JumpToCode((e.OriginalSource as System.Windows.FrameworkElement)?.DataContext as CallStackItem);
            e.Handled = true;
        }
        #endregion
        #region *** IDebuggerStateHandler Implementation ***
        public void DebuggerStateChanged()
        {
            this.VisibilityHandler.DoAction();
        }
        #endregion

        #region private methods
        private void ProcessNotAccessible()
        {
            // A placeholder row with only a localized message as CallName and no module name.
            var item = new CallStackItem()
            {
                CallName = Melnotro.EDITSCRIPT.ServerViews.Properties.Resources.String_ProcessNotAccessible
            };

            this.CallStack.Add(item);
        }
        #endregion
    }
}
