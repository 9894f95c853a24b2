using System;
using System.Runtime.InteropServices;

// Host types of Rt_SystemDesign that the parts refer to; members are those the code calls.
namespace Rt_SystemDesign
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISelectableObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISystemDesignServerDrawingDocument
    {
    }
}

namespace Rt_SystemDesign.Interfaces
{
    /// <summary>The System Design server module as other servers see it: documents and their data by path or id.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISystemDesignServerModule
    {
        ISystemDesignServerDocument GetDocumentByPath(string path);
        ISdDocument GetDocumentDataByPath(string path);
        ISdDocument GetDocumentDataByDocumentId(int argId);
    }

    /// <summary>An open System Design document as other servers see it.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISystemDesignServerDocument
    {
        ISdDocument GetData();
    }
}
