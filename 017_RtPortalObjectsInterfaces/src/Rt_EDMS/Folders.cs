using System.Collections;

namespace Rt_EDMS
{
    /// <summary>
    /// A list of vault folders (the result of a folder search), enumerable as IULB_Folder.
    /// </summary>
    public interface IULB_Folders : IEnumerable
    {
        int GetCount();

        IULB_Folder GetItem(int argIndex);
    }

    /// <summary>
    /// The servers (vaults) the host knows: the one signed in to last, and any by its ID.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDMS_ServersSettings
    {
        IEDMS_Vault GetLastLoggedServer();

        IEDMS_Vault GetServerById([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argServerId);
    }

    /// <summary>
    /// Where the vault puts a new folder among its siblings.
    /// </summary>
    public enum Rt_EDMSFolderAddFirstType
    {
        EDMS_FOLDER_ADD_FIRST_TYPE_PARENTREF = 1,
    }
}
