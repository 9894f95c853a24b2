using System.Runtime.InteropServices;

// Host type of Rt_EDesignData the component search opens; members are those the code calls.
namespace Rt_EDesignData
{
    /// <summary>
    /// The host document that shows the history of a vault item.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("4E161F88-DAFF-4E2F-87CB-53F83437A4FD")]
    public interface IReleasedItemDocument : RT_ClientServerInterface.IServerDocument
    {
        void SetState_Item([MarshalAs(UnmanagedType.Interface)] Rt_EDMS.IEDMS_Vault argVault, [MarshalAs(UnmanagedType.BStr)] string argItemGUID);
    }
}

namespace Rt_EDesignData
{
    /// <summary>
    /// Creates empty vault records (to be filled in) from the design data server.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDesignData_EDMSFactory
    {
        Rt_EDMS.IULB_ItemRevision CreateItemRevision();

        Rt_EDMS.IULB_ItemRevisionLink CreateItemRevisionLink();

        Rt_EDMS.IULB_Folder CreateFolder();

        Rt_EDMS.IULB_FolderParameter CreateFolderParameter();

        Rt_EDMS.IULB_LifeCycleState CreateLifeCycleState();
    }
}
