using System;
using System.Runtime.InteropServices;
using Basic;
namespace CrossInfoInterfaces;

/// <summary>
/// COM interface for a routine. The inherited members are redeclared with new so the vtable keeps
/// the ISymbolInfo order first, then the setter slots, then the routine's own slots.
/// </summary>
[Guid("4eed24d3-1fd1-4848-bd6d-07e09c6517a8")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface ISetRoutineInfo : ISetScopedSymbolInfo, ISetSymbolInfo, ISymbolInfo
{
   /// <summary>
   /// Redeclared ISymbolInfo slots. Their order must match the base declaration one for one.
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
   /// The name is passed as a BSTR and the result returns as a one-byte boolean.
   /// </summary>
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

   // Don't use: Setter method overloading unsupported in scripting:
   new void DoNotUse_SetScope_0();

   // Don't use: Setter method overloading unsupported in scripting:
   void DoNotUse_SetReturnType_0();

   // Don't use: Setter method overloading unsupported in scripting:
   void DoNotUse_AddParameter_1();
}
