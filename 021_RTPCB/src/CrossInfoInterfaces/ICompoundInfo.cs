/*
 * Describes a compound symbol over COM. It restates the ISymbolInfo members first because .NET COM
 * interop builds the vtable only from members declared on the interface itself, so inherited slots
 * must be listed again in the same order. Three placeholders after them keep the remaining slots
 * without typed calls.
 */
using System.Runtime.InteropServices;
using Basic;

namespace CrossInfoInterfaces
{
    [Guid("0C0A7699-DA6C-4052-9DD6-E0E7EC517DEA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ICompoundInfo : IScopedSymbolInfo, ISymbolInfo
    {
        /// <summary>
        /// TSymbolType and TPoint from Basic cross by value with no MarshalAs, so their managed
        /// layout has to match the native one.
        /// </summary>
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

        [return: MarshalAs(UnmanagedType.I1)]
        bool SameName([In, MarshalAs(UnmanagedType.BStr)] string argName);

        /// <summary>
        /// Unlike SameName, this returns an int rather than a one-byte bool.
        /// </summary>
        int CompareName([In, MarshalAs(UnmanagedType.BStr)] string argName);

        [return: MarshalAs(UnmanagedType.I1)]
        bool SameSymbol([In, MarshalAs(UnmanagedType.Interface)] ISymbolInfo argSymb);

        /// <summary>
        /// Suffixes restart at zero after GetScope, so the number is not the slot; position is.
        /// </summary>
        void DoNotUse_GetScope_0();

        void DoNotUse_GetMemberCount_0();

        void DoNotUse_GetMember_1();
    }
}
