/*
 * Declares the COM interface for a 3D body scene object: the shared core and scene-graph members,
 * followed by a getter and a setter for the body's mesh. The interface is IUnknown-based, so COM
 * clients bind to methods by vtable position. The redeclared base members must therefore stay
 * first and in the same order as in IMBA_CoreObjectDataModel and IMBA_SceneObjectDataModel, and
 * the mesh pair must stay last.
 */
using System;
using System.Runtime.InteropServices;
using RT_MBA.Types;
using RT_SystemDesign.ECO;
using F3Dutils;

namespace RT_MBA.DataModel
{
    /// <summary>
    /// Each data model interface carries its own IID, so QueryInterface can tell a body apart from
    /// other scene objects that expose the same base members.
    /// </summary>
    [ComVisible(true)]
    [Guid("BBC99287-18D6-432E-A7FB-D3D972F3756C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMBA_Body3DDataModel : IMBA_SceneObjectDataModel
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

        /// <summary>
        /// Returns an iterator object rather than an array, so the caller walks the objects the
        /// filter selects through a separate COM object instead of through GetChildCount and
        /// GetChild.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IMBA_SceneObjectIterator GetCollection([In, MarshalAs(UnmanagedType.Interface)] IMBA_SceneObjectFilter argFilter);

        Int32 AddChild([In, MarshalAs(UnmanagedType.Interface)] IMBA_SceneObjectDataModel argChild);

        Int32 IndexOf([In, MarshalAs(UnmanagedType.Interface)] IMBA_SceneObjectDataModel argChild);

        [return: MarshalAs(UnmanagedType.Interface)]
        IMBA_PartItemDataModel AsPartItemDataModel();

        // IMBA_Body3DDataModel Property Get Methods

        [return: MarshalAs(UnmanagedType.Interface)]
        IMBA_MeshDataModel GetMesh();

        // IMBA_Body3DDataModel Property Set Methods

        void SetMesh([In, MarshalAs(UnmanagedType.Interface)] IMBA_MeshDataModel argValue);
    }
}
