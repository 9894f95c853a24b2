/*
 * Declares the COM contract for a native room object, called over IUnknown by vtable slot
 * position. The members marked new repeat those inherited from IDMObject so that they fill the
 * leading slots of this interface's own vtable. The room-specific name, scope expression, layer
 * and PCB handle setter come after them.
 */
#pragma warning disable 1591

namespace RT_Workspace
{
	using System;
	using System.Runtime.InteropServices;
	using rt_basic;

	/// <summary>
	/// The Guid is the interface ID the native side is queried for. InterfaceIsIUnknown binds each
	/// call to a vtable slot in declaration order, so inserting, removing or reordering any member
	/// below shifts every later slot onto the wrong native method.
	/// </summary>
	[Guid("8ADBBC24-288B-404E-BA45-F98D1F061D7E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
	public interface IRoom : IDMObject
	{
		/// <summary>
		/// Base members are redeclared with new because a COM interop interface does not carry its
		/// base interface's slots into its own vtable. They must stay first, in the native order.
		/// </summary>
		new IntPtr DM_ObjectAdress();

		[return: MarshalAs(UnmanagedType.Interface)]
		new IParameter DM_Parameters(Int32 argIndex);

		new Int32 DM_ParameterCount();

		/// <summary>
		/// UnmanagedType.I1 marshals the result as a one-byte boolean rather than the wider default
		/// boolean type.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		new Boolean DM_IsInferredObject();

		new Int32 DM_LocationX();

		new Int32 DM_LocationY();

		new Int32 DM_GeneralField();

		/// <summary>
		/// Strings cross the boundary as BSTRs, and the marshaler converts each returned native
		/// string and then frees it.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		new String DM_LocationString();

		[return: MarshalAs(UnmanagedType.BStr)]
		new String DM_LongDescriptorString();

		[return: MarshalAs(UnmanagedType.BStr)]
		new String DM_ShortDescriptorString();

		[return: MarshalAs(UnmanagedType.BStr)]
		new String DM_ObjectKindString();

		[return: MarshalAs(UnmanagedType.BStr)]
		new String DM_ObjectKindStringForCrossProbe();

		[return: MarshalAs(UnmanagedType.BStr)]
		new String DM_PrimaryCrossProbeString();

		[return: MarshalAs(UnmanagedType.BStr)]
		new String DM_SecondaryCrossProbeString();

		[return: MarshalAs(UnmanagedType.BStr)]
		new String DM_FullCrossProbeString();

		new Int32 DM_ImageIndex();

		[return: MarshalAs(UnmanagedType.Interface)]
		new IDocument DM_OwnerDocument();

		[return: MarshalAs(UnmanagedType.BStr)]
		new String DM_OwnerDocumentName();

		[return: MarshalAs(UnmanagedType.BStr)]
		new String DM_OwnerDocumentFullPath();

		new Int32 DM_CurrentSheetInstanceNumber();

		[return: MarshalAs(UnmanagedType.I1)]
		new Boolean DM_ValidForNavigation();

		new Int32 DM_NetIndex_Flat();

		new Int32 DM_NetIndex_Sheet();

		new Int32 DM_NetIndex_SubNet();

		new Int32 DM_SheetIndex_Logical();

		new Int32 DM_SheetIndex_Physical();

		new IntPtr DM_PCBObjectHandle();

		new IntPtr DM_SCHObjectHandle();

		[return: MarshalAs(UnmanagedType.BStr)]
		new String DM_PcbHandle();

		[return: MarshalAs(UnmanagedType.BStr)]
		new String DM_SchHandle();

		[return: MarshalAs(UnmanagedType.Interface)]
		new IVHDLEntity DM_VHDLEntity();

		[return: MarshalAs(UnmanagedType.Interface)]
		new Object DM_GetVCSProject();

		new void DM_SetVCSProject([In, MarshalAs(UnmanagedType.Interface)] Object argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		new Boolean DM_IsFormulaString([MarshalAs(UnmanagedType.BStr)] String argFormula);

		[return: MarshalAs(UnmanagedType.BStr)]
		new String DM_CalculateParameterValue([MarshalAs(UnmanagedType.Interface)] IParameter argParameter);

		new TWorkspaceObjectId DM_ObjectKind();

		new void DM_ParameterChangesClear();

		[return: MarshalAs(UnmanagedType.BStr)]
		new String DM_GetStringParameterValue([In, MarshalAs(UnmanagedType.BStr)] String argParameterName);

		[return: MarshalAs(UnmanagedType.Interface)]
		new IParameter DM_GetParameterByName([In, MarshalAs(UnmanagedType.BStr)] String argParameterName);

		new void DM_AddParameterBase([MarshalAs(UnmanagedType.BStr)] String argName, [MarshalAs(UnmanagedType.BStr)] String argValue);

		new void DM_DoCrossProbeBase();

		[return: MarshalAs(UnmanagedType.I1)]
		new Boolean DM_IsDDMObject();

		new TRect DM_BoundingRectangle();

		new TRect DM_BoundingRectangle_Full();

		new TRect DM_BoundingRectangle_Designator();

		new Int32 DM_LX();

		new Int32 DM_LY();

		new Int32 DM_HX();

		new Int32 DM_HY();

		/// <summary>
		/// Room-specific slots start here, after every redeclared base member, so any new room
		/// member belongs after DM_SetRoomPCBHandle.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		String DM_RoomName();

		[return: MarshalAs(UnmanagedType.BStr)]
		String DM_Scope1Expression();

		Int32 DM_Layer();

		/// <summary>
		/// The handle goes in as a COM interface pointer, unlike DM_PCBObjectHandle, which returns
		/// a raw IntPtr.
		/// </summary>
		void DM_SetRoomPCBHandle([MarshalAs(UnmanagedType.Interface)] Object argPCBRoomHandle);
	}
}
