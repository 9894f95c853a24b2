/*
 * Base COM contract for objects in the scene tree. Each object has a document, a parameter list,
 * one parent and indexed children, plus a local transform, a pivot point, a colour multiplier and
 * a visibility flag. Children are read one at a time by index against GetChildCount, or through
 * GetCollection, which takes a filter object and returns an iterator. AsPartItemDataModel gives a
 * part-item interface for the same object.
 */
using F3Dutils;
using RT_MBA.Types;
using System.Runtime.InteropServices;

namespace RT_MBA.DataModel;

[Guid("7F00A81F-50FA-40E8-840E-EBD5DE77E042")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_SceneObjectDataModel : IMBA_CoreObjectDataModel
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

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetVisible();

    /// <summary>
    /// The setters occupy the slots after all the getters. Because native callers bind by position,
    /// inserting a method anywhere above shifts every later slot.
    /// </summary>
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
}
