using System;
using System.Runtime.InteropServices;
using Basic;
namespace CrossInfoInterfaces;

/// <summary>
/// COM interface for a compound symbol. With InterfaceIsIUnknown, .NET builds the vtable only from
/// members declared here, in declaration order. Inherited members are therefore redeclared with new
/// so that they fill the leading slots.
/// </summary>
[Guid("d21f774a-c396-49fc-adf6-ed7406ac062a")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface ISetCompoundInfo : ISetScopedSymbolInfo, ISetSymbolInfo, ISymbolInfo
{
   /// <summary>
   /// Slots from here through SameSymbol must keep the same order as in ISymbolInfo, or native
   /// callers will invoke the wrong method.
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
   /// I1 marshals the result as a one-byte boolean rather than the four-byte default, so the native
   /// side must return a single byte.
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
   void DoNotUse_AddMember_0();
}
