using System.Runtime.InteropServices;
using RT_ClientServerInterface;

// Host types of the supply chain server (029) as the host and the plug-ins call them.
namespace RT_SupplyChain
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISupplyChainServer
    {
        ISupplyChainManager GetSupplyChainManager();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISupplyChainManager
    {
        IPartProvider GetPartProviderByGUID([MarshalAs(UnmanagedType.BStr)] string guid);

        int GetPartProvidersCount();

        IPartProvider GetPartProvider(int index);

        IPartProvider GetMelreRen();

        void SavePreferences();
    }

    public partial interface IPartProvider
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetEnabled();

        IOptionsPage GetOptionsPage();
    }
}
