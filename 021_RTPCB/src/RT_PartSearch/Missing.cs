using System;
using System.Runtime.InteropServices;

// Host types of RT_PartSearch that the parts refer to; members are those the code calls.
namespace RT_PartSearch
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISupplierPartsCollection
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IManufacturerPart
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IManufacturerPartsCollection
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IComponentSupplierPartsDictionary
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IComponentManufacturerPartsDictionary
    {
    }

}
