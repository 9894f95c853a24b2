/*
 * Declares the COM contract for a native 3D model object: its rotation about three axes and a Z
 * offset, its origin, embed flag, model type, source identifiers and name, plus calls that add it
 * to an IOccWrapper view or assembly, or export it as STEP. Calls bind by vtable slot in
 * declaration order, so members must not be reordered.
 */
using RT_OccWrapper;
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [Guid("DC5D3173-1A18-40D0-88AD-F5A4A57A2E34")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_Model : IPCB_ModelProperties_Base
    {
        IntPtr I_ObjectAddress();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Model I_Replicate();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Model I_ReplicateToGeneric();

        string GetFileName();

        /// <summary>
        /// All four values come back through out parameters written by the callee, and SetState
        /// takes the same four values in the same order.
        /// </summary>
        void GetState(out double argRotX, out double argRotY, out double argRotZ, out int argDz);

        void SetState(double argRotX, double argRotY, double argRotZ, int argDz);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetEmbed();

        void SetEmbed([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsStale();

        [return: MarshalAs(UnmanagedType.I1)]
        bool ForceCheck_IsStale();

        T3DModelType GetState_ModelType();

        void SetState_ModelType([In] T3DModelType argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsEmpty();

        void SetRotation([In] double argNewValue);

        TCoordPoint GetOrigin();

        void SetOrigin([In] TCoordPoint argValue);

        double GetRotation();

        void AddTo([In, MarshalAs(UnmanagedType.Interface)] IOccWrapper argViewWrapper, 
            [In, MarshalAs(UnmanagedType.Interface)] IPCB3D_Transformation argITransformation, [In] string argName);

        void AddToAssembly([In, MarshalAs(UnmanagedType.Interface)] IOccWrapper argViewWrapper, [In] int argssemblyIndex, 
            [In, MarshalAs(UnmanagedType.Interface)] IPCB3D_Transformation argITransformation, [In] string argName);

        /// <summary>
        /// AddToAssembly2 repeats AddToAssembly's parameters and appends a UInt32 colour; it
        /// occupies its own slot, so both must stay in place.
        /// </summary>
        void AddToAssembly2([In, MarshalAs(UnmanagedType.Interface)] IOccWrapper argViewWrapper, [In] int argssemblyIndex,
        [In, MarshalAs(UnmanagedType.Interface)] IPCB3D_Transformation argITransformation, [In] string argName, [In] UInt32 argColor);

        void ExportToStep([In] string argFileName);

        UInt32 GetChecksum();

        /// <summary>
        /// The size is a 64-bit long, so values above the int range come back intact.
        /// </summary>
        long GetDataSize();

        string GetDataHash([In] string argHashType);

        TModelSource GetModelSource();

        void SetModelSource(TModelSource argValue);

        string GetVaultGUID();

        void SetVaultGUID([In] string argValue);

        string GetItemGUID();

        void SetItemGUID([In] string argValue);

        string GetItemRevisionGUID();

        void SetItemRevisionGUID([In] string argValue);

        string GetName();

        void SetName([In] string argValue);
    }
}
