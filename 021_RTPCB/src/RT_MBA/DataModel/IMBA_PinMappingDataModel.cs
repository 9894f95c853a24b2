/*
 * Ties one pin to its owning component, its net and a physical connection. The four getters come
 * before the four setters, and both groups list the four links in the same order. The base-object
 * methods are repeated first to keep the IUnknown vtable layout.
 */
using RT_MBA.Types;
using System.Runtime.InteropServices;

namespace RT_MBA.DataModel;

[Guid("406942E1-7998-44AB-8CA4-9CF8499D98DC")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_PinMappingDataModel : IMBA_CoreObjectDataModel
{
    TMBAObjectKind GetObjectKind();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA_DocumentDataModel GetDocument();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA_ParameterList GetParameters();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA_ComponentDataModel GetOwnerComponent();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA_PinDataModel GetPin();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA_NetDataModel GetNet();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA_PhysicalConnectionDataModel GetPhysicalConnection();

    /// <summary>
    /// The argument is marked In, so the reference passes to the callee only and nothing comes back
    /// through it.
    /// </summary>
    void SetOwnerComponent([In][MarshalAs(UnmanagedType.Interface)] IMBA_ComponentDataModel argValue);

    void SetPin([In][MarshalAs(UnmanagedType.Interface)] IMBA_PinDataModel argValue);

    void SetNet([In][MarshalAs(UnmanagedType.Interface)] IMBA_NetDataModel argValue);

    void SetPhysicalConnection([In][MarshalAs(UnmanagedType.Interface)] IMBA_PhysicalConnectionDataModel argValue);
}
