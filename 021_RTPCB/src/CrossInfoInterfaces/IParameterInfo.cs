/*
 * Exposes a parameter symbol over COM, restating the ISymbolInfo members in order because interop
 * builds the vtable only from members declared on this interface. It adds no slots of its own.
 */
using System.Runtime.InteropServices;
using Basic;

namespace CrossInfoInterfaces
{
    [Guid("38F4C853-690E-4F46-BCC9-F9CA0899D16B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IParameterInfo : ISymbolInfo
    {
        TSymbolType GetType();

        /// <summary>
        /// Names and definitions come back as BSTRs, which the marshaler turns into managed
        /// strings.
        /// </summary>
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

        /// <summary>
        /// Three position getters in a row each return a TPoint by value; their order fixes three
        /// adjacent slots.
        /// </summary>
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
        /// Returns an int rather than the one-byte bool that SameName and SameSymbol use.
        /// </summary>
        int CompareName([In, MarshalAs(UnmanagedType.BStr)] string argName);

        /// <summary>
        /// argSymb is passed as an interface pointer, so any ISymbolInfo implementation can be
        /// compared.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SameSymbol([In, MarshalAs(UnmanagedType.Interface)] ISymbolInfo argSymb);
    }
}
