/*
 * Describes one source module's symbol information over COM. Symbols can be counted, fetched by
 * index, or found by text position, name or type, and the module's file names, scope and freshness
 * can be read. The leading count and indexed getter and their _IModuleInfo twins occupy separate
 * slots with the same signatures, and position, not name, decides which native entry each call
 * reaches.
 */
using System;
using System.Runtime.InteropServices;
using Basic;

namespace CrossInfoInterfaces
{
    [Guid("4C205BAC-B771-46B6-B048-D63E14676231")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IModuleInfo : ISymbolList
    {
        int GetSymbolCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISymbolInfo GetSymbol(int argIndex);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProjectFileName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFileName();

        [return: MarshalAs(UnmanagedType.Interface)]
        IScopeInfo GetScope();

        void UpdateLastModificationTime();

        /// <summary>
        /// The result comes back as a single byte. It sits in the slot directly after
        /// UpdateLastModificationTime.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool InfoOutOfDate();

        int GetSymbolCount_IModuleInfo();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISymbolInfo GetSymbol_IModuleInfo(int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        ISymbolInfo GetSymbolAtPosition([In] TPoint argPosition);

        /// <summary>
        /// argIncludeDeclarations is marshalled as a one-byte bool, matching the I1 returns
        /// elsewhere.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IRoutineInfo GetRoutineAtPosition([In] TPoint argPosition, [MarshalAs(UnmanagedType.I1)] bool argIncludeDeclarations);

        [return: MarshalAs(UnmanagedType.Interface)]
        IScopedSymbolInfo GetScopedSymbolAtPosition([In] TPoint argPosition, [MarshalAs(UnmanagedType.I1)] bool argIncludeDeclarations);

        /// <summary>
        /// Counting from GetProjectFileName as 0, GetSymbols is the eleventh member, index 10. The
        /// placeholder suffixes 10, 11 and 16 therefore track position among the module's own
        /// methods, while the typed members carry no number.
        /// </summary>
        void DoNotUse_GetSymbols_10();

        void DoNotUse_GetSymbolsByType_11();

        [return: MarshalAs(UnmanagedType.I1)]
        bool HasSymbol([In, MarshalAs(UnmanagedType.Interface)] ISymbolInfo argSymbol);

        [return: MarshalAs(UnmanagedType.I1)]
        bool HasSymbolByType([In, MarshalAs(UnmanagedType.Interface)] ISymbolInfo argSymbol, [In] TSymbolType argType);

        /// <summary>
        /// argTokenCode is an out parameter written by the callee; the bool result comes back as a
        /// single byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SymbolExists([In, MarshalAs(UnmanagedType.BStr)] string argName, out int argTokenCode, [In, MarshalAs(UnmanagedType.Interface)] IScopeInfo argScope);

        /// <summary>
        /// The marshaler passes argList as a raw pointer without conversion, so it must point to
        /// memory valid for the duration of the call.
        /// </summary>
        void GetReferences([In, MarshalAs(UnmanagedType.BStr)] string argName, IntPtr argList);

        void DoNotUse_GetGlobalSymbols_16();
    }
}
