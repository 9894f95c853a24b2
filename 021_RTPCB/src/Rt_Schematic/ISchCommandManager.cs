namespace Rt_Schematic {
using System;
using System.Runtime.InteropServices;
using RT_CommonInterfaces;
using rt_basic;


/// <summary>
///This interface contains methods for executing Schematic document / project editing commands.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[Guid("8089D0DA-1854-48F0-A63D-64BF7E66F9A7")]
[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
public interface ISchCommandManager
{
/// <summary>
/// Specifies the path names of the objects that are the subject of further commands. Each element of the list is the full Melnotro Server path name of the relevant item. Any pre-existing state is cleared to restore the stack to an empty state. This list is constructed separately for each command that is executed.
/// </summary>
    void SetObjects([In, MarshalAs(UnmanagedType.Interface)] IWideStrings argObjects);

/// <summary>
/// Moves selected objects by (DX,DY).
/// </summary>
    void Move(int argDx, int argDy);

/// <summary>
/// Rotates selected objects around the given location.
/// </summary>
    void Rotate([In] TLocation argCenter, TRotationBy90 argRotation);

/// <summary>
/// This procedure mirrors the specified Schematic Object either horizontally across the given axis
/// </summary>
    void Mirror([In] TLocation argAxis);

/// <summary>
/// This command aligns selected objects on grid. If active, any objects must be selected.
/// </summary>
    void AlignToGrid();

/// <summary>
/// Does all needed locking, then calls BeginTransaction on Undo Stack
/// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool BeginTransaction(TSchCommandType argCommandType);

/// <summary>
/// Signals that any changes made since the last call to StoreChanges should be 'committed' and an entry created in the Undo/Redo stack.
/// </summary>
    void StoreChanges();

/// <summary>
/// Signals that the most recent schematic manipulation action should be undone.
/// </summary>
    void RevertChanges();

/// <summary>
/// any deferred updates for compiler integration must be computed and the UI events notified, without wrapping the whole command in a graphically invalidating transaction. This allows compiler updates to occur in realtime, while the command continues working from the schematic interface (such as wire dragging where sequential selection enabling is needed). May be used again during a current command to force another update of compiler data. Calls to this are for incremental changes and may not incur a full recompile. This method has no effect unless robots are enabled.
/// </summary>
    void UpdateSchData();

/// <summary>
/// Disables all compiler integration robots for the rest of the session. This is only useful in a specialized very high volume editing environment, in which the end user compiles the schematic only once before exporting the netlist. Command Manager code may start IntegrationRobots again if UpdateSchData is called. This should be considered permanent for the sake of a given operation, or resources may not have been retained for it.
/// </summary>
    void EnableRobots([MarshalAs(UnmanagedType.I1)] bool argEnable);

}
}
