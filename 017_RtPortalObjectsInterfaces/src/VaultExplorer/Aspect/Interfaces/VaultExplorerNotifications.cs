using System;
using System.Runtime.InteropServices;

// Host types of VaultExplorer.Aspect.Interfaces that the parts refer to; members are those the code calls.
namespace VaultExplorer.Aspect.Interfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("414638C1-780F-4CF3-8B05-3F4835D7CC81")]
    public interface IVaultExplorerNotification
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("05ED6F51-A778-488D-8712-CA6DC10238BC")]
    public interface INotificationTransmiter
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("EF6DCC3A-D8B1-460F-9245-7FAC6E240363")]
    public interface IVEN_Manager
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0DA6CD8D-C8ED-4E7D-B3BF-6EDB16E4735A")]
    public interface IReleasedItemForm_ModalAction_FactoriesAccessible
    {
    }

}
