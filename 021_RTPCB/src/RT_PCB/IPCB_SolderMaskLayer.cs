/*
 * Declares the COM vtable of a solder mask layer object, with layer identity, naming and stack
 * membership, dielectric properties and an int expansion value all on one interface, since only
 * members declared here get slots. Each method forwards to the native object by declaration order.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A32E943F-4A17-4C2A-A2CB-D2DB9F5F13BA")]
    public interface IPCB_SolderMaskLayer : IPCB_DielectricLayer, IPCB_PhysicalLayer, IPCB_LayerObject
    {
        IntPtr I_ObjectAddress();
        string GetState_LayerName();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_UsedByPrims();
        void SetState_LayerName(string argName);
        void SetState_UsedByPrims([MarshalAs(UnmanagedType.I1)] bool argValue);
        Basic.TV7_Layer V7_LayerID();
        TV6_Layer V6_LayerID();
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_LayerStackBase LayerStack();
        [return: MarshalAs(UnmanagedType.I1)] bool IsInLayerStack();
        /// <summary>
        /// The returned display name is marked BStr explicitly, and its text depends on the display
        /// mode passed in.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_LayerDisplayName(TLayerNameDisplayMode argValue);
        string GetState_DielectricMaterial();
        TDielectricType GetState_DielectricType();
        double GetState_DielectricConstant();
        int GetState_DielectricHeight();
        void SetState_DielectricMaterial(string argValue);
        void SetState_DielectricType(TDielectricType argValue);
        void SetState_DielectricConstant(double argValue);
        void SetState_DielectricHeight(int argValue);
        double GetState_DielectricLossTangent();
        void SetState_DielectricLossTangent(double argValue);
        void SetState_IsStiffener([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsStiffener();
        /// <summary>
        /// GetState_GetExpansion and SetState_SetExpansion, named as they stand, form the read and
        /// write pair for one int value.
        /// </summary>
        int GetState_GetExpansion();
        void SetState_SetExpansion(int argValue);
    }
}
