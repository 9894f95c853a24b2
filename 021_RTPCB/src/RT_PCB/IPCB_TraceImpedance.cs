using System;
using System.Runtime.InteropServices;
using Basic;

namespace RT_PCB
{
    /// <summary>
    /// Interface: IPCB_TraceImpedance
    /// Interface GUID: {B43E7671-1A3D-4712-A498-DB4092120398}
    /// Interface Type: InterfaceIsIUnknown
    /// </summary>
    [Guid("B43E7671-1A3D-4712-A498-DB4092120398"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    ComVisible(true)]
    public interface IPCB_TraceImpedance
    {
        /// <summary>
        /// I_ObjectAddress
        /// </summary>
        /// <returns>IntPtr</returns>
        IntPtr I_ObjectAddress();

        /// <summary>
        /// Get_ImpedanceProfile
        /// </summary>
        /// <returns>IPCB_ImpedanceProfile</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_ImpedanceProfile GetState_ImpedanceProfile();

        /// <summary>
        /// Get_SubStack
        /// </summary>
        /// <returns>IPCB_LayerStack</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerStack GetState_SubStack();

        /// <summary>
        /// Get_Layer
        /// </summary>
        /// <returns>TV7_Layer</returns>
        TV7_Layer GetState_Layer();

        /// <summary>
        /// Get_RefTopLayer
        /// </summary>
        /// <returns>TV7_Layer</returns>
        TV7_Layer GetState_RefTopLayer();

        /// <summary>
        /// Set_RefTopLayer
        /// </summary>
        /// <param name="argValue">TV7_Layer</param>
        void SetState_RefTopLayer(TV7_Layer argValue);

        /// <summary>
        /// Get_RefBottomLayer
        /// </summary>
        /// <returns>TV7_Layer</returns>
        TV7_Layer GetState_RefBottomLayer();

        /// <summary>
        /// Set_RefBottomLayer
        /// </summary>
        /// <param name="argValue">TV7_Layer</param>
        void SetState_RefBottomLayer(TV7_Layer argValue);

        /// <summary>
        /// Get_IsEnabled
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsEnabled();

        /// <summary>
        /// Set_IsEnabled
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_IsEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_IsTraceWidthLocked
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTraceWidthLocked();

        /// <summary>
        /// Get_IsTraceGapLocked
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTraceGapLocked();

        /// <summary>
        /// Set_IsTraceWidthLocked
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_IsTraceWidthLocked([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Set_IsTraceGapLocked
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_IsTraceGapLocked([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_CalculatedImpedance
        /// </summary>
        /// <returns>double</returns>
        double GetState_CalculatedImpedance();

        /// <summary>
        /// Set_CalculatedImpedance
        /// </summary>
        /// <param name="argValue">double</param>
        void SetState_CalculatedImpedance(double argValue);

        /// <summary>
        /// Get_ImpedanceError
        /// </summary>
        /// <returns>double</returns>
        double GetState_ImpedanceError();

        /// <summary>
        /// Set_ImpedanceError
        /// </summary>
        /// <param name="argValue">double</param>
        void SetState_ImpedanceError(double argValue);

        /// <summary>
        /// Get_TraceWidth
        /// </summary>
        /// <returns>int</returns>
        int GetState_TraceWidth();

        /// <summary>
        /// Set_TraceWidth
        /// </summary>
        /// <param name="argValue">int</param>
        void SetState_TraceWidth(int argValue);

        /// <summary>
        /// Get_TraceMinWidth
        /// </summary>
        /// <returns>int</returns>
        int GetState_TraceMinWidth();

        /// <summary>
        /// Set_TraceMinWidth
        /// </summary>
        /// <param name="argValue">int</param>
        void SetState_TraceMinWidth(int argValue);

        /// <summary>
        /// Get_TraceMaxWidth
        /// </summary>
        /// <returns>int</returns>
        int GetState_TraceMaxWidth();

        /// <summary>
        /// Set_TraceMaxWidth
        /// </summary>
        /// <param name="argValue">int</param>
        void SetState_TraceMaxWidth(int argValue);

        /// <summary>
        /// Get_EtchFactor
        /// </summary>
        /// <returns>double</returns>
        double GetState_EtchFactor();

        /// <summary>
        /// Set_EtchFactor
        /// </summary>
        /// <param name="argValue">double</param>
        void SetState_EtchFactor(double argValue);

        /// <summary>
        /// Get_DiffPairGap
        /// </summary>
        /// <returns>int</returns>
        int GetState_DiffPairGap();

        /// <summary>
        /// Set_DiffPairGap
        /// </summary>
        /// <param name="argValue">int</param>
        void SetState_DiffPairGap(int argValue);

        /// <summary>
        /// Get_DiffPairMinGap
        /// </summary>
        /// <returns>int</returns>
        int GetState_DiffPairMinGap();

        /// <summary>
        /// Set_DiffPairMinGap
        /// </summary>
        /// <param name="argValue">int</param>
        void SetState_DiffPairMinGap(int argValue);

        /// <summary>
        /// Get_DiffPairMaxGap
        /// </summary>
        /// <returns>int</returns>
        int GetState_DiffPairMaxGap();

        /// <summary>
        /// Set_DiffPairMaxGap
        /// </summary>
        /// <param name="argValue">int</param>
        void SetState_DiffPairMaxGap(int argValue);

        /// <summary>
        /// Get_PropagationSpeed
        /// </summary>
        /// <returns>double</returns>
        double GetState_PropagationSpeed();

        /// <summary>
        /// Set_PropagationSpeed
        /// </summary>
        /// <param name="argValue">double</param>
        void SetState_PropagationSpeed(double argValue);

        /// <summary>
        /// Get_ClearanceToPlane
        /// </summary>
        /// <returns>int</returns>
        int GetState_ClearanceToPlane();

        /// <summary>
        /// Set_ClearanceToPlane
        /// </summary>
        /// <param name="argValue">int</param>
        void SetState_ClearanceToPlane(int argValue);

        /// <summary>
        /// Get_UseSolderMask
        /// </summary>
        /// <returns>bool</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UseSolderMask();

        /// <summary>
        /// Set_UseSolderMask
        /// </summary>
        /// <param name="argValue">bool</param>
        void SetState_UseSolderMask([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Get_SolderMaskThicknessBetweenTraces
        /// </summary>
        /// <returns>int</returns>
        int GetState_SolderMaskThicknessBetweenTraces();

        /// <summary>
        /// Set_SolderMaskThicknessBetweenTraces
        /// </summary>
        /// <param name="argValue">int</param>
        void SetState_SolderMaskThicknessBetweenTraces(int argValue);

        /// <summary>
        /// Get_SolderMaskThicknessOnTopOfTraces
        /// </summary>
        /// <returns>int</returns>
        int GetState_SolderMaskThicknessOnTopOfTraces();

        /// <summary>
        /// Set_SolderMaskThicknessOnTopOfTraces
        /// </summary>
        /// <param name="argValue">int</param>
        void SetState_SolderMaskThicknessOnTopOfTraces(int argValue);
    }
}
