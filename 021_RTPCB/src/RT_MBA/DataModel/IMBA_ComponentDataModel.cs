/*
 * Declares the COM interface for a component in the scene: the shared core and scene-graph
 * members, then its footprint, its PCB parameters and a list of pin mappings. The pin mapping list
 * is read by count and index and grown with AddPinMapping. COM clients reach every member by
 * vtable slot in declaration order, after the three IUnknown slots, so new members belong at the
 * end and existing ones must not move.
 */
using System;
using System.Runtime.InteropServices;
using RT_MBA.Types;
using RT_SystemDesign.ECO;
using F3Dutils;

namespace RT_MBA.DataModel
{
    [ComVisible(true)]
    [Guid("B5A369F2-A625-43EF-AFD8-569508E43F18")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMBA_ComponentDataModel : IMBA_SceneObjectDataModel
    {

        // IMBA_CoreObjectDataModel Property Get Methods

        TMBAObjectKind GetObjectKind();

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

        // IMBA_ComponentDataModel Property Get Methods

        [return: MarshalAs(UnmanagedType.Interface)]
        IMBA_FootprintDataModel GetFootprint();

        [return: MarshalAs(UnmanagedType.Interface)]
        IMBA_ComponentPCBParamsDataModel GetPCBParams();

        /// <summary>
        /// Pin mappings are exposed as a count plus an indexed getter rather than as a collection
        /// object, so they cross the COM boundary one interface pointer at a time.
        /// </summary>
        Int32 GetPinMappingCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IMBA_PinMappingDataModel GetPinMapping(Int32 argIndex);

        // IMBA_ComponentDataModel Property Set Methods

        void SetFootprint([In, MarshalAs(UnmanagedType.Interface)] IMBA_FootprintDataModel argValue);

        void SetPCBParams([In, MarshalAs(UnmanagedType.Interface)] IMBA_ComponentPCBParamsDataModel argValue);

        /// <summary>
        /// Unlike the two setters above, each of which replaces a single object, this call adds to
        /// the pin mapping list and returns an Int32 whose meaning the implementation defines.
        /// </summary>
        Int32 AddPinMapping([In, MarshalAs(UnmanagedType.Interface)] IMBA_PinMappingDataModel argPinMapping);
    }
}
