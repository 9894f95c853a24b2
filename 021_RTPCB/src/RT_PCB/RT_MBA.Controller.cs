using System;
using System.Runtime.InteropServices;

// Host types of RT_MBA.Controller that the parts refer to; members are those the code calls.
namespace RT_MBA.Controller
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMBA_DocumentController
    {
        RT_MBA.Controller.IMBA_ObjectStateController GetObjectStateController();
        RT_MBA.Controller.IMBA_SelectionController GetSelectionController();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMBA_ObjectStateController
    {
        void SetState(System.Guid argSourceId, RT_MBA.Controller.TMBAObjectStateKind argStateKind, [MarshalAs(UnmanagedType.I1)] bool argState);
        void GetState(System.Guid argSourceId, RT_MBA.Controller.TMBAObjectStateKind argStateKind, [MarshalAs(UnmanagedType.I1)] out bool argState);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMBA_SelectionController
    {
        RT_MBA.Controller.TMBAControllerResult SetModuleEntrySelected([MarshalAs(UnmanagedType.BStr)] string argModuleID, [MarshalAs(UnmanagedType.BStr)] string argModuleEntryID, [MarshalAs(UnmanagedType.I1)] bool argSelected);
        RT_MBA.Controller.TMBAControllerResult SetModuleSelected([MarshalAs(UnmanagedType.BStr)] string argModuleID, [MarshalAs(UnmanagedType.I1)] bool argSelected);
        RT_MBA.Controller.TMBAControllerResult ClearSelection();
    }

    /// <summary>The scene of an assembly document (no members are called yet).</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMBA_SceneController
    {
    }

    public enum TMBAObjectStateKind
    {
        Lock = 0,
        TMBA_STATE_OUTOFDATE = 1,
        Visibility = 2,
        // The masks name the same states when they are set.
        msk_IsLocked = Lock,
        msk_IsVisible = Visibility,
    }

    public enum TMBAControllerResult
    {
        MBA_CR_OK,
        MBA_CR_ERROR,
        // Names the callers use for these members.
        eResult_Success = MBA_CR_OK,
    }
}
