using System.Runtime.InteropServices;

// Host types of RT_Catalog2 that the BOM repository refers to; members are those the code calls.
namespace RT_Catalog2
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPartCatalog2AsyncResult
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsSuccess();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetErrorMessage();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPartCatalog2AsyncCallback
    {
        void HandleCallback(IPartCatalog2AsyncResult argResult);
    }
}
