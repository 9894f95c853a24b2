using System;
using System.Runtime.InteropServices;

// Host types of Rt_PortalObjectsInterfaces that the parts refer to; members are those the code calls.
namespace Rt_PortalObjectsInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IResult_GetULB_DocumentEditRecords : IPRT_Result, IPortalObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IResult_GetULB_DocumentFolders : IPRT_Result, IPortalObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IResult_GetULB_DocumentRevisions : IPRT_Result, IPortalObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IResult_GetULB_Documents : IPRT_Result, IPortalObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IResult_GetULB_InventoryItems : IPRT_Result, IPortalObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IResult_GetULB_Locations : IPRT_Result, IPortalObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IResult_GetULB_ParameterKinds : IPRT_Result, IPortalObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IResult_GetULB_Permissions : IPRT_Result, IPortalObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IResult_GetULB_PhaseChanges : IPRT_Result, IPortalObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IResult_GetULB_PurchaseOrderItems : IPRT_Result, IPortalObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IResult_GetULB_PurchaseOrders : IPRT_Result, IPortalObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IResult_GetULB_QuoteItems : IPRT_Result, IPortalObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IResult_GetULB_Quotes : IPRT_Result, IPortalObject
    {
    }

}
