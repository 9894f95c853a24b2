/*
 * COM interface exposing a table name and an indexed list of field links that has its own count
 * method.
 */
namespace RT_Workspace
{
  using System;
  using System.Runtime.InteropServices;

  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("FDC4E32B-BEE9-4D69-88DB-3956B5441171")]
  public interface ITableLink
  {
    [return: MarshalAs(UnmanagedType.BStr)]
     string GetTableName();

    int FieldLinkCount();

    [return: MarshalAs(UnmanagedType.Interface)]
     IFieldLink FieldLinks(int argIndex);
  }
}
