/*
 * Wraps a 3D mesh object from RT_Mesh3D as a core document data model. The core members come
 * first, followed by a getter and setter for the mesh, which is passed as a COM interface pointer.
 */
namespace RT_MBA.DataModel;

using System;
using System.Runtime.InteropServices;
using RT_Mesh3D;

[Guid("68C42085-2BB9-416F-8CA6-973B2E2168CC")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_MeshDataModel : IMBA_CoreObjectDataModel
{
  //RO
  RT_MBA.Types.TMBAObjectKind GetObjectKind();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_DocumentDataModel GetDocument();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_ParameterList GetParameters();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMesh3D GetMesh3D();
  //WO
  void SetMesh3D([In, MarshalAs (UnmanagedType.Interface)] IMesh3D argValue);
}
