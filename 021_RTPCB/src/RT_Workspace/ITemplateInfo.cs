/*
 * COM interface of accessors describing one template: its source and kind, then names, a file
 * path, identifiers and free-text fields as BSTR strings. No member takes an argument or sets
 * anything through this interface.
 */
namespace RT_Workspace
{
  using System;
  using System.Runtime.InteropServices;

  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("C3F1B301-3340-422B-B9D8-4FD9DA8C16B9")]
  public interface ITemplateInfo
  {
     /// <summary>
     /// Source and Kind carry no MarshalAs attribute, so their results use the default marshalling
     /// for their types.
     /// </summary>
     TTemplateSource Source();
     TTemplateKind Kind();

    [return: MarshalAs(UnmanagedType.BStr)]
     string SubKind();

    [return: MarshalAs(UnmanagedType.BStr)]
     string DisplayName();

    [return: MarshalAs(UnmanagedType.BStr)]
     string Name();

    [return: MarshalAs(UnmanagedType.BStr)]
     string FullFileName();

    [return: MarshalAs(UnmanagedType.BStr)]
     string VaultGUID();

    [return: MarshalAs(UnmanagedType.BStr)]
     string ItemGUID();

    [return: MarshalAs(UnmanagedType.BStr)]
     string ItemHRID();

    [return: MarshalAs(UnmanagedType.BStr)]
     string ItemRevisionGUID();

    [return: MarshalAs(UnmanagedType.BStr)]
     string ItemRevisionHRID();

    [return: MarshalAs(UnmanagedType.BStr)]
     string ItemRevisionStateGUID();

    [return: MarshalAs(UnmanagedType.BStr)]
     string FolderGUID();

    [return: MarshalAs(UnmanagedType.BStr)]
     string Description();

    [return: MarshalAs(UnmanagedType.BStr)]
     string Note();

    [return: MarshalAs(UnmanagedType.BStr)]
     string Link();
  }
}
