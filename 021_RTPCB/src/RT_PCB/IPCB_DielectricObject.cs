/*
 * Declares the COM view of a dielectric object as an extension of IPCB_DielectricLayer, repeating
 * that interface's member list unchanged. The list covers layer name and usage, layer IDs, the
 * owning stack, and get/set pairs for material, type, constant, height, loss tangent and stiffener
 * flag. Calls dispatch through the native vtable in declared order, so this list must stay in step
 * with the native layout.
 */
namespace RT_PCB {
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The members are redeclared because the runtime builds an IUnknown-based interface's vtable
    /// from its own declarations only, so inherited members add no slots here. In C# these
    /// declarations also hide the base ones.
    /// </summary>
    [Guid("A7E0F697-790D-424E-9A67-CDC140D31917"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
     ComVisible(true)]
    public interface IPCB_DielectricObject : IPCB_DielectricLayer {
        IntPtr I_ObjectAddress();

        string GetState_LayerName();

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
