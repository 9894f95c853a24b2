/*
 * Declares the COM interface to a named parameter attached to a design object, called through
 * IUnknown vtable slots in declaration order. The body first repeats the IDMObject members so
 * their slots line up. It then adds the parameter's own members: name, configuration name, kind,
 * value, raw text, unique id, description, new name and new value, formula-calculation flag,
 * original owner, visibility, virtual flag and library and database synchronization permissions.
 * IParameter extends IDMObject, so the interface also declares DM_Parameters and
 * DM_ParameterCount, which return further IParameter objects.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;


namespace RT_Workspace
{
	/// <summary>
	/// The interface identifier used by QueryInterface; a native object must answer to it for the
	/// cast to this type to succeed.
	/// </summary>
	[Guid("7EB6A700-76DB-4EEA-AD58-43A898BC0631"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IParameter : IDMObject
	{
		/// <summary>
		/// IDMObject members, repeated in order because interop assigns no vtable slots to
		/// inherited members of an IUnknown interface.
		/// </summary>
		IntPtr DM_ObjectAdress();

		[return: MarshalAs(UnmanagedType.Interface)]
		IParameter DM_Parameters(int argIndex);

		int DM_ParameterCount();

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_IsInferredObject();

		int DM_LocationX();

		int DM_LocationY();

		int DM_GeneralField();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_LocationString();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_LongDescriptorString();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_ShortDescriptorString();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_ObjectKindString();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_ObjectKindStringForCrossProbe();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_PrimaryCrossProbeString();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_SecondaryCrossProbeString();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_FullCrossProbeString();

		int DM_ImageIndex();

		[return: MarshalAs(UnmanagedType.Interface)]
		IDocument DM_OwnerDocument();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_OwnerDocumentName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_OwnerDocumentFullPath();

		int DM_CurrentSheetInstanceNumber();

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_ValidForNavigation();

		int DM_NetIndex_Flat();

		int DM_NetIndex_Sheet();

		int DM_NetIndex_SubNet();

		int DM_SheetIndex_Logical();

		int DM_SheetIndex_Physical();

		IntPtr DM_PCBObjectHandle();

		IntPtr DM_SCHObjectHandle();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_PcbHandle();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_SchHandle();

		[return: MarshalAs(UnmanagedType.Interface)]
		IVHDLEntity DM_VHDLEntity();

		[return: MarshalAs(UnmanagedType.Interface)]
		object DM_GetVCSProject();

		void DM_SetVCSProject([MarshalAs(UnmanagedType.Interface), In] object argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_IsFormulaString([MarshalAs(UnmanagedType.BStr)] string argFormula);

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_CalculateParameterValue([MarshalAs(UnmanagedType.Interface)] IParameter argParameter);

		TWorkspaceObjectId DM_ObjectKind();

		void DM_ParameterChangesClear();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_GetStringParameterValue([MarshalAs(UnmanagedType.BStr), In] string argParameterName);

		[return: MarshalAs(UnmanagedType.Interface)]
		IParameter DM_GetParameterByName([MarshalAs(UnmanagedType.BStr), In] string argParameterName);

		void DM_AddParameterBase([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue);

		void DM_DoCrossProbeBase();

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_IsDDMObject();

		TRect DM_BoundingRectangle();

		TRect DM_BoundingRectangle_Full();

		TRect DM_BoundingRectangle_Designator();

		/// <summary>
		/// Parameter-specific slots start with DM_Name. New members must go after
		/// DM_GetAllowDatabaseSynchronize so existing slots keep their positions.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_Name();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_ConfigurationName();

		/// <summary>
		/// TParameterKind is marshaled as its underlying integer, so its values must match the
		/// native numbering.
		/// </summary>
		TParameterKind DM_Kind();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_Value();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_RawText();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_UniqueId();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_Description();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_NewName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_NewValue();

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_CalculatingFormula();

		/// <summary>
		/// Returned as the base IDMObject interface, so a caller that needs a more specific type
		/// must query the wrapper for it.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IDMObject DM_OriginalOwner();

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_Visible();

		/// <summary>
		/// The In attribute makes this BSTR one-way, so the callee's copy is not marshaled back.
		/// </summary>
		void DM_SetValue([MarshalAs(UnmanagedType.BStr), In] string argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_IsVirtual();

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_GetAllowLibrarySynchronize();

		void DM_SetNewName([MarshalAs(UnmanagedType.BStr), In] string argValue);

		void DM_SetNewValue([MarshalAs(UnmanagedType.BStr), In] string argValue);

		/// <summary>
		/// Passed as a single byte, matching the one-byte return of DM_CalculatingFormula.
		/// </summary>
		void DM_SetCalculatingFormula([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_GetAllowDatabaseSynchronize();
	}
}
