/*
 * Declares the COM interface for a board layer scene object: it repeats the core and scene-graph
 * members of its bases and adds only a get/set pair for an integer layer ID. The inherited members
 * are redeclared because a .NET COM interface does not carry its base interface's methods into its
 * own vtable. Keeping them first, and in the same order as in the bases, lets COM clients call a
 * layer through the same slots they use for any scene object.
 */
using System;
using System.Runtime.InteropServices;
using RT_MBA.Types;
using RT_SystemDesign.ECO;
using F3Dutils;

namespace RT_MBA.DataModel
{
    [ComVisible(true)]
    [Guid("01A8B157-9F0B-4011-9EAE-2224D38D4800")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMBA_BoardLayerDataModel : IMBA_SceneObjectDataModel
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

        /// <summary>
        /// [In] marks the matrix as input only, so the marshaller never copies changes back to the
        /// caller after the call.
        /// </summary>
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

        // IMBA_BoardLayerDataModel Property Get Methods

        Int32 GetLayerID();

        // IMBA_BoardLayerDataModel Property Set Methods

        void SetLayerID([In] Int32 argValue);
    }
}
