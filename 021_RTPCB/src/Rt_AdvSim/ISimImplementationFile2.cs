/*
 * Declares a second COM interface for a simulation model file, with its own IID and not derived
 * from ISimImplementationFile. Its members from GetDescription through SaveToFile repeat that
 * interface's in the same order. It adds SaveToFileEncoded, which takes an encoding name alongside
 * the file name, and has no kind, netlist or Replicate members. Both are IUnknown-based, so the
 * shared members sit in matching slots, but the slot after SaveToFile holds SaveToFileEncoded here
 * and GetKind there; a caller must query the right IID before using either.
 */
using System;
using System.Runtime.InteropServices;

using RT_IntegratedLibrary;
using Rt_MelnotroLibrary;

namespace Rt_AdvSim
{
    [Guid("0910C12F-12BA-4011-B5E1-87032E9B598B"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISimImplementationFile2 : IImplementationFile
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

        [return: MarshalAs(UnmanagedType.Interface)]
        IItemParameter GetParameterByName([In][MarshalAs(UnmanagedType.BStr)] string argName);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParameterValueByName([In][MarshalAs(UnmanagedType.BStr)] string argName);

        void SetParameterValueByName([In][MarshalAs(UnmanagedType.BStr)] string argName, [In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void ClearParameters();

        void DeleteParameter([In] int argIndex);

        void DeleteParameterByName([In][MarshalAs(UnmanagedType.BStr)] string argName);

        /// <summary>
        /// SaveToFile takes only a file name; SaveToFileEncoded below is the variant that also
        /// names the output encoding.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SaveToFile([In][MarshalAs(UnmanagedType.BStr)] string argFileName);

        /// <summary>
        /// Both strings arrive as BSTRs, and the result is a one-byte boolean, as with SaveToFile.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SaveToFileEncoded([In][MarshalAs(UnmanagedType.BStr)] string argFileName, [In][MarshalAs(UnmanagedType.BStr)] string argEncodingName);
    }
}
