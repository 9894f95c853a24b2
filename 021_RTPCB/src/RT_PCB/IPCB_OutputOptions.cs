/*
 * Declares the COM interface for reading and writing output options: drill guide hole and symbol
 * sizes, drill symbol kind, pad-master and solder-mask flags, and per-plot-layer plot and flip
 * switches. Options also move as whole parameter strings. The import methods read a caller-filled
 * StringBuilder, using the display unit passed in. The export methods write into one, with
 * general, layer, Version3 and Version4 variants.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RT_PCB
{
    /// <summary>
    /// With InterfaceIsIUnknown, callers bind to slots by position after IUnknown, so inserting,
    /// removing or reordering members shifts every later slot. The Guid is the interface ID a
    /// QueryInterface must match. .NET interop does not lay IPCB_AbstractOptions members into this
    /// vtable.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("45AC1679-CBFD-4A4C-B4C9-A12790D9C02D")]
    public interface IPCB_OutputOptions : IPCB_AbstractOptions
    {
        TOptionsObjectId GetState_ObjectID();
        void SetState_ObjectID(TOptionsObjectId argOId);
        /// <summary>
        /// The StringBuilder is marshalled as a null-terminated UTF-16 buffer sized from its
        /// capacity and copied back after the call. For the Export methods the caller must
        /// therefore give it enough capacity first.
        /// </summary>
        void Import_FromParameters(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        void Import_FromParameters_Version4(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        void Export_ToParameters_Version4([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        void Import_FromParameters_Version3(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        void Export_ToParameters_Version3([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        IntPtr I_ObjectAddress();
        int GetState_DrillGuideHoleSize();
        int GetState_DrillDrawSymbolSize();
        TDrillSymbol GetState_DrillSymbolKind();
        /// <summary>
        /// I1 makes the bool a single byte in place of the two-byte VARIANT_BOOL that interop uses
        /// by default in COM interfaces.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MultiLayerOnPadMaster();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_TopLayerOnPadMaster();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_BottomLayerOnPadMaster();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IncludeViasInSolderMask();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IncludeUnconnectedPads();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PlotLayer(TV6_PlotLayer argPL);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_FlipLayer(TV6_PlotLayer argPL);
        void SetState_DrillGuideHoleSize(int argValue);
        void SetState_DrillDrawSymbolSize(int argValue);
        void SetState_DrillSymbolKind(TDrillSymbol argValue);
        void SetState_MultiLayerOnPadMaster([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_TopLayerOnPadMaster([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_BottomLayerOnPadMaster([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_IncludeViasInSolderMask([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_IncludeUnconnectedPads([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_PlotLayer(TV6_PlotLayer argPL, [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_FlipLayer(TV6_PlotLayer argPL, [MarshalAs(UnmanagedType.I1)] bool argValue);
        void Import_FromParameters_GeneralOptions(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        void Import_FromParameters_LayerOptions([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        void Import_FromParameters_LayerOptions_Version3([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        void Export_ToParameters_GeneralOptions([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        void Export_ToParameters_LayerOptions([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
        void Export_ToParameters_LayerOptions_Version3([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
    }

}
