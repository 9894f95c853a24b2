/*
 * Describes, for COM interop, a native dielectric layer in a board layer stack. It covers the
 * layer name and usage flag, the V6 and V7 layer IDs, the owning stack and whether the layer sits
 * in it. It also has get/set pairs for material, dielectric type, constant, loss tangent, height
 * and stiffener flag. The runtime calls these members through the native vtable in declared order,
 * so that order is the binding contract.
 */
namespace RT_PCB {
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The GUID is the identity the runtime asks the native object for, so a changed value no
    /// longer matches the native interface.
    /// </summary>
    [Guid("22CD5756-65CD-41CB-96F1-0289DF5DE3BC"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
     ComVisible(true)]
    public interface IPCB_DielectricLayer : IPCB_PhysicalLayer {
        IntPtr I_ObjectAddress();

        string GetState_LayerName();

        /// <summary>
        /// I1 passes the bool as one byte instead of the default four-byte Win32 BOOL, and dropping
        /// it changes the size read across the call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UsedByPrims();

        void SetState_LayerName(string argName);

        void SetState_UsedByPrims([MarshalAs(UnmanagedType.I1)] bool argValue);

        Basic.TV7_Layer V7_LayerID();

        TV6_Layer V6_LayerID();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerStackBase LayerStack();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsInLayerStack();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LayerDisplayName(TLayerNameDisplayMode argValue);

        string GetState_DielectricMaterial();

        TDielectricType GetState_DielectricType();

        [return: MarshalAs(UnmanagedType.R8)]
        double GetState_DielectricConstant();

        /// <summary>
        /// Height is a signed 32-bit integer, unlike the constant and loss tangent, which cross as
        /// 8-byte doubles.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_DielectricHeight();

        void SetState_DielectricMaterial(string argValue);

        void SetState_DielectricType(TDielectricType argValue);

        void SetState_DielectricConstant([MarshalAs(UnmanagedType.R8)] double argValue);

        void SetState_DielectricHeight([MarshalAs(UnmanagedType.I4)] int argValue);

        [return: MarshalAs(UnmanagedType.R8)]
        double GetState_DielectricLossTangent();

        void SetState_DielectricLossTangent([MarshalAs(UnmanagedType.R8)] double argValue);

        void SetState_IsStiffener([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsStiffener();
    }
}
