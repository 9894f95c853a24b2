using System;
using System.Runtime.InteropServices;

// Host types of Rt_PinInfo.Interfaces that the parts refer to; members are those the code calls.
namespace Rt_PinInfo.Interfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPinTableField
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFieldName();
        int GetFieldIndex();
    }

    /// <summary>
    /// The component infos of one pin-info document.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPinInfoDocument
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueId();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFileName();
        int GetDocumentId();
        IComponentInfo CreateComponentInfo([MarshalAs(UnmanagedType.BStr)] string argKey);
        IComponentInfo FindComponentInfo([MarshalAs(UnmanagedType.BStr)] string argKey);
        void RemoveComponentInfo([MarshalAs(UnmanagedType.BStr)] string argKey);
        int GetComponentInfoCount();
        IComponentInfo GetComponentInfo(int argIndex);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPinInfoServerDocument
    {
        IPinInfoDocument GetData();
    }

    /// <summary>
    /// The pin-info server (Consts.cFpgaPinMapperServerName) as other servers query it.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFpgaPinMapperServerModule
    {
        IPinInfoDocument GetDocumentDataByPath([MarshalAs(UnmanagedType.BStr)] string argPath);
        IPinInfoDocument GetDocumentDataByDocumentId(int argId);
    }

}
