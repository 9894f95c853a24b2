/*
 * Exposes a native 3D model object to .NET through COM. It merges the members of RT_PCB.IPCB_Model
 * and RT_PCB.IPCB_ModelProperties_Base into one IUnknown-based interface, whose slots follow this
 * declaration order. Every member is redeclared with new, so the list must match the native vtable
 * exactly, or a call reaches a different native function.
 */
using System;
using System.Runtime.InteropServices;

namespace PCBInterfaces
{
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("A3C5A182-AC94-4144-AE5C-6A21C5517DD7"), ComVisible(true)]
    public interface IPCB_Model2 : RT_PCB.IPCB_Model, RT_PCB.IPCB_ModelProperties_Base
    {
        new IntPtr I_ObjectAddress();

        [return: MarshalAs(UnmanagedType.Interface)]
        new RT_PCB.IPCB_Model I_Replicate(); 
        
        [return: MarshalAs(UnmanagedType.Interface)]
        new RT_PCB.IPCB_Model I_ReplicateToGeneric();

        new string GetFileName();

        /// <summary>
        /// The three rotations and argDz come back through out parameters, which are passed as
        /// pointers the native side writes into. SetState takes the same four values by value.
        /// </summary>
        new void GetState(out double argRotX, out double argRotY, out double argRotZ, out int argDz);

        new void SetState(double argRotX, double argRotY, double argRotZ, int argDz);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetEmbed();

        new void SetEmbed([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsStale();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool ForceCheck_IsStale();

        new RT_PCB.T3DModelType GetState_ModelType();

        new void SetState_ModelType([In] RT_PCB.T3DModelType argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsEmpty();

        new void SetRotation([In] double argNewValue);

        new RT_PCB.TCoordPoint GetOrigin();

        new void SetOrigin([In] RT_PCB.TCoordPoint argValue);

        new double GetRotation();

        /// <summary>
        /// The view wrapper and transformation are passed as COM interface pointers and argName as
        /// a BSTR. AddToAssembly2 adds an assembly index and a uint colour.
        /// </summary>
        new void AddTo([In, MarshalAs(UnmanagedType.Interface)] RT_OccWrapper.IOccWrapper argViewWrapper, [In, MarshalAs(UnmanagedType.Interface)] RT_OccWrapper.IPCB3D_Transformation argITransformation, [In] string argName);

        new void AddToAssembly([In, MarshalAs(UnmanagedType.Interface)] RT_OccWrapper.IOccWrapper argViewWrapper, [In] int argssemblyIndex, [In, MarshalAs(UnmanagedType.Interface)] RT_OccWrapper.IPCB3D_Transformation argITransformation, [In] string argName);

        new void AddToAssembly2([In, MarshalAs(UnmanagedType.Interface)] RT_OccWrapper.IOccWrapper argViewWrapper, [In] int argssemblyIndex, [In, MarshalAs(UnmanagedType.Interface)] RT_OccWrapper.IPCB3D_Transformation argITransformation, [In] string argName, [In] uint argColor);

        new void ExportToStep([In] string argFileName);

        new uint GetChecksum();

        /// <summary>
        /// GetDataSize returns a 64-bit long, unlike the 32-bit uint from GetChecksum.
        /// </summary>
        new long GetDataSize();

        new string GetDataHash([In] string argHashType);

        new RT_PCB.TModelSource GetModelSource();

        new void SetModelSource(RT_PCB.TModelSource argValue);

        new string GetVaultGUID();

        new void SetVaultGUID([In] string argValue);

        new string GetItemGUID();

        new void SetItemGUID([In] string argValue);

        new string GetItemRevisionGUID();

        new void SetItemRevisionGUID([In] string argValue);

        new string GetName();

        new void SetName([In] string argValue);

        /// <summary>
        /// The result is typed only as object. The caller must cast it to a COM interface it
        /// expects, which issues a QueryInterface on the wrapper.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new object GetIdentityMesh_NonBlocking();
    }
}
