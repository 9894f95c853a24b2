using System;
using System.Runtime.InteropServices;

// Host types of RT_MBA that the parts refer to; members are those the code calls.
namespace RT_MBA
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMBA_ServerDocument
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFileName();
        RT_MBA.Controller.IMBA_DocumentController GetState_Controller();
        RT_MBA.DataModel.IMBA_DocumentDataModel GetState_DataModel();
        int GetState_DocumentID();
        RT_ClientServerInterface.IServerDocumentView GetView(int argValue0);
        RT_ClientServerInterface.IServerDocumentView GetViewByName([MarshalAs(UnmanagedType.BStr)] string argEditorViewName);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMBA_ServerModule
    {
        RT_ClientServerInterface.ICommandLauncher GetCommandLauncher();
        RT_MBA.GeneralConfiguration.IMBA_GeneralConfiguration GetState_GlobalGeneralConfiguration();
        RT_MBA.ViewConfiguration.IMBA_ViewConfiguration GetState_GlobalViewConfiguration();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMultiboardAssemblyPanelFactory
    {
    }
}
