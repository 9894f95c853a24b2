/*
 * Declares the COM contract through which COM clients read and edit a board scene object: the
 * inherited core and scene-graph members, then layers, nets and net classes, each reached by a
 * count, an indexed getter and an Add method. The interface derives from IUnknown, so after the
 * three IUnknown slots each method takes a vtable slot in declaration order. Reordering, inserting
 * or removing a member shifts every later slot and breaks existing callers.
 */
using System;
using System.Runtime.InteropServices;
using RT_MBA.Types;
using RT_SystemDesign.ECO;
using F3Dutils;

namespace RT_MBA.DataModel
{
    /// <summary>
    /// The Guid is the IID that callers pass to QueryInterface; changing it stops existing binaries
    /// from obtaining this interface.
    /// </summary>
    [ComVisible(true)]
    [Guid("B98ACD95-49B7-48D0-B22F-232C32D426BC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMBA_BoardDataModel : IMBA_SceneObjectDataModel
    {

        // IMBA_CoreObjectDataModel Property Get Methods

        TMBAObjectKind GetObjectKind();

        /// <summary>
        /// UnmanagedType.Interface passes a COM interface pointer, so the caller receives a
        /// reference to the document object, not a copy of it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IMBA_DocumentDataModel GetDocument();

        [return: MarshalAs(UnmanagedType.Interface)]
        IMBA_ParameterList GetParameters();

        // IMBA_SceneObjectDataModel Property Get Methods

        [return: MarshalAs(UnmanagedType.Interface)]
        IMBA_SceneObjectDataModel GetParent();

        TMat4 GetTransform();

        TVec3 GetPivotPoint();

        TVec4 GetColorMult();

        /// <summary>
        /// I1 marshals the Boolean as a single byte instead of the default four-byte BOOL, so the
        /// unmanaged side must declare a one-byte bool for this return value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetVisible();

        void SetParent([In, MarshalAs(UnmanagedType.Interface)] IMBA_SceneObjectDataModel argValue);

        void SetTransform([In] TMat4 argValue);

        void SetPivotPoint([In] TVec3 argValue);

        void SetColorMult([In] TVec4 argValue);

        void SetVisible([In, MarshalAs(UnmanagedType.I1)] Boolean argValue);

        TMat4 GetAbsTransform();

        Int32 GetChildCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IMBA_SceneObjectDataModel GetChild(Int32 argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        IMBA_SceneObjectIterator GetCollection([In, MarshalAs(UnmanagedType.Interface)] IMBA_SceneObjectFilter argFilter);

        Int32 AddChild([In, MarshalAs(UnmanagedType.Interface)] IMBA_SceneObjectDataModel argChild);

        Int32 IndexOf([In, MarshalAs(UnmanagedType.Interface)] IMBA_SceneObjectDataModel argChild);

        [return: MarshalAs(UnmanagedType.Interface)]
        IMBA_PartItemDataModel AsPartItemDataModel();

        // IMBA_BoardDataModel Property Get Methods

        Int32 GetLayerCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IMBA_BoardLayerDataModel GetLayer(Int32 argIndex);

        Int32 GetNetCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IMBA_NetDataModel GetNet(Int32 argIndex);

        Int32 GetNetClassesCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IMBA_NetClassDataModel GetNetClass(Int32 argIndex);

        // IMBA_BoardDataModel Property Set Methods

        Int32 AddLayer([In, MarshalAs(UnmanagedType.Interface)] IMBA_BoardLayerDataModel argLayer);

        Int32 AddNet([In, MarshalAs(UnmanagedType.Interface)] IMBA_NetDataModel argNet);

        Int32 AddNetClass([In, MarshalAs(UnmanagedType.Interface)] IMBA_NetClassDataModel argNetClass);
    }
}
