using System.Runtime.InteropServices;

// Host document interfaces a plug-in's documents implement (undo/redo commands, vault links of free binary documents); members are those the code calls.
namespace RT_ClientServerInterface
{
    /// <summary>The host's Undo/Redo menu items run the commands the document names.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("D9499747-F58B-40E1-BB9C-4214A14A7504")]
    public interface IUndoRedoSupport
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCommandName_Undo();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCommandName_Redo();
    }

    /// <summary>A document the host keeps as a binary file, linked to a vault item revision.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F9F37CFF-BBCA-4235-A85D-DC861C421130")]
    public interface IFreeBinaryDocument
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetVaultGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetItemGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRevisionGUID();
        void GetItems([In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argItems);
        void SetVaultGUID([In, MarshalAs(UnmanagedType.BStr)] string argVaultGUID);
        void SetItemGUID([In, MarshalAs(UnmanagedType.BStr)] string argItemGUID);
        void SetRevisionGUID([In, MarshalAs(UnmanagedType.BStr)] string argRevisionGUID);
        void SetItems([In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argItems);
    }
}

namespace RT_ClientServerInterface
{
    /// <summary>The layer stack editor tells the properties panel that its selection changed.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILsmSelectionChangedMessage : INotification
    {
    }

    /// <summary>The layer stack editor tells the properties panel that the selected entity changed.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILsmEntityChangedMessage : INotification
    {
    }
}
