/*
 * Describes a routine symbol over COM. It restates the ISymbolInfo members in order, since interop
 * lays out only members declared here, and then holds four placeholder slots for the remaining
 * entries.
 */
using System.Runtime.InteropServices;
using Basic;

namespace CrossInfoInterfaces
{
    [Guid("E2335F73-23DB-4855-84FB-728D745C0A20")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IRoutineInfo : IScopedSymbolInfo, ISymbolInfo
    {
        TSymbolType GetType();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();

        [return: MarshalAs(UnmanagedType.Interface)]
        IScopeInfo GetContext();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDefinition();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISymbolTypeInfo GetSymbolType();

        TPoint GetStartPosition();

        TPoint GetEndPosition();

        TPoint GetJumpPosition();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsDeclaration();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDisplayName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDisplayDefinition();

        /// <summary>
        /// new marks SameName as hiding any inherited member of the same signature. The interop
        /// slot still comes from its position in this declaration.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        new bool SameName([In, MarshalAs(UnmanagedType.BStr)] string argName);

        /// <summary>
        /// Same as SameName: new hides the inherited signature, and the slot follows from order.
        /// </summary>
        new int CompareName([In, MarshalAs(UnmanagedType.BStr)] string argName);

        [return: MarshalAs(UnmanagedType.I1)]
        bool SameSymbol([In, MarshalAs(UnmanagedType.Interface)] ISymbolInfo argSymb);

        /// <summary>
        /// As in ICompoundInfo, suffixes restart at zero after GetScope, so numbers do not give
        /// slot positions.
        /// </summary>
        void DoNotUse_GetScope_0();
        void DoNotUse_GetReturnType_0();
        void DoNotUse_GetParameterCount_1();
        void DoNotUse_GetParameter_2();
    }
}
