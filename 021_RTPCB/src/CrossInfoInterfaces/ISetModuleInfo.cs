using System;
using System.Runtime.InteropServices;
using Basic;
namespace CrossInfoInterfaces;

/// <summary>
/// COM interface for a module. The ISymbolList members are declared first, then the IModuleInfo
/// members, matching the order of the vtable slots.
/// </summary>
[Guid("e1e06403-1af8-4163-9dda-a3f857cd9018")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface ISetModuleInfo : IModuleInfo, ISymbolList
{
   /// <summary>
   /// These two slots repeat ISymbolList and must stay at the head of the vtable.
   /// </summary>
   new int GetSymbolCount();
   [return: 
	   MarshalAs(UnmanagedType.Interface)]
   new ISymbolInfo GetSymbol(int argIndex);

   [return: 
	   MarshalAs(UnmanagedType.BStr)]
   new string GetProjectFileName();
   [return: 
	   MarshalAs(UnmanagedType.BStr)]
   new string GetFileName();
   [return: 
	   MarshalAs(UnmanagedType.Interface)]
   new IScopeInfo GetScope();
   new void UpdateLastModificationTime();
   [return: 
	   MarshalAs(UnmanagedType.I1)]
   new bool InfoOutOfDate();

   /// <summary>
   /// The suffixed names keep a second pair of count and index slots without clashing with the
   /// ISymbolList pair above.
   /// </summary>
   new int GetSymbolCount_IModuleInfo();

   [return: 
	   MarshalAs(UnmanagedType.Interface)]
   new ISymbolInfo GetSymbol_IModuleInfo(int argIndex);
   [return: 
	   MarshalAs(UnmanagedType.Interface)]
   new ISymbolInfo GetSymbolAtPosition([In] TPoint argPosition);
   [return: 
	   MarshalAs(UnmanagedType.Interface)]
   new IRoutineInfo GetRoutineAtPosition([In] TPoint argPosition, [MarshalAs(UnmanagedType.I1)] bool argIncludeDeclarations);
   [return: 
	   MarshalAs(UnmanagedType.Interface)]
   new IScopedSymbolInfo GetScopedSymbolAtPosition([In] TPoint argPosition, [MarshalAs(UnmanagedType.I1)] bool argIncludeDeclarations);

   // Don't use: Getter method overloading unsupported in scripting:
   void DoNotUse_GetSymbols_10();

   // Don't use: Getter method overloading unsupported in scripting:
   void DoNotUse_GetSymbolsByType_11();
   [return: 
	   MarshalAs(UnmanagedType.I1)]
   new bool HasSymbol([In][MarshalAs(UnmanagedType.Interface)] ISymbolInfo argSymbol);
   [return: 
	   MarshalAs(UnmanagedType.I1)]
   new bool HasSymbolByType([In][MarshalAs(UnmanagedType.Interface)] ISymbolInfo argSymbol, [In] TSymbolType argType);
   /// <summary>
   /// argTokenCode is written by the callee and is only set through the out parameter.
   /// </summary>
   [return: 
	   MarshalAs(UnmanagedType.I1)]
   new bool SymbolExists([In][MarshalAs(UnmanagedType.BStr)] string argName, out int argTokenCode, [In][MarshalAs(UnmanagedType.Interface)] IScopeInfo argScope);
   /// <summary>
   /// argList is passed as a raw pointer with no marshaling, so the caller owns whatever it points
   /// to.
   /// </summary>
   new void GetReferences([In][MarshalAs(UnmanagedType.BStr)] string argName, IntPtr argList);

   // Don't use: Getter method overloading unsupported in scripting:
   void DoNotUse_GetGlobalSymbols_16();

   // Don't use: Setter method overloading unsupported in scripting:
   void DoNotUse_SetProjectFileName_0();

   // Don't use: Setter method overloading unsupported in scripting:
   void DoNotUse_SetFileName_1();

   // Don't use: Setter method overloading unsupported in scripting:
   void DoNotUse_SetScope_2();

   // Don't use: Setter method overloading unsupported in scripting:
   new void DoNotUse_AddSymbol_3();
}
