namespace Melnotro.EDITSCRIPT.ServerViews
{
    /// <summary>
    /// The watch list panel (its class is not in the code base; only its constructor is called).
    /// </summary>
    public class WatchListPanel : EditScriptPanelBase
    {
        private readonly ServerInterfaces.IDebuggerStateObservable debuggerState;
        private readonly ServerInterfaces.IEditScriptDialogs dialogs;

        public WatchListPanel(ServerInterfaces.IDebuggerStateObservable debuggerState, ServerInterfaces.IEditScriptDialogs dialogs)
        {
            this.debuggerState = debuggerState;
            this.dialogs = dialogs;
        }
    }
}
