/*
 * Declares the COM contracts between a folder aspect view and the folder details frame that hosts
 * it. The frame is handed to each view through SetParentFolderDetailsFrame, the view gets its
 * vault, folder and async context through SetState, and notifications reach the view through
 * ReceiveNotification and go back out through the frame's TransmitToManager and
 * TransmitToSubscribers. Both interfaces derive from IUnknown only, so unmanaged callers reach
 * each method by its slot in declaration order, and reordering or inserting methods changes the
 * layout those callers expect.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Rt_EDMS;
using Melnotro.Dxp.Interfaces;
using VaultExplorer.Aspect.Interfaces;
using VaultExplorer.ModalActions.Interfaces;
using VaultExplorer.ReleasedItemForm.Interfaces;

namespace VaultExplorer.FolderAspect.Interfaces
{
    /// <summary>
    /// The Guid is the interface ID that COM clients query for, so changing it makes existing
    /// clients fail to find this interface.
    /// </summary>
    [ComVisible(true),
    System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("26C3E7DF-9722-4027-B80B-2B068E121168")]
    public interface IFolderAspectView
    {
        void SetState([MarshalAs(UnmanagedType.Interface)]IEDMS_Vault argVault, [MarshalAs(UnmanagedType.Interface)]IULB_Folder argFolder, [MarshalAs(UnmanagedType.Interface)]IEDM_AsyncContext argContext);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_Item GetState_Item();
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_ItemRevision GetState_Revision();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAspectName();
        void SetAspectName([MarshalAs(UnmanagedType.BStr), In] string argValue);

        void SetParentFolderDetailsFrame([MarshalAs(UnmanagedType.Interface), In] IFolderDetailsFrame argFolderDetailsFrame);

        void ReceiveNotification([MarshalAs(UnmanagedType.Interface)]IVaultExplorerNotification argNotification);

        [return: MarshalAs(UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetState_Items();
        [return: MarshalAs(UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetState_Revisions();
        /// <summary>
        /// The bool crosses as one byte rather than the default four-byte Win32 BOOL, and the
        /// revision comes back through the out parameter rather than the return value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetHitRevision([In] Int32 argX, [In] Int32 argY, [MarshalAs(UnmanagedType.Interface)]out IULB_ItemRevision argRevision);
    }

    [ComVisible(true),
    System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("C1AE2E7E-23E7-4E92-9AED-02B7059C5691")]
    public interface IFolderDetailsFrame : INotificationTransmiter
    {
        void TransmitToManager([MarshalAs(UnmanagedType.Interface)]IVaultExplorerNotification argNotification);


        //INotificationTransmiter members
        void TransmitToSubscribers([MarshalAs(UnmanagedType.Interface)]IVaultExplorerNotification argNotification);
        void SetNotificationManager([MarshalAs(UnmanagedType.Interface)]IVEN_Manager argNotificationManager);

        void SetCurrentVault([MarshalAs(UnmanagedType.Interface), In] IEDMS_Vault argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_Vault GetCurrentVault();
        void SetCurrentFolder([MarshalAs(UnmanagedType.Interface), In]IULB_Folder argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_Folder GetCurrentFolder();
        void SetContentTypeFilter([MarshalAs(UnmanagedType.BStr), In] string argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetContentTypeFilter();
        /// <summary>
        /// Both halves of this pair marshal the flag as a single byte, so a native implementation
        /// must use that same one-byte form.
        /// </summary>
        void SetAllowPlace([In][MarshalAs(UnmanagedType.I1)]bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetAllowPlace();

        /// <summary>
        /// TBrowseItemsOptionSet has no MarshalAs, so it crosses with the default marshaling for
        /// its type.
        /// </summary>
        TBrowseItemsOptionSet GetBrowseItemsOption();

        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_Item GetCurrentItem();
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_ItemRevision GetCurrentRevision();
        void ShowFolderAspect([MarshalAs(UnmanagedType.BStr), In] string argAspectName);        
        [return: MarshalAs(UnmanagedType.Interface)]
        IReleasedItemForm CreateReleasedItemForm(TReleasedItemFormType argFormType, [MarshalAs(UnmanagedType.Interface)]IEDMS_Vault argVault);
        /// <summary>
        /// Takes the same inputs as IModalActionFactory.CreateFolderModalAction and returns the
        /// IFolderModalAction declared with the modal actions.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IFolderModalAction CreateFolderModalAction(TFolderModalActionType argActionType, [MarshalAs(UnmanagedType.Interface)]IEDMS_Vault argVault, [MarshalAs(UnmanagedType.BStr), In] string argOriginalFolderGUID, [MarshalAs(UnmanagedType.Interface)]rt_basic.IInterfaceList argList);
        [return: MarshalAs(UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetCurrentItems();
        [return: MarshalAs(UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetCurrentItemRevisions();

    }
}
