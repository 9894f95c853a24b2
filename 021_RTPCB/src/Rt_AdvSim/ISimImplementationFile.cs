/*
 * Extends IImplementationFile with the contents of a simulation model file as seen by COM callers.
 * These are descriptive text, model name, type and file name, three release GUID strings, and a
 * parameter set reachable by index or by name. It also carries kind, subkind, spice prefix,
 * netlist and excluded-parts strings. Most getters have a matching setter, SaveToFile writes to a
 * named file and reports the outcome as a one-byte boolean, and Replicate returns another
 * ISimImplementationFile. The declared order of methods fixes the vtable slots that native code
 * calls, so reordering or inserting members breaks existing callers.
 */
using System;
using System.Runtime.InteropServices;

using RT_IntegratedLibrary;
using Rt_MelnotroLibrary;

namespace Rt_AdvSim
{
    [Guid("38B7C629-6389-43F5-BF31-DDEF12B10EED"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISimImplementationFile : IImplementationFile
    {

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDescription();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetModelName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetModelType();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetModelFilename();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetReleaseVaultGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetReleaseItemGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetItemRevisionGUID();

        /// <summary>
        /// Positional access: GetParameterName and GetParameterValue take an [In] int index passed
        /// by value, the same kind of index DeleteParameter takes.
        /// </summary>
        int GetParameterCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParameterName([In] int argIndex);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParameterValue([In] int argIndex);

        void SetDescription([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetModelName([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetModelType([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetModelFilename([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetReleaseVaultGUID([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetReleaseItemGUID([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetItemRevisionGUID([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Name-based access: GetParameterByName returns an IItemParameter interface, while
        /// GetParameterValueByName and SetParameterValueByName work on the value as a BSTR.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IItemParameter GetParameterByName([In][MarshalAs(UnmanagedType.BStr)] string argName);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParameterValueByName([In][MarshalAs(UnmanagedType.BStr)] string argName);

        void SetParameterValueByName([In][MarshalAs(UnmanagedType.BStr)] string argName, [In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void ClearParameters();

        void DeleteParameter([In] int argIndex);

        void DeleteParameterByName([In][MarshalAs(UnmanagedType.BStr)] string argName);

        [return: MarshalAs(UnmanagedType.I1)]
        bool SaveToFile([In][MarshalAs(UnmanagedType.BStr)] string argFileName);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetKind();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubKind();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSpicePrefix();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNetlist();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetExcludedParts();

        void SetKind([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetSubKind([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetSpicePrefix([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetNetlist([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetExcludedParts([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// The result is marshaled as an interface pointer typed as ISimImplementationFile, so the
        /// caller can use it through this same contract.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISimImplementationFile Replicate();
    }
}
