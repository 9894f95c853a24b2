/*
 * Exposes a constant symbol over COM with the ISymbolInfo member set restated in order. Interop
 * lays out only members declared on this interface, and it adds no slots of its own.
 */
using System.Runtime.InteropServices;
using Basic;

namespace CrossInfoInterfaces
{
    [Guid("AC7D5779-E0DE-4CB5-A4C5-D2F88105E57C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IConstInfo : ISymbolInfo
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

        /// <summary>
        /// Start, end and jump positions come back as TPoint values by value, with no marshalling
        /// attribute.
        /// </summary>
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
        /// The name to compare is passed in as a BSTR, and the answer comes back as a one-byte
        /// bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SameName([In, MarshalAs(UnmanagedType.BStr)] string argName);

        int CompareName([In, MarshalAs(UnmanagedType.BStr)] string argName);

        /// <summary>
        /// argSymb travels as an interface pointer, so any ISymbolInfo implementation can be handed
        /// in for comparison.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SameSymbol([In, MarshalAs(UnmanagedType.Interface)] ISymbolInfo argSymb);
    }
}
