/*
 * Declares the COM contracts for modal vault actions: a base IModalAction, its folder and item
 * specializations, browse-specific actions built on those, a folder selection callback and a
 * factory that creates folder actions. An action is primed with GUID strings through
 * SetState_Vault, reports its current vault, folder, item and revision through getters, and
 * exposes ValidateInput, PerformAction, Execute and CanExecute, whose order of use is left to
 * callers and implementations. A caller that wants to react to folder changes registers an
 * IFolderSelectionHandler through SetOnFolderSelectionChange. Every derived interface repeats the
 * full base member list in the same order, because COM interop lays out only an interface's own
 * declared members in its vtable.
 */
using System;
using System.Runtime.InteropServices;
using RT_CommonInterfaces;
using Rt_EDMS;
using VaultExplorer.Aspect.Interfaces;

namespace VaultExplorer.ModalActions.Interfaces
{
    /// <summary>
    /// The Guid is the interface ID that clients query for, so it must stay fixed once clients are
    /// built against it.
    /// </summary>
    [ComVisible(true),
    System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("4B00A5FD-3170-4EBC-8C93-092D77B3EAE2")]
    public interface IFolderSelectionHandler
    {
        /// <summary>
        /// Receives the same three objects as IFolderAspectView.SetState, namely vault, folder and
        /// async context, all passed as interface pointers.
        /// </summary>
        void HandleEvent([MarshalAs(UnmanagedType.Interface)] IEDMS_Vault argVault, [MarshalAs(UnmanagedType.Interface)] IULB_Folder argFolder, [MarshalAs(UnmanagedType.Interface)]IEDM_AsyncContext argParameters);
    }
    /// <summary>
    /// Base contract, derived from IUnknown only, so the slot order declared here is the layout
    /// that every caller relies on.
    /// </summary>
    [ComVisible(true),
    System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("63D3800B-5A45-4CC7-8BA6-B584E2D4CEDC")]
    public interface IModalAction
    {
        /// <summary>
        /// Unlike the GUID getters that follow, this returns the folder itself as an interface
        /// pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_Folder GetCurrentFolder();
        
        /// <summary>
        /// The GUIDs and the revision HRID come back as BSTR strings, so under COM rules an
        /// unmanaged caller owns and must free each returned string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentVaultGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentFolderGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentItemGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentItemRevisionGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentItemRevisionHRID();

        /// <summary>
        /// This getter and setter hold a single handler; the signature has no way to register more
        /// than one.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IFolderSelectionHandler GetOnFolderSelectionChange();
        void SetOnFolderSelectionChange([MarshalAs(UnmanagedType.Interface)]IFolderSelectionHandler argValue);


        /// <summary>
        /// TModalActionResult has no MarshalAs, so it crosses with the default marshaling for its
        /// type in both directions.
        /// </summary>
        TModalActionResult GetModalActionResult();
        void SetModalActionResult(TModalActionResult argValue);


        /// <summary>
        /// All four bool results cross as one byte, so a native implementation that returns a
        /// four-byte BOOL would be read wrongly.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ValidateInput();
        [return: MarshalAs(UnmanagedType.I1)]
        bool PerformAction();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Execute();

        [return: MarshalAs(UnmanagedType.I1)]
        bool CanExecute();

        void SetState_Vault([In, MarshalAs(UnmanagedType.BStr)]string argVaultGUID, [In, MarshalAs(UnmanagedType.BStr)]string argFolderToFocusGUID, [In, MarshalAs(UnmanagedType.BStr)]string argItemGUID, [In, MarshalAs(UnmanagedType.BStr)]string argRevisionGUID);

        /// <summary>
        /// Both methods return void and take the IStrings by value, so GUIDs can reach the caller
        /// only through the object the caller passes in.
        /// </summary>
        void GetCurrentItemGUIDs([MarshalAs(UnmanagedType.Interface)] IStrings argItemGUIDs);
        void GetCurrentItemRevisionGUIDs([MarshalAs(UnmanagedType.Interface)] IStrings argItemRevisionGUIDs);

    }
    /// <summary>
    /// Redeclares every IModalAction member in the same order so that its own vtable carries them;
    /// any new member must go after these to keep the earlier slots unchanged.
    /// </summary>
    [ComVisible(true),
    System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("E217940A-9B5D-4D50-9D58-F510461EA16E")]
    public interface IFolderModalAction : IModalAction
    {
        /// <summary>
        /// Repeating this first keeps GetCurrentFolder at slot 3, counting from 0 after IUnknown's
        /// three methods, exactly as in IModalAction.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_Folder GetCurrentFolder();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentVaultGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentFolderGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentItemGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentItemRevisionGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentItemRevisionHRID();

        [return: MarshalAs(UnmanagedType.Interface)]
        IFolderSelectionHandler GetOnFolderSelectionChange();
        void SetOnFolderSelectionChange([MarshalAs(UnmanagedType.Interface)]IFolderSelectionHandler argValue);

        TModalActionResult GetModalActionResult();
        void SetModalActionResult(TModalActionResult argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ValidateInput();
        [return: MarshalAs(UnmanagedType.I1)]
        bool PerformAction();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Execute();

        [return: MarshalAs(UnmanagedType.I1)]
        bool CanExecute();

        void SetState_Vault([In, MarshalAs(UnmanagedType.BStr)]string argVaultGUID, [In, MarshalAs(UnmanagedType.BStr)]string argFolderToFocusGUID, [In, MarshalAs(UnmanagedType.BStr)]string argItemGUID, [In, MarshalAs(UnmanagedType.BStr)]string argRevisionGUID);

        void GetCurrentItemGUIDs([MarshalAs(UnmanagedType.Interface)] IStrings argItemGUIDs);
        void GetCurrentItemRevisionGUIDs([MarshalAs(UnmanagedType.Interface)] IStrings argItemRevisionGUIDs);

    }
    /// <summary>
    /// Item-side counterpart of IFolderModalAction with the identical member order; it is told
    /// apart only by its interface ID.
    /// </summary>
    [ComVisible(true),
    System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("4845DFB9-C183-4690-B0C8-90745FE96998")]
    public interface IItemModalAction : IModalAction
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_Folder GetCurrentFolder();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentVaultGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentFolderGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentItemGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentItemRevisionGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentItemRevisionHRID();

        [return: MarshalAs(UnmanagedType.Interface)]
        IFolderSelectionHandler GetOnFolderSelectionChange();
        void SetOnFolderSelectionChange([MarshalAs(UnmanagedType.Interface)]IFolderSelectionHandler argValue);

        TModalActionResult GetModalActionResult();
        void SetModalActionResult(TModalActionResult argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ValidateInput();
        [return: MarshalAs(UnmanagedType.I1)]
        bool PerformAction();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Execute();

        [return: MarshalAs(UnmanagedType.I1)]
        bool CanExecute();

        void SetState_Vault([In, MarshalAs(UnmanagedType.BStr)]string argVaultGUID, [In, MarshalAs(UnmanagedType.BStr)]string argFolderToFocusGUID, [In, MarshalAs(UnmanagedType.BStr)]string argItemGUID, [In, MarshalAs(UnmanagedType.BStr)]string argRevisionGUID);

        void GetCurrentItemGUIDs([MarshalAs(UnmanagedType.Interface)] IStrings argItemGUIDs);
        void GetCurrentItemRevisionGUIDs([MarshalAs(UnmanagedType.Interface)] IStrings argItemRevisionGUIDs);

    }

    /// <summary>
    /// Derives from IFolderModalAction and again repeats the whole list, so its vtable matches the
    /// base layout slot for slot.
    /// </summary>
    [ComVisible(true),
    System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("553F0CA1-89D0-41A6-A69D-BF9E87D1DD53")]
    public interface IModalActionBrowseEditFolder : IFolderModalAction
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_Folder GetCurrentFolder();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentVaultGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentFolderGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentItemGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentItemRevisionGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentItemRevisionHRID();

        [return: MarshalAs(UnmanagedType.Interface)]
        IFolderSelectionHandler GetOnFolderSelectionChange();
        void SetOnFolderSelectionChange([MarshalAs(UnmanagedType.Interface)]IFolderSelectionHandler argValue);

        TModalActionResult GetModalActionResult();
        void SetModalActionResult(TModalActionResult argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ValidateInput();
        [return: MarshalAs(UnmanagedType.I1)]
        bool PerformAction();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Execute();

        [return: MarshalAs(UnmanagedType.I1)]
        bool CanExecute();

        void SetState_Vault([In, MarshalAs(UnmanagedType.BStr)]string argVaultGUID, [In, MarshalAs(UnmanagedType.BStr)]string argFolderToFocusGUID, [In, MarshalAs(UnmanagedType.BStr)]string argItemGUID, [In, MarshalAs(UnmanagedType.BStr)]string argRevisionGUID);

        void GetCurrentItemGUIDs([MarshalAs(UnmanagedType.Interface)] IStrings argItemGUIDs);
        void GetCurrentItemRevisionGUIDs([MarshalAs(UnmanagedType.Interface)] IStrings argItemRevisionGUIDs);

    }


    /// <summary>
    /// Built on IItemModalAction, with the full base list followed by one extra method.
    /// </summary>
    [ComVisible(true),
    System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("6C92B015-344F-44D9-9759-90ED9562B6FE")]
    public interface IModalActionBrowseReleasedItems : IItemModalAction
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_Folder GetCurrentFolder();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentVaultGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentFolderGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentItemGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentItemRevisionGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentItemRevisionHRID();

        [return: MarshalAs(UnmanagedType.Interface)]
        IFolderSelectionHandler GetOnFolderSelectionChange();
        void SetOnFolderSelectionChange([MarshalAs(UnmanagedType.Interface)]IFolderSelectionHandler argValue);

        TModalActionResult GetModalActionResult();
        void SetModalActionResult(TModalActionResult argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ValidateInput();
        [return: MarshalAs(UnmanagedType.I1)]
        bool PerformAction();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Execute();

        [return: MarshalAs(UnmanagedType.I1)]
        bool CanExecute();

        void SetState_Vault([In, MarshalAs(UnmanagedType.BStr)]string argVaultGUID, [In, MarshalAs(UnmanagedType.BStr)]string argFolderToFocusGUID, [In, MarshalAs(UnmanagedType.BStr)]string argItemGUID, [In, MarshalAs(UnmanagedType.BStr)]string argRevisionGUID);

        void GetCurrentItemGUIDs([MarshalAs(UnmanagedType.Interface)] IStrings argItemGUIDs);
        void GetCurrentItemRevisionGUIDs([MarshalAs(UnmanagedType.Interface)] IStrings argItemRevisionGUIDs);

        /// <summary>
        /// Declared after all the repeated base members, so it takes the final slot of this
        /// interface's vtable; removing or moving it changes the layout callers expect.
        /// </summary>
        void DoNotUse_GetBrowseItemsOption_0();

    }
    /// <summary>
    /// Carries the same member list as IModalActionBrowseReleasedItems, including the trailing
    /// extra method, in the same order.
    /// </summary>
    [ComVisible(true),
    System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("6C92B015-344F-44D9-9759-90ED9562B6FE")]
    public interface IModalActionBrowseReleasedItemsSimple : IItemModalAction
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_Folder GetCurrentFolder();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentVaultGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentFolderGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentItemGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentItemRevisionGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentItemRevisionHRID();

        [return: MarshalAs(UnmanagedType.Interface)]
        IFolderSelectionHandler GetOnFolderSelectionChange();
        void SetOnFolderSelectionChange([MarshalAs(UnmanagedType.Interface)]IFolderSelectionHandler argValue);

        TModalActionResult GetModalActionResult();
        void SetModalActionResult(TModalActionResult argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ValidateInput();
        [return: MarshalAs(UnmanagedType.I1)]
        bool PerformAction();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Execute();

        [return: MarshalAs(UnmanagedType.I1)]
        bool CanExecute();

        void SetState_Vault([In, MarshalAs(UnmanagedType.BStr)]string argVaultGUID, [In, MarshalAs(UnmanagedType.BStr)]string argFolderToFocusGUID, [In, MarshalAs(UnmanagedType.BStr)]string argItemGUID, [In, MarshalAs(UnmanagedType.BStr)]string argRevisionGUID);

        void GetCurrentItemGUIDs([MarshalAs(UnmanagedType.Interface)] IStrings argItemGUIDs);
        void GetCurrentItemRevisionGUIDs([MarshalAs(UnmanagedType.Interface)] IStrings argItemRevisionGUIDs);

        void DoNotUse_GetBrowseItemsOption_0();

    }
    /// <summary>
    /// Factory contract with a single creation method.
    /// </summary>
    [ComVisible(true),
    System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("C13D750D-30CD-45D7-9E88-123B321D3ACA")]
    public interface IModalActionFactory
    {
        /// <summary>
        /// Takes the action type, the vault, a folder GUID as a BSTR and an interface list, and
        /// returns the new action as an interface pointer that the caller then drives through the
        /// IModalAction members.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IFolderModalAction CreateFolderModalAction(TFolderModalActionType argActionType, [MarshalAs(UnmanagedType.Interface)]IEDMS_Vault argVault, [MarshalAs(UnmanagedType.BStr)] string argOriginalFolderGUID, [MarshalAs(UnmanagedType.Interface)]rt_basic.IInterfaceList argList);
    }
}
