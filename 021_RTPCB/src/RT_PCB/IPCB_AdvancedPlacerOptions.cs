/*
 * Declares the COM interface for a native placer-options object. It gives the object's options ID,
 * parameter-string import and export in a current form and in Version4 and Version3 forms, and
 * get/set pairs for two int clearances, rotation, layer-swap, advanced-place and grouping flags,
 * and two net-name strings. Calls bind by vtable slot order, and text moves through caller-sized
 * StringBuilder buffers.
 */
namespace RT_PCB
{
    using System;
    using System.Runtime.InteropServices;
    using Basic;
    
    
    /// <summary>
    /// IUnknown-based with no IDispatch, so members bind by declaration order. In .NET interop,
    /// members of IPCB_AbstractOptions are not slots of this interface, which is why the needed
    /// slots are listed here in native order.
    /// </summary>
    [Guid("34E7C25B-2D87-465E-9D6C-E570E8161671")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCB_AdvancedPlacerOptions : IPCB_AbstractOptions
    {
        TOptionsObjectId GetState_ObjectID();
        
        void SetState_ObjectID(TOptionsObjectId argOId);
        
        /// <summary>
        /// Each import takes a display unit alongside the parameter text, while exports take only
        /// the buffer. The StringBuilder is marshaled as a wide-character buffer whose capacity
        /// limits what native code writes into it.
        /// </summary>
        void Import_FromParameters(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParameters);
        
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParameters);
        
        /// <summary>
        /// Version4 and Version3 import/export are separate slots from the current pair, so the
        /// caller chooses the format by which method it calls.
        /// </summary>
        void Import_FromParameters_Version4(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParameters);
        
        void Export_ToParameters_Version4([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParameters);
        
        void Import_FromParameters_Version3(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParameters);
        
        void Export_ToParameters_Version3([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParameters);
        
        IntPtr I_ObjectAddress();
        
        int GetState_PlaceLargeClear();
        
        int GetState_PlaceSmallClear();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PlaceUseRotation();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PlaceUseLayerSwap();
        
        string GetState_PlaceByPassNet1();
        
        string GetState_PlaceByPassNet2();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PlaceUseAdvancedPlace();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PlaceUseGrouping();
        
        void SetState_PlaceLargeClear(int argValue);
        
        void SetState_PlaceSmallClear(int argValue);
        
        void SetState_PlaceUseRotation([MarshalAs(UnmanagedType.I1)] bool argValue);
        
        void SetState_PlaceUseLayerSwap([MarshalAs(UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// The net-name setters take plain strings with no [In] marker, unlike the string setters
        /// in IPCB_AcuteAngle.
        /// </summary>
        void SetState_PlaceByPassNet1(string argValue);
        
        void SetState_PlaceByPassNet2(string argValue);
        
        void SetState_PlaceUseAdvancedPlace([MarshalAs(UnmanagedType.I1)] bool argValue);
        
        void SetState_PlaceUseGrouping([MarshalAs(UnmanagedType.I1)] bool argValue);
    }
}
