using System;
using System.Runtime.InteropServices;

// Host types of RT_IntegratedLibrary that the parts refer to; members are those the code calls.
namespace RT_IntegratedLibrary
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IModelEditorSelectionListener
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IModelEditorSelectionManager
    {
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
        bool AdvancedSearchComponents([MarshalAs(UnmanagedType.BStr)] ref string argParameters, RT_IntegratedLibrary.IInterruptor argInterruptor, object argGetComponentInfo);
        int Count();
        RT_IntegratedLibrary.ILibraryLoadContext CreateLibraryLoadContext();
        [return: MarshalAs(UnmanagedType.I1)]
        bool ExportVFSFile([MarshalAs(UnmanagedType.BStr)] string argFilePath, [MarshalAs(UnmanagedType.BStr)] string argNewFilePath);
        RT_IntegratedLibrary.ILibraryData Get(int argI);
        RT_IntegratedLibrary.ILibraryComponentData GetComponentByDesignItemID([MarshalAs(UnmanagedType.BStr)] string argSourceLibraryName, [MarshalAs(UnmanagedType.BStr)] string argDatabaseTableName, [MarshalAs(UnmanagedType.BStr)] string argDesignItemId, [MarshalAs(UnmanagedType.I1)] bool argForceLoad);
        RT_IntegratedLibrary.ILibraryMetadata GetMetadataByGUID([MarshalAs(UnmanagedType.BStr)] string argValue0);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsVFSFile([MarshalAs(UnmanagedType.BStr)] string argFilePath);
        RT_IntegratedLibrary.ILibraryData LoadLibraryWithContext([MarshalAs(UnmanagedType.BStr)] string argLibraryFilePath, RT_IntegratedLibrary.ILibraryLoadContext argLoadContext);
        void Refresh();
        RT_IntegratedLibrary.ILibraryData RegisterLibrary([MarshalAs(UnmanagedType.BStr)] string argValue0);
        rt_basic.IInterfaceList SearchComponentsEx([MarshalAs(UnmanagedType.BStr)] string argGuid, [MarshalAs(UnmanagedType.BStr)] string argEmpty, [MarshalAs(UnmanagedType.BStr)] string argReaparameters);
        void UnregisterLibrary([MarshalAs(UnmanagedType.BStr)] string argGuid);
        object At(int argIndex);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInterruptor
    {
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
    }
}
