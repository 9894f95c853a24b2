/*
 * Gives type definitions their own COM identity while offering only the fourteen ISymbolInfo
 * methods. .NET interop lays out only an interface's own declared members in its vtable, so each
 * base method is redeclared with new, keeping the base order.
 */
using System;
using System.Runtime.InteropServices;
using Basic;
namespace CrossInfoInterfaces;

[Guid("E5DF16B0-F070-4C28-BF18-CCA10669055B")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface ITypeDefinitionInfo : ISymbolInfo
{
   /// <summary>
   /// Keep every line below in step with ISymbolInfo's order, since moving one moves its vtable
   /// slot.
   /// </summary>
   new TSymbolType GetType();
   [return: 
	   MarshalAs(UnmanagedType.BStr)]
   new string GetName();
   [return: 
	   MarshalAs(UnmanagedType.Interface)]
   new IScopeInfo GetContext();
   [return: 
	   MarshalAs(UnmanagedType.BStr)]
   new string GetDefinition();
   [return: 
	   MarshalAs(UnmanagedType.Interface)]
   new ISymbolTypeInfo GetSymbolType();
   new TPoint GetStartPosition();
   new TPoint GetEndPosition();
   new TPoint GetJumpPosition();
   [return: 
	   MarshalAs(UnmanagedType.I1)]
   new bool GetIsDeclaration();
   [return: 
	   MarshalAs(UnmanagedType.BStr)]
   new string GetDisplayName();
   [return: 
	   MarshalAs(UnmanagedType.BStr)]
   new string GetDisplayDefinition();
   /// <summary>
   /// The bool result crosses as a single byte because of I1.
   /// </summary>
   [return: 
	   MarshalAs(UnmanagedType.I1)]
   new bool SameName([In][MarshalAs(UnmanagedType.BStr)] string argName);
   new int CompareName([In][MarshalAs(UnmanagedType.BStr)] string argName);
   [return: 
	   MarshalAs(UnmanagedType.I1)]
   new bool SameSymbol([In][MarshalAs(UnmanagedType.Interface)] ISymbolInfo argSymb);
}
