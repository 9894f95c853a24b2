/*
 * COM interface for listing templates by source and kind, and for finding or creating a template
 * folder in a given vault.
 */
namespace RT_Workspace
{
  using Rt_EDMS;
  using RT_CommonInterfaces;
  using System;
  using System.Runtime.InteropServices;

  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("9A87A1D5-9040-4A8B-B20D-69C008C05A02")]
  public interface ITemplateManager
  {
    [return: MarshalAs(UnmanagedType.Interface)]
     IInterfaces GetTemplateList(TTemplateSource argSource, TTemplateKind argKind, [MarshalAs(UnmanagedType.I1)] bool argForceRefresh);

    /// <summary>
    /// Differs from GetTemplateList only in taking a TTemplateKindSet in place of a single kind;
    /// argForceRefresh travels as a one-byte boolean.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
     IInterfaces GetTemplateListExt(TTemplateSource argSource, TTemplateKindSet argKinds, [MarshalAs(UnmanagedType.I1)] bool argForceRefresh);

    [return: MarshalAs(UnmanagedType.Interface)]
     IULB_Folder GetOrCreateTemplateFolder([In, MarshalAs(UnmanagedType.Interface)] IEDMS_Vault argVault, [In, MarshalAs(UnmanagedType.BStr)] string argContentTypeGUID);
  }
}
