/*
 * Declares a COM-visible, IUnknown-based interface over an implementation file record: string
 * properties (description, model name, type and filename, and three GUIDs kept as strings) with
 * paired getters and setters, a parameter list reached by index or by name, and a save to a named
 * file. All strings cross as BSTRs, and the save result as a one-byte boolean.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_IntegratedLibrary
{
    [Guid("BB553DB6-04D7-4FED-8690-7C4630C3B9A7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IImplementationFile
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDescription();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetModelName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetModelType();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetModelFilename();
        /// <summary>
        /// GUIDs are plain BSTR strings here, not Guid values, so the interface itself enforces no
        /// format on them.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetReleaseVaultGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetReleaseItemGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetItemRevisionGUID();
        /// <summary>
        /// The count bounds the indices passed to GetParameterName, GetParameterValue and
        /// DeleteParameter; the index base and what an out-of-range index does are left to
        /// implementations.
        /// </summary>
        int GetParameterCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParameterName(int argIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParameterValue(int argIndex);

        void SetDescription([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetModelName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetModelType([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetModelFilename([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetReleaseVaultGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetReleaseItemGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetItemRevisionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_MelnotroLibrary.IItemParameter GetParameterByName([MarshalAs(UnmanagedType.BStr)] string argName);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParameterValueByName([MarshalAs(UnmanagedType.BStr)] string argName);
        void SetParameterValueByName([MarshalAs(UnmanagedType.BStr)] string argName,[MarshalAs(UnmanagedType.BStr)] string argValue);

        void ClearParameters();
        void DeleteParameter(int argIndex);
        void DeleteParameterByName([MarshalAs(UnmanagedType.BStr)] string argName);

        [return: MarshalAs(UnmanagedType.I1)]
        bool SaveToFile([MarshalAs(UnmanagedType.BStr)] string argFileName);
    }
}
