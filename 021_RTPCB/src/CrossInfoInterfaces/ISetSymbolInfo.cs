using System;
using System.Runtime.InteropServices;
using Basic;
namespace CrossInfoInterfaces;

/// <summary>
/// COM interface that adds setter slots after the ISymbolInfo slots. Those slots are redeclared
/// first so that the offsets match.
/// </summary>
[Guid("63C6DD65-A77F-4645-8992-1AA520156AD5")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface ISetSymbolInfo : ISymbolInfo
{
   /// <summary>
   /// Each redeclared slot must keep the position and marshaling it has in ISymbolInfo.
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
   [return: 
	   MarshalAs(UnmanagedType.I1)]
   new bool SameName([In][MarshalAs(UnmanagedType.BStr)] string argName);
   new int CompareName([In][MarshalAs(UnmanagedType.BStr)] string argName);
   [return: 
	   MarshalAs(UnmanagedType.I1)]
   new bool SameSymbol([In][MarshalAs(UnmanagedType.Interface)] ISymbolInfo argSymb);

   // Don't use: Setter method overloading unsupported in scripting:
   void DoNotUse_SetName_0();

   // Don't use: Setter method overloading unsupported in scripting:
   void DoNotUse_SetContext_1();

   // Don't use: Setter method overloading unsupported in scripting:
   void DoNotUse_SetDefinition_2();

   // Don't use: Setter method overloading unsupported in scripting:
   void DoNotUse_SetSymbolType_3();

   // Don't use: Setter method overloading unsupported in scripting:
   void DoNotUse_SetStartPosition_4();

   // Don't use: Setter method overloading unsupported in scripting:
   void DoNotUse_SetEndPosition_5();

   // Don't use: Setter method overloading unsupported in scripting:
   void DoNotUse_SetJumpPosition_6();

   // Don't use: Setter method overloading unsupported in scripting:
   void DoNotUse_SetIsDeclaration_7();
}
