/*
 * Lets COM clients walk a symbol collection by reading its count, then each ISymbolInfo by index.
 */
using System.Runtime.InteropServices;
using Basic;
namespace CrossInfoInterfaces;

[Guid("F8BAD31B-3123-42A7-B883-CF32547C93A6")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface ISymbolList
{
   int GetSymbolCount();

   [return: MarshalAs(UnmanagedType.Interface)]
   ISymbolInfo GetSymbol(int argIndex);
}
