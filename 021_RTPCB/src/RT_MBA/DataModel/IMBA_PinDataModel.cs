/*
 * Defines the COM contract for a pin in the scene tree. It repeats every scene-object method in
 * the same order, then adds the pin's link to one pad, which can be read and replaced, and its ECO
 * properties. The interface is IUnknown-based, so native callers bind by vtable slot. .NET interop
 * also leaves inherited members out of a derived interface's vtable, which is why they are
 * redeclared here, and why this declaration order is the binary layout.
 */
using F3Dutils;
using RT_MBA.Types;
using System;
using System.Runtime.InteropServices;

namespace RT_MBA.DataModel;

[Guid("A1FC3C83-B777-4FB0-A6C1-DEED8F24179B")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_PinDataModel : IMBA_SceneObjectDataModel, IMBA_CoreObjectDataModel
{
    TMBAObjectKind GetObjectKind();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA_DocumentDataModel GetDocument();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA_ParameterList GetParameters();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA_SceneObjectDataModel GetParent();

    TMat4 GetTransform();

    TVec3 GetPivotPoint();

    TVec4 GetColorMult();

    /// <summary>
    /// Marshalled as a single byte, so native code sees 0 or 1 rather than a four-byte BOOL.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetVisible();

    void SetParent([In][MarshalAs(UnmanagedType.Interface)] IMBA_SceneObjectDataModel argValue);

    void SetTransform([In] TMat4 argValue);

    void SetPivotPoint([In] TVec3 argValue);

    void SetColorMult([In] TVec4 argValue);

    void SetVisible([In][MarshalAs(UnmanagedType.I1)] bool argValue);

    TMat4 GetAbsTransform();

    int GetChildCount();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA_SceneObjectDataModel GetChild(int argIndex);

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA_SceneObjectIterator GetCollection([In][MarshalAs(UnmanagedType.Interface)] IMBA_SceneObjectFilter argFilter);

    int AddChild([In][MarshalAs(UnmanagedType.Interface)] IMBA_SceneObjectDataModel argChild);

    int IndexOf([In][MarshalAs(UnmanagedType.Interface)] IMBA_SceneObjectDataModel argChild);

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA_PartItemDataModel AsPartItemDataModel();

    /// <summary>
    /// The pad and ECO slots come after all scene-object slots. New members belong at the end so
    /// that earlier slots keep their positions.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA_PadDataModel GetPad();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA_ECOProperties GetECOProperties();

    void SetPad([In][MarshalAs(UnmanagedType.Interface)] IMBA_PadDataModel argValue);
}
