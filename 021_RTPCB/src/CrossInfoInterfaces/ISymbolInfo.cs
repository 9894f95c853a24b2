/*
 * Describes one symbol to COM clients: its kind, name, scope, definition text, type, source span
 * and jump point, plus name and identity comparisons. IScopedSymbolInfo and ITypeDefinitionInfo
 * repeat this exact method order.
 */
using System.Runtime.InteropServices;
using Basic;
namespace CrossInfoInterfaces;

[Guid("FFA8ABD2-286C-4551-A608-9ED07F03872A")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface ISymbolInfo
{
   /// <summary>
   /// new hides object.GetType, so a call through this interface reaches the COM method returning
   /// TSymbolType.
   /// </summary>
   new TSymbolType GetType();
   [return: MarshalAs(UnmanagedType.BStr)]
   string GetName();
   /// <summary>
   /// Interface marshaling passes a COM interface pointer rather than a copied object.
   /// </summary>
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
   bool SameName([In][MarshalAs(UnmanagedType.BStr)] string argName);
   int CompareName([In][MarshalAs(UnmanagedType.BStr)] string argName);
   [return: MarshalAs(UnmanagedType.I1)]
   bool SameSymbol([In][MarshalAs(UnmanagedType.Interface)] ISymbolInfo argSymb);
}
