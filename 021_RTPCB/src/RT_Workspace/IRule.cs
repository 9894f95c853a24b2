/*
 * Declares the COM contract for a native design rule object, called over IUnknown in vtable slot
 * order. The members marked new repeat those inherited from IDMObject so that they take the
 * leading slots. The getters after them return the rule kind, two scope expressions, width and via
 * limits, via style, topology and priority. They also return per-layer routing values and the
 * rule's attribute, description, name and ID strings. Each member is a direct call into the native
 * object and keeps no managed state.
 */
#pragma warning disable 1591

namespace RT_Workspace
{
	using System;
	using System.Runtime.InteropServices;
	using rt_basic;

	/// <summary>
	/// The Guid is the interface ID the native object is queried for. Because InterfaceIsIUnknown
	/// dispatches by slot order, adding, removing or reordering a member anywhere below misroutes
	/// every call after it.
	/// </summary>
	[Guid("19D7A1D6-DF8E-4AB5-9391-6677ED4A292A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
	public interface IRule : IDMObject
	{
		/// <summary>
		/// The base members are redeclared with new because an interop interface's vtable does not
		/// include its base's slots. Their order here must match the native layout.
		/// </summary>
		new IntPtr DM_ObjectAdress();

		[return: MarshalAs(UnmanagedType.Interface)]
		new IParameter DM_Parameters(Int32 argIndex);

		new Int32 DM_ParameterCount();

		[return: MarshalAs(UnmanagedType.I1)]
		new Boolean DM_IsInferredObject();

		new Int32 DM_LocationX();

		new Int32 DM_LocationY();

		new Int32 DM_GeneralField();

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

		/// <summary>
		/// Rule-specific slots begin here, after the redeclared base members, and they must keep
		/// this exact order.
		/// </summary>
		Int32 DM_RuleKind();

		[return: MarshalAs(UnmanagedType.BStr)]
		String DM_Scope1Expression();

		[return: MarshalAs(UnmanagedType.BStr)]
		String DM_Scope2Expression();

		/// <summary>
		/// Each size comes back as a raw Int32, and this declaration applies no unit conversion.
		/// </summary>
		Int32 DM_MaxWidth();

		Int32 DM_MinWidth();

		Int32 DM_PreferedWidth();

		Int32 DM_ViaHole();

		Int32 DM_ViaWidth();

		Int32 DM_MinViaHole();

		Int32 DM_MaxViaHole();

		Int32 DM_MinViaWidth();

		Int32 DM_MaxViaWidth();

		Int32 DM_ViaStyle();

		Int32 DM_Topology();

		Int32 DM_Priority();

		/// <summary>
		/// Takes a layer index and returns one Int32 for that layer, so callers query the layers
		/// one call at a time.
		/// </summary>
		Int32 DM_RoutingLayers(Int32 argIndexLayer);

		[return: MarshalAs(UnmanagedType.BStr)]
		String DM_Attributes();

		[return: MarshalAs(UnmanagedType.BStr)]
		String DM_Description();

		[return: MarshalAs(UnmanagedType.BStr)]
		String DM_RuleName();

		/// <summary>
		/// This is the last slot of the interface, so any new member must be added after it.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		String DM_UniqueId();
	}
}
