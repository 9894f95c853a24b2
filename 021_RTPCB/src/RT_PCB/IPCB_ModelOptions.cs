/*
 * Declares a COM contract, bound by vtable slot order, for 3D model options: a mesh directory
 * string get/set pair and a search-path query over caller-supplied IPCB_WideStrings collections
 * for a given project.
 */
using RT_Workspace;
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [Guid("8C9524A8-7F4B-4ED6-84E9-4EBE33B3B3EA")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_ModelOptions
    {
        void GetSearchPaths([MarshalAs(UnmanagedType.Interface)] IProject argProject,
            [MarshalAs(UnmanagedType.Interface)] IPCB_WideStrings argbsoluteSearchPaths, [MarshalAs(UnmanagedType.Interface)] IPCB_WideStrings argUnusedPaths);

        string GetState_MeshDirectory();

        void SetState_MeshDirectory([In] string argValue);
    }
}
