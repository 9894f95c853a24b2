/*
 * Declares the COM contract a caller uses to assemble a document model piece by piece and then
 * obtain it with Build. Each Add method takes a data model object and, where that object belongs
 * under something else, the Guid of that owner. Relations are therefore given by identifier rather
 * than by object reference. Build is the only member that returns a value. The interface derives
 * from IUnknown only, so callers bind to its methods by vtable slot, and the order of declarations
 * here is part of the contract.
 */
namespace RT_MBA.DataModel;

using System;
using System.Runtime.InteropServices;
using RT_MBA.Types;
using F3Dutils;
using RT_Mesh3D;


/// <summary>
/// The Guid fixes the interface identifier that unmanaged callers query for, so changing it or
/// reordering the methods below breaks existing binary clients.
/// </summary>
[Guid("6026E5B0-0A78-4C1E-867D-9F48673ECCA8")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_DocumentDataModelBuilder
{
  void AddSceneRoot ([In, MarshalAs (UnmanagedType.Interface)] IMBA_SceneObjectDataModel argSceneRoot);
  void AddSceneObject([In, MarshalAs (UnmanagedType.Interface)] IMBA_SceneObjectDataModel argSceneObject,
                      [In] Guid argParentUID);
  void AddPartItem([In, MarshalAs (UnmanagedType.Interface)] IMBA_PartItemDataModel argPartItem,
                   [In] Guid argParentPartUID);
  void AddBoard([In, MarshalAs (UnmanagedType.Interface)] IMBA_BoardDataModel argBoard,
                [In] Guid argPCBPartUID);
  /// <summary>
  /// A net can be attached to a board here and to a net class through AddNetToNetClass, and each
  /// call names its target by Guid.
  /// </summary>
  void AddNetToBoard([In, MarshalAs (UnmanagedType.Interface)] IMBA_NetDataModel argNet,
                     [In] Guid argBoardUID);
  void AddNetToNetClass([In, MarshalAs (UnmanagedType.Interface)] IMBA_NetDataModel argNet,
                        [In] Guid argNetClassUID);
  void AddNetClass([In, MarshalAs (UnmanagedType.Interface)] IMBA_NetClassDataModel argNetClass,
                   [In] Guid argBoardUID);
  void AddConnection([In, MarshalAs (UnmanagedType.Interface)] IMBA_ConnectionDataModel argConnection);
  void AddConnectionToPart([In, MarshalAs (UnmanagedType.Interface)] IMBA_ConnectionDataModel argConnection,
                           Guid argPartUID);
  void AddPhysicalConnection([In, MarshalAs (UnmanagedType.Interface)] IMBA_PhysicalConnectionDataModel argPhysicalConnection,
                             [In] Guid argParentConnectionUID);
  /// <summary>
  /// Unlike the other Add methods, this one passes no model object: every part of the pin mapping,
  /// including its own identifier, is given as a Guid.
  /// </summary>
  void AddPinMapping([In] Guid argPinMappingUID,
                     [In] Guid argOwnerComponentUID,
                     [In] Guid argPinUID,
                     [In] Guid argNetUID,
                     [In] Guid argPhysicalConnectionUID);
  void AddBoardLayer([In, MarshalAs (UnmanagedType.Interface)] IMBA_BoardLayerDataModel argBoardLayer,
                     [In] Guid argBoardUID);
  /// <summary>
  /// A component takes two references, its parent and its footprint, both by Guid.
  /// </summary>
  void AddComponent([In, MarshalAs (UnmanagedType.Interface)] IMBA_ComponentDataModel argComponent,
                    [In] Guid argParentUID,
                    [In] Guid argFootprintUID);
  void AddPinToFootprint([In, MarshalAs (UnmanagedType.Interface)] IMBA_PinDataModel argPin,
                         [In] Guid argFootprintUID);
  void AddPad([In, MarshalAs (UnmanagedType.Interface)] IMBA_PadDataModel argPad,
              [In] Guid argPinUID);
  void AddBody3D([In, MarshalAs (UnmanagedType.Interface)] IMBA_Body3DDataModel argBody3D,
                 [In] Guid argParentUID,
                 [In] Guid argMeshUID);
  void AddFootprint([In, MarshalAs (UnmanagedType.Interface)] IMBA_FootprintDataModel argFootprint);
  void AddMesh([In, MarshalAs (UnmanagedType.Interface)] IMBA_MeshDataModel argMesh);
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_DocumentDataModel Build();
}
