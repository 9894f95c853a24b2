using System;
using System.Runtime.InteropServices;

// Host types of RT_SupplyChain that the parts refer to; members are those the code calls.
namespace RT_SupplyChain
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDragDropSupplierParts
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public partial interface IPartProvider
    {
    }
}
