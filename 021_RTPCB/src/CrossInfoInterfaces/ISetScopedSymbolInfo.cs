using System;
using System.Runtime.InteropServices;
using Basic;
namespace CrossInfoInterfaces;

/// <summary>
/// COM interface for a scoped symbol. The base members are redeclared so that their vtable slots
/// come first, in the same order as in ISymbolInfo.
/// </summary>
[Guid("DB0B0231-DDA4-4d85-839E-B43668272083")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface ISetScopedSymbolInfo : ISetSymbolInfo, ISymbolInfo
{
   /// <summary>
   /// new also hides object.GetType, so on this interface GetType returns the symbol kind, not the
   /// runtime type.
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
   new void DoNotUse_SetName_0();

   // Don't use: Setter method overloading unsupported in scripting:
   new void DoNotUse_SetContext_1();

   // Don't use: Setter method overloading unsupported in scripting:
   new void DoNotUse_SetDefinition_2();

   // Don't use: Setter method overloading unsupported in scripting:
   new void DoNotUse_SetSymbolType_3();

   // Don't use: Setter method overloading unsupported in scripting:
   new void DoNotUse_SetStartPosition_4();

   // Don't use: Setter method overloading unsupported in scripting:
   new void DoNotUse_SetEndPosition_5();

   // Don't use: Setter method overloading unsupported in scripting:
   new void DoNotUse_SetJumpPosition_6();

   // Don't use: Setter method overloading unsupported in scripting:
   new void DoNotUse_SetIsDeclaration_7();

   // Don't use: Setter method overloading unsupported in scripting:
   void DoNotUse_SetScope_0();
}
