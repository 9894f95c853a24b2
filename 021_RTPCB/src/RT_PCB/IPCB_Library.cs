/*
 * Declares the COM binding for a native footprint library document. It gives access to the
 * library's footprints by current selection, name or index, and lets callers create, register, add
 * and remove them. It also hands out iterator and loader/saver helper objects through paired
 * create and destroy calls, and gets and sets the library's GUID-valued settings. Calls are
 * dispatched through an IUnknown vtable in declaration order.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// There is no base interface, so the first member below takes the first slot after IUnknown's
    /// three. Reordering any member changes which native method each call reaches.
    /// </summary>
    [ComVisible(true)]
    [Guid("5473B29F-421B-4F73-AF00-53C80A8BA096")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_Library
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LibComponent GetState_CurrentComponent();
        void SetState_CurrentComponent([In, MarshalAs(UnmanagedType.Interface)] IPCB_LibComponent argComponent);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();
        /// <summary>
        /// Registration results come back as one-byte bools.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool RegisterComponent([MarshalAs(UnmanagedType.Interface)] IPCB_LibComponent argComponent);
        [return: MarshalAs(UnmanagedType.I1)]
        bool DeRegisterComponent([MarshalAs(UnmanagedType.Interface)] IPCB_LibComponent argComponent);
        string GetUniqueCompName([In] string argTestCompName);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LibComponent CreateNewComponent();
        /// <summary>
        /// The component is passed by ref and marshalled in both directions, so the caller's
        /// variable may be replaced by the native side.
        /// </summary>
        void RemoveComponent([MarshalAs(UnmanagedType.Interface)]ref IPCB_LibComponent argComponent);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LibComponent GetComponentByName([In] string argCompName);
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetBoardToComponentByName([In] string argCompName);
        void Navigate_FirstComponent();
        void SetCurrentComponentReference(int argX, int argY);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LibraryIterator LibraryIterator_Create();
        /// <summary>
        /// The destroy call takes the iterator by ref, so the caller's variable is rewritten with
        /// whatever pointer the native side leaves after destroying it.
        /// </summary>
        void LibraryIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref IPCB_LibraryIterator argIterator);
        void SplitIntoComponents([MarshalAs(UnmanagedType.BStr), In] string argOutputDirectoryPath, [MarshalAs(UnmanagedType.I1)] bool argOverwriteExistingFile, [MarshalAs(UnmanagedType.I1)] bool argRemoveBadCharactersFromName);
        /// <summary>
        /// argErrorMsg is an in/out BSTR. The native side can replace the string, and the caller
        /// reads the message from the same variable after the call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool LinkDocumentToReleaseVault([MarshalAs(UnmanagedType.BStr)]string argParameters, [MarshalAs(UnmanagedType.BStr)]ref string argErrorMsg);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ReleaseDocument([MarshalAs(UnmanagedType.BStr)]string argParameters, [MarshalAs(UnmanagedType.BStr)]ref string argErrorMsg);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LibraryLoaderSaver LibraryLoaderSaver_Create();
        void LibraryLoaderSaver_Destroy([MarshalAs(UnmanagedType.Interface)] ref IPCB_LibraryLoaderSaver argLoaderSaver);
        /// <summary>
        /// Indexed access pairs with ComponentCount; the native library defines the valid index
        /// range.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LibComponent GetComponent(int argI);
        int ComponentCount();
        /// <summary>
        /// The name goes in as a read-only BSTR, and the new footprint comes back as an interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LibComponent AddComponent([MarshalAs(UnmanagedType.BStr), In] string argName);
        void RefreshView();
        string GetState_VaultGUID();
        void SetState_VaultGUID(string argValue);
        string GetState_FolderGUID();
        void SetState_FolderGUID(string argValue);
        string GetState_LifeCycleDefinitionGUID();
        void SetState_LifeCycleDefinitionGUID(string argValue);
        string GetState_RevisionNamingSchemeGUID();
        void SetState_RevisionNamingSchemeGUID(string argValue);
        IntPtr I_ObjectAddress();
        [return: MarshalAs(UnmanagedType.I1)]
        bool HasServerDocument();
        int GetState_LibraryID();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_ComponentUpdateOptions GlobalComponentUpdateOptions();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSingleComponentMode();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSimpleDesignMode();
        void Navigate_Component([MarshalAs(UnmanagedType.BStr)]string argComponentName);
    }
}
