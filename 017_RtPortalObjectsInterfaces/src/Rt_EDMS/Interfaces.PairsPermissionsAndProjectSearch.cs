/*
 * Declares COM-visible, IUnknown-based interfaces through which managed and native code exchange a
 * name-keyed list of interface containers, string key/value pairs, permission export, import and
 * edit checks, and sorting and paging settings for a project search. The order of methods in each
 * interface fixes its vtable layout, so the native side must match any reordering, insertion or
 * removal. Strings cross as BSTRs, and booleans cross as one-byte values rather than the four-byte
 * default.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;

namespace Rt_EDMS {
    /// <summary>
    /// The base is IInterfaceList, but a .NET IUnknown-based COM interface gets vtable slots only
    /// for the methods it declares itself. The inherited list methods are therefore repeated as
    /// placeholders, which keeps the three named-lookup methods in the slots that follow them.
    /// </summary>
    [ComVisible (true)]
    [InterfaceType (ComInterfaceType.InterfaceIsIUnknown)]
    [Guid ("7CF31118-C178-48C5-A470-FB58B9A1F90E")]
    public interface IEDMS_NamedInterfaceList : IInterfaceList {
        /// <summary>
        /// Seventeen placeholders, suffixed 0 to 16, reserve the inherited slots in their original
        /// order. They declare no parameters or results, so they only fix positions.
        /// </summary>
        void DoNotUse_Get_0 ();
        void DoNotUse_GetCapacity_1 ();
        void DoNotUse_GetCount_2 ();
        void DoNotUse_Put_3 ();
        void DoNotUse_SetCapacity_4 ();
        void DoNotUse_SetCount_5 ();
        void DoNotUse_Clear_6 ();
        void DoNotUse_Delete_7 ();
        void DoNotUse_Exchange_8 ();
        void DoNotUse_First_9 ();
        void DoNotUse_IndexOf_10 ();
        void DoNotUse_Add_11 ();
        void DoNotUse_Insert_12 ();
        void DoNotUse_Last_13 ();
        void DoNotUse_Remove_14 ();
        void DoNotUse_Lock_15 ();
        void DoNotUse_Unlock_16 ();
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDMS_PairNamedInterface GetPair (int argi);
        /// <summary>
        /// Uses the try pattern: a one-byte boolean result, with the matching container passed back
        /// through the out parameter.
        /// </summary>
        [return: MarshalAs (UnmanagedType.I1)]
        bool TryGetValue ([In] [MarshalAs (UnmanagedType.BStr)] string argName, [MarshalAs (UnmanagedType.Interface)] out IEDMS_InterfaceContainer argValue);
        /// <summary>
        /// Returns the created pair and reports through argIndex the position it occupies in the
        /// list.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDMS_PairNamedInterface NewPair ([In] [MarshalAs (UnmanagedType.BStr)] string argName, [MarshalAs (UnmanagedType.Interface)] IEDMS_InterfaceContainer argValue, out int argIndex);
    }

    [ComVisible (true)]
    [InterfaceType (ComInterfaceType.InterfaceIsIUnknown)]
    [Guid ("F19E506A-2667-4B72-A445-B6CBFF967271")]
    public interface IEDMS_PairNamedInterface {
        [return: MarshalAs (UnmanagedType.BStr)]
        string GetName ();
        void SetName ([MarshalAs (UnmanagedType.BStr)] string argValue);
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDMS_InterfaceContainer GetValue ();
        void SetValue ([MarshalAs (UnmanagedType.Interface)] IEDMS_InterfaceContainer argValue);
    }

    [ComVisible (true)]
    [InterfaceType (ComInterfaceType.InterfaceIsIUnknown)]
    [Guid ("76147E2F-7B18-417A-A397-DBFE2300E9DD")]
    public interface IEDMS_PairWideString {
        [return: MarshalAs (UnmanagedType.BStr)]
        string GetKey ();
        [return: MarshalAs (UnmanagedType.BStr)]
        string GetValue ();
        void SetKey ([MarshalAs (UnmanagedType.BStr)] string argValue);
        void SetValue ([MarshalAs (UnmanagedType.BStr)] string argValue);
    }

    [ComVisible (true)]
    [InterfaceType (ComInterfaceType.InterfaceIsIUnknown)]
    [Guid ("2752E36F-C3E3-4A4E-9470-369E45E9A56F")]
    public interface IEDMS_PermissionSetWrapper {
        /// <summary>
        /// argErrorMessage is ref, so a caller-supplied string goes in and can come back replaced.
        /// The export and import methods of IEDMS_PermissionsExternalForm use out-only messages
        /// instead.
        /// </summary>
        [return: MarshalAs (UnmanagedType.I1)]
        bool ExportToVault ([MarshalAs (UnmanagedType.Interface)] IEDMS_Vault argVault, [MarshalAs (UnmanagedType.Interface)] IULB_Folder argFolder, [MarshalAs (UnmanagedType.BStr)] ref string argErrorMessage);
    }

    /// <summary>
    /// Instances are attached to IEDMS_PermissionsExternalForm through SetValidator and read back
    /// through GetValidator.
    /// </summary>
    [ComVisible (true)]
    [InterfaceType (ComInterfaceType.InterfaceIsIUnknown)]
    [Guid ("88B5B277-9336-4C09-987C-23B38E3C7870")]
    public interface IEDMS_PermissionsEditValidator {
        [return: MarshalAs (UnmanagedType.I1)]
        bool CheckCanEdit ();
        [return: MarshalAs (UnmanagedType.I1)]
        bool Validate ();
    }

    [ComVisible (true)]
    [InterfaceType (ComInterfaceType.InterfaceIsIUnknown)]
    [Guid ("4434A549-9CA4-48E9-88ED-5D9514AED151")]
    public interface IEDMS_PermissionsExternalForm {
        /// <summary>
        /// Only a count is exposed here, with no accessor for the individual entries.
        /// </summary>
        int GetCanEditCount ();
        [return: MarshalAs (UnmanagedType.I1)]
        bool GetEnabled ();
        void SetEnabled ([MarshalAs (UnmanagedType.I1)] bool argValue);
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDMS_PermissionsEditValidator GetValidator ();
        void SetValidator ([In] [MarshalAs (UnmanagedType.Interface)] IEDMS_PermissionsEditValidator argValue);
        [return: MarshalAs (UnmanagedType.I1)]
        bool ImportFromVault ([MarshalAs (UnmanagedType.BStr)] out string argErrorMessage);
        [return: MarshalAs (UnmanagedType.I1)]
        bool ExportToVault ([MarshalAs (UnmanagedType.BStr)] out string argErrorMessage);
        void Initialize ();
        void DoFinalize ();
        void CloseEditor ();
    }

    /// <summary>
    /// Combines a filter string, the field to sort by and its direction, and a result window given
    /// by a start index and a count per page.
    /// </summary>
    [ComVisible (true)]
    [InterfaceType (ComInterfaceType.InterfaceIsIUnknown)]
    [Guid ("BB4E71A2-18E5-4F7F-A0BA-61BC25BADBAD")]
    public interface IEDMS_ProjectsSearchParams {
        [return: MarshalAs (UnmanagedType.BStr)]
        string GetFilter ();
        [return: MarshalAs (UnmanagedType.BStr)]
        string GetOrderByField ();
        [return: MarshalAs (UnmanagedType.I1)]
        bool GetOrderByAsc ();
        /// <summary>
        /// Together with GetCountPerPage, this selects which slice of the sorted matches is
        /// requested.
        /// </summary>
        int GetStartIndex ();
        int GetCountPerPage ();
        void SetFilter ([In] [MarshalAs (UnmanagedType.BStr)] string argValue);
        void SetOrderByField ([In] [MarshalAs (UnmanagedType.BStr)] string argValue);
        void SetOrderByAsc ([In] [MarshalAs (UnmanagedType.I1)] bool argValue);
        void SetStartIndex ([In] int argValue);
        void SetCountPerPage ([In] int argValue);
    }
}
