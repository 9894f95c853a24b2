using System.Runtime.InteropServices;

// Host types of the scripting system (ScriptingSystem.dll) that the parts refer to; members are those the code calls.
namespace RT_ScriptingSystem
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IScriptingSystem
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IBreakPointList GetBreakPoints();
        [return: MarshalAs(UnmanagedType.Interface)]
        IScriptingSystemDebugger GetDebugger();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IScriptingSystemDebugger
    {
        TDebuggerState GetState();
        /// <summary>Calls the callback back once for each frame of the paused script.</summary>
        void GetCallStackItems([MarshalAs(UnmanagedType.Interface)] ICallStackCallBack argCallBack);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICallStackCallBack
    {
        void AddCallStackItem([In, MarshalAs(UnmanagedType.BStr)] string argProjectName, [In, MarshalAs(UnmanagedType.BStr)] string argModuleName, [In, MarshalAs(UnmanagedType.BStr)] string argCallName, int argLine);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDebuggerStateHandler
    {
        void DebuggerStateChanged();
    }
}

// Host interfaces of the script editor server ("EditScript").
namespace ServerInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEditScriptDialogs
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool ShowBreakPointDialog([MarshalAs(UnmanagedType.I1)] bool argNew, RT_ClientServerInterface.IServerModule argServer, [MarshalAs(UnmanagedType.BStr)] ref string argModuleName,
            ref int argLine, [MarshalAs(UnmanagedType.BStr)] ref string argCondition, [MarshalAs(UnmanagedType.I1)] ref bool argEnabled);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDebuggerStateObservable
    {
        void RegisterDebuggerStateHandler(RT_ScriptingSystem.IDebuggerStateHandler argHandler);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDebuggerUIHelper
    {
        void ShowErrorPoint([MarshalAs(UnmanagedType.BStr)] string argModuleName, int argLine, int argColumn);
    }
}

namespace DocumentInterfaces
{
    /// <summary>A script form document (designer and code).</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IScriptForm
    {
        void ShowCode();
    }
}

namespace RT_ScriptingSystem
{
    /// <summary>Codes of IBreakpointNotification.GetCode().</summary>
    public static class BreakPointNotification
    {
        public const int Add = Consts.cBreakpointAdded;
        public const int Delete = Consts.cBreakpointRemoved;
        public const int UpdateBreakPoint = Consts.cBreakpointChanged;
    }
}
