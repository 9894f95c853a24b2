namespace RT_Workspace
{
  using System;
  using System.Linq;
  using System.Runtime.InteropServices;

  /// <summary>
  /// Callback contract implemented by the add-on and called by the host on vault events. The three
  /// slots are fixed in this order. Each method fires only after the named operation has succeeded,
  /// so a handler never sees a failed connect or release. The content type arrives as a BSTR
  /// string, not a Guid struct.
  /// </summary>
  [Guid("1290E096-6B9F-444D-A80D-0247C1CE3881"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
  public interface IServerEventHandler
  {
    //
    // Summary:
    //     When a successful connection has been made to a Vault.
    void HandleConnectToServer();
    //
    // Summary:
    //     When a successful disconnection has been made from a Vault.
    void HandleDisconnectFromServer();
    //
    // Summary:
    //     When a successful release transaction has been made to a Vault.
    void HandleReleaseCommited([In][MarshalAs(UnmanagedType.BStr)] string argContentTypeGUID);
  }
}
