/*
 * Declares the COM vtable for a native bending-line object, which holds a radius, an angle, a fold
 * index, end points and a set of region names that it affects.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// Calls are bound by slot order under the given IID, so the order of the members matters.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("40F15CB2-185A-443A-991A-DE027FCD9834")]
    public interface IPCB_BendingLine
    {
        int GetState_Radius();
        double GetState_Angle();
        int GetState_FoldIndex();
        void SetState_Radius(int argValue);
        void SetState_Angle(double argValue);
        void SetState_FoldIndex(int argValue);
        IntPtr I_ObjectAddress();
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_BoardRegion GetState_BoardRegion();
        TCoordPoint GetState_FromPoint();
        TCoordPoint GetState_ToPoint();
        void SetState_FromToPoints([In] TCoordPoint argFromPoint, [In] TCoordPoint argToPoint);
        [return: MarshalAs(UnmanagedType.I1)] bool GetProperty_Selected();
        void SetProperty_Selected([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Unlike the dimension interface, strings here are marked BStr explicitly, which matches
        /// the default marshaling for interface methods.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string GetProperty_Name();
        void SetProperty_Name([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        TCoordPoint GetProperty_FromPoint();
        void SetProperty_FromPoint(TCoordPoint argValue);
        TCoordPoint GetProperty_ToPoint();
        void SetProperty_ToPoint(TCoordPoint argValue);
        /// <summary>
        /// Region names are passed as BSTRs. The bool result is a single byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool IsAffectRegion([In, MarshalAs(UnmanagedType.BStr)] string argRegionName);
        void AddRegion([In, MarshalAs(UnmanagedType.BStr)] string argRegionName);
        void RemoveRegion([In, MarshalAs(UnmanagedType.BStr)] string argRegionName);
        double GetProperty_Rotation();
        void SetProperty_Rotation([In] double argValue);
        void MoveByXY(int argdX, int argdY);
    }
}
