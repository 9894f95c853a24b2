using System.Runtime.InteropServices;

// Host types of the schematic editor's interactive processes that the parts refer to; members are those the code calls.
namespace RT_SchInteractive
{
    /// <summary>
    /// Creates the schematic engine's interactive commands for the schematic editor, directly or
    /// from the serialized state of a command.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInteractiveProcessFactory
    {
        void SetHelper(IInteractiveProcessHelper argHelper);
        SCHInterfaces.ICmd CreateGraphicallyEditWirePointCmd(SCHInterfaces.ISCH_GraphicalViewInterface argSchView, SCHInterfaces.IGraphicalObject argHandleToObject, int argIndex);
        SCHInterfaces.ICmd CreateGraphicallyEditLocationNotifyViewsCmd(SCHInterfaces.ISCH_GraphicalViewInterface argSchView, SCHInterfaces.IGraphicalObject argHandleToObject);
        SCHInterfaces.ICmd CreateFromData(SCHInterfaces.ISCH_GraphicalViewInterface argSchView, [MarshalAs(UnmanagedType.BStr)] string argData);
    }

    /// <summary>The schematic editor's state that interactive commands ask for.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInteractiveProcessHelper
    {
        /// <summary>True when the running process was started by pressing and holding the mouse on an object.</summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetProcessLaunchedByClickAndHold();
    }
}
