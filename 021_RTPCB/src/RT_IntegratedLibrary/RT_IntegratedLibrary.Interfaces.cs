using System;
using System.Runtime.InteropServices;

// Host types of RT_IntegratedLibrary that the parts refer to; members are those the code calls.
namespace RT_IntegratedLibrary
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IModelEditorSelectionListener
    {
        void PinSelectionChanged([MarshalAs(UnmanagedType.BStr)] string newSelectedPins);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IModelEditorSelectionManager
    {
        void RegisterSelectionListener([MarshalAs(UnmanagedType.Interface)] IModelEditorSelectionListener argListener, [MarshalAs(UnmanagedType.BStr)] string argId);
        void UnregisterSelectionListener([MarshalAs(UnmanagedType.Interface)] IModelEditorSelectionListener argListener);
        /// <summary>An editor (argId) changed its pin selection; the other registered listeners are told.</summary>
        void SetSelectedPins([MarshalAs(UnmanagedType.BStr)] string argId, [MarshalAs(UnmanagedType.BStr)] string argSelectedPins);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILibraryPartData
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILibraryDataReader
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool AdvancedSearchComponents([MarshalAs(UnmanagedType.BStr)] ref string argParameters, object argInterruptor, object argGetComponentInfo);
        int Count();
        RT_IntegratedLibrary.ILibraryLoadContext CreateLibraryLoadContext();
        [return: MarshalAs(UnmanagedType.I1)]
        bool ExportVFSFile([MarshalAs(UnmanagedType.BStr)] string argFilePath, [MarshalAs(UnmanagedType.BStr)] string argNewFilePath);
        RT_IntegratedLibrary.ILibraryData Get(int argI);
        RT_IntegratedLibrary.ILibraryComponentData GetComponentByDesignItemID([MarshalAs(UnmanagedType.BStr)] string argSourceLibraryName, [MarshalAs(UnmanagedType.BStr)] string argDatabaseTableName, [MarshalAs(UnmanagedType.BStr)] string argDesignItemId, [MarshalAs(UnmanagedType.I1)] bool argForceLoad);
        RT_IntegratedLibrary.ILibraryMetadata GetMetadataByGUID([MarshalAs(UnmanagedType.BStr)] string argValue0);
        RT_IntegratedLibrary.ILibraryMetadata GetMetadata(int argI);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsVFSFile([MarshalAs(UnmanagedType.BStr)] string argFilePath);
        RT_IntegratedLibrary.ILibraryData LoadLibraryWithContext([MarshalAs(UnmanagedType.BStr)] string argLibraryFilePath, RT_IntegratedLibrary.ILibraryLoadContext argLoadContext);
        void Refresh();
        RT_IntegratedLibrary.ILibraryData RegisterLibrary([MarshalAs(UnmanagedType.BStr)] string argValue0);
        rt_basic.IInterfaceList SearchComponentsEx([MarshalAs(UnmanagedType.BStr)] string argGuid, [MarshalAs(UnmanagedType.BStr)] string argEmpty, [MarshalAs(UnmanagedType.BStr)] string argReaparameters);
        void UnregisterLibrary([MarshalAs(UnmanagedType.BStr)] string argGuid);
        object At(int argIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetComponentSymbolExtParameters([MarshalAs(UnmanagedType.BStr)] string argLibraryGuid, [MarshalAs(UnmanagedType.BStr)] string argComponentGuid);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILibraryLoadContext
    {
        void Clear();
        void RegisterLibrary([MarshalAs(UnmanagedType.BStr)] string argLibraryFilePath);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILibraryServer
    {
        RT_IntegratedLibrary.ILibraryDataReader GetDataReader();
        object GetDragDropLibraryComponent([MarshalAs(UnmanagedType.BStr)] string argParameters, [MarshalAs(UnmanagedType.BStr)] string argDocumentKind);
        object GetDragDropVaultComponent([MarshalAs(UnmanagedType.BStr)] string argVaultGuid, [MarshalAs(UnmanagedType.BStr)] string argItemGuid, [MarshalAs(UnmanagedType.BStr)] string argItemHrid, [MarshalAs(UnmanagedType.BStr)] string argModelGuid, [MarshalAs(UnmanagedType.BStr)] string argModelName, [MarshalAs(UnmanagedType.BStr)] string argContentTypeGuid, [MarshalAs(UnmanagedType.BStr)] string argSymbolParameters, [MarshalAs(UnmanagedType.BStr)] string argFootprintParameters);
        RT_DragDrop2.IDragDropOfflineVaultComponent GetDragDropOfflineVaultComponent();
    }

    /// <summary>
    /// Creates the place objects (symbol/footprint from a library) that a drag-and-drop carries.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILibraryDocumentFactory
    {
        RT_DragDrop.IDragDropObject CreateIntegratedLibrarySchPlaceObject([MarshalAs(UnmanagedType.BStr)] string argLibraryGuid, int argObjectId, [MarshalAs(UnmanagedType.BStr)] string argParameters);
        RT_DragDrop.IDragDropObject CreateIntegratedLibraryPcbPlaceObject([MarshalAs(UnmanagedType.BStr)] string argLibraryGuid, int argObjectId, [MarshalAs(UnmanagedType.BStr)] string argParameters, int argLayer, double argPrecision);
        RT_DragDrop.IDragDropObject CreateSchLibPlaceObject([MarshalAs(UnmanagedType.BStr)] string argComponentGuid, int argObjectId, [MarshalAs(UnmanagedType.BStr)] string argParameters, double argPrecision);
        RT_DragDrop.IDragDropObject CreatePcbLibPlaceObject([MarshalAs(UnmanagedType.BStr)] string argComponentGuid, int argObjectId, [MarshalAs(UnmanagedType.BStr)] string argParameters, int argLayer, double argPrecision);
    }
}
