/*
 * Exposes a symbol that owns a scope to COM clients. .NET interop puts only an interface's own
 * declared members in its vtable, so each ISymbolInfo method is redeclared with new, in the base
 * order, ahead of the scope slot.
 */
using System.Runtime.InteropServices;
using Basic;
namespace CrossInfoInterfaces;

[Guid("DD4585F9-4223-4709-AEC2-780072972496")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IScopedSymbolInfo : ISymbolInfo
{
   new TSymbolType GetType();
   [return: MarshalAs(UnmanagedType.BStr)]
   new string GetName();
   [return: MarshalAs(UnmanagedType.Interface)]
   new IScopeInfo GetContext();
   [return: MarshalAs(UnmanagedType.BStr)]
   new string GetDefinition();
   [return: MarshalAs(UnmanagedType.Interface)]
   new ISymbolTypeInfo GetSymbolType();
   new TPoint GetStartPosition();
   new TPoint GetEndPosition();
   new TPoint GetJumpPosition();
   /// <summary>
   /// I1 sends the bool as one byte rather than the four-byte default.
   /// </summary>
   [return: MarshalAs(UnmanagedType.I1)]
   new bool GetIsDeclaration();
   [return: MarshalAs(UnmanagedType.BStr)]
   new string GetDisplayName();
   [return: MarshalAs(UnmanagedType.BStr)]
   new string GetDisplayDefinition();
   [return: MarshalAs(UnmanagedType.I1)]
   new bool SameName([In][MarshalAs(UnmanagedType.BStr)] string argName);
   new int CompareName([In][MarshalAs(UnmanagedType.BStr)] string argName);
   [return: MarshalAs(UnmanagedType.I1)]
   new bool SameSymbol([In][MarshalAs(UnmanagedType.Interface)] ISymbolInfo argSymb);
   /// <summary>
   /// Fills the slot after the fourteen redeclared methods; removing or moving it shifts the layout
   /// a COM client indexes into.
   /// </summary>
   void DoNotUse_GetScope_0(); // Getter method overloading unsupported in scripting.
}
