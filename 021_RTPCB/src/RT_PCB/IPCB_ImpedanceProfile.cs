/*
 * Declares the COM interface through which managed code reaches a native impedance profile: its
 * name, display name, target impedance and tolerance, its differential-pair and coplanar flags,
 * and the trace impedance entries it holds. Entries are walked by count and index, looked up or
 * created for a substack and layer, and removed by passing the entry back.
 */
using System.Runtime.InteropServices;
namespace RT_PCB
{
    /// <summary>
    /// Members map to native vtable slots in declaration order after IUnknown, so reordering or
    /// inserting members misroutes every later call.
    /// </summary>
    [Guid("FAD3A44C-B3BD-48DC-9625-6C2694EF4448"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_ImpedanceProfile
    {
        System.IntPtr I_ObjectAddress();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_MasterLayerStack GetState_MasterLayerStack();
        string GetState_ID();
        string GetState_Name();
        /// <summary>
        /// Strings such as this name use default COM marshaling as BSTRs.
        /// </summary>
        void SetState_Name(string argValue);
        string GetState_DisplayName();
        void SetState_DisplayName(string argValue);
        double GetState_Impedance();
        void SetState_Impedance(double argValue);
        double GetState_ImpedanceTolerance();
        void SetState_ImpedanceTolerance(double argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsDiffPair();
        void SetState_IsDiffPair([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Use the count together with GetTraceImpedanceByIndex to walk the entries. Which indexes
        /// are accepted is up to the native object.
        /// </summary>
        int GetTraceImpedanceCount();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_TraceImpedance GetTraceImpedanceByIndex(int argIndex);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_TraceImpedance GetTraceImpedanceForLayer([In, MarshalAs(UnmanagedType.Interface)] IPCB_LayerStack argSubstack, Basic.TV7_Layer argLayer);
        /// <summary>
        /// Takes the same substack and layer pair as GetTraceImpedanceForLayer, with both the
        /// substack and the returned entry passed as COM interface pointers.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_TraceImpedance CreateTraceImpedance([In, MarshalAs(UnmanagedType.Interface)] IPCB_LayerStack argSubstack, Basic.TV7_Layer argLayer);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool RemoveTraceImpedance([In, MarshalAs(UnmanagedType.Interface)] IPCB_TraceImpedance argTraceImpedance);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsCoplanar();
        void SetState_IsCoplanar([In, MarshalAs(UnmanagedType.I1)] bool argValue);
    }
}
