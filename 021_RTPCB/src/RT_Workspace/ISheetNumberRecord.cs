/*
 * Reads one sheet-numbering record over COM, giving its document name, unique ID path and sheet
 * number, each as a BSTR string.
 */
namespace RT_Workspace
{
  using System;
  using System.Runtime.InteropServices;

  /// <summary>
  /// Clients call this IUnknown-based interface by vtable slot, so reordering these methods breaks
  /// them.
  /// </summary>
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("ECCDF6FC-A20C-4472-96F0-AC8C49A8F0EE"), ComVisible(true)]
  public interface ISheetNumberRecord
  {
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetDocumentName();
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetUniqueIDPath();
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetSheetNumber();
  }
}
