/*
 * Declares a COM interface, identified by a fixed GUID and derived directly from IUnknown, through
 * which managed code asks native code for IPCB_ColorID objects and reads or replaces a view
 * configuration object. The four GetColorID overloads take one of three inputs: a layer with an
 * object id, a layer with a special material, or four diffuse bytes. Each overload also takes a
 * hatch style, a border flag, four ColorOverride bytes and a filter logic object. Because the
 * interface is IUnknown-based, each method occupies a vtable slot in declaration order, so members
 * must not be reordered, inserted or removed.
 */
using System;
using System.Runtime.InteropServices;
using Basic;

namespace RT_PCB
{
	/// <summary>
	/// This GUID must match the native interface identifier, or QueryInterface for this type fails.
	/// </summary>
	[ComVisible(true)]
	[Guid("EACBFAF3-C7DF-45AC-801A-04459DB70A82")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPCB_GeometryMakerMaterialMap
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_ColorID GetColorID([In] TV7_Layer argLayer, TGeometryLayerType argGType, TObjectId argObjectId, TMaterialHatchStyle argHatching, [MarshalAs(UnmanagedType.I1)] bool argBordered, TDRCState argDRCState, byte argColorOverrideR, byte argColorOverrideG, byte argColorOverrideB, byte argColorOverrideA, [MarshalAs(UnmanagedType.Interface), In] IPCB_GeometryMakerLayerFilterLogic argFilterLogic);

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_ColorID GetColorID(byte argDiffuseR, byte argDiffuseG, byte argDiffuseB, byte argDiffuseA, TMaterialHatchStyle argHatching, [MarshalAs(UnmanagedType.I1)] bool argBordered, byte argColorOverrideR, byte argColorOverrideG, byte argColorOverrideB, byte argColorOverrideA, [MarshalAs(UnmanagedType.Interface), In] IPCB_GeometryMakerLayerFilterLogic argFilterLogic);

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_ColorID GetColorID([In] TV7_Layer argLayer, TGeometryLayerType argGType, TSpecialMaterials argSpecID, TMaterialHatchStyle argHatching, [MarshalAs(UnmanagedType.I1)] bool argBordered, TDRCState argDRCState, byte argColorOverrideR, byte argColorOverrideG, byte argColorOverrideB, byte argColorOverrideA, [MarshalAs(UnmanagedType.Interface), In] IPCB_GeometryMakerLayerFilterLogic argFilterLogic);

		[return: MarshalAs(UnmanagedType.Interface)]
		object GetState_ViewConfiguration();

		void SetState_ViewConfiguration([MarshalAs(UnmanagedType.Interface), In] object argValue);

		/// <summary>
		/// Takes the same parameters as the first overload plus two trailing one-byte booleans; it
		/// has its own vtable slot, so native code sees it as a separate method from the first
		/// overload.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_ColorID GetColorID([In] TV7_Layer argLayer, TGeometryLayerType argGType, TObjectId argObjectId, TMaterialHatchStyle argHatching, [MarshalAs(UnmanagedType.I1)] bool argBordered, TDRCState argDRCState, byte argColorOverrideR, byte argColorOverrideG, byte argColorOverrideB, byte argColorOverrideA, [MarshalAs(UnmanagedType.Interface), In] IPCB_GeometryMakerLayerFilterLogic argFilterLogic, [MarshalAs(UnmanagedType.I1)] bool argIsKeepout, [MarshalAs(UnmanagedType.I1)] bool argInDimension);

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_ColorID GetColorID([In] TV7_Layer argLayer, TGeometryLayerType argGType, TSpecialMaterials argSpecID, TMaterialHatchStyle argHatching, [MarshalAs(UnmanagedType.I1)] bool argBordered, TDRCState argDRCState, byte argColorOverrideR, byte argColorOverrideG, byte argColorOverrideB, byte argColorOverrideA, [MarshalAs(UnmanagedType.Interface), In] IPCB_GeometryMakerLayerFilterLogic argFilterLogic, [MarshalAs(UnmanagedType.I1)] bool argIsKeepout);
	}
}
