/*
 * Declares the COM interface to an output generator object in the workspace. It is IUnknown-based,
 * so each method maps to a vtable slot in declaration order. The body first repeats the IDMObject
 * members, then adds the generator's own members for view and generator names, parameters, print
 * settings, variants, configuration and generating files or reports. Strings cross the boundary as
 * BSTRs and booleans as single bytes, and interface results arrive as runtime-callable wrappers.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using rt_basic;


namespace RT_Workspace
{
	/// <summary>
	/// The Guid is the interface identifier used by QueryInterface when a native pointer is cast to
	/// this type, so it must not change.
	/// </summary>
	[Guid("E8291DFB-BC5B-4F7A-B724-EF3544A42910"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOutputer : IDMObject
	{
		/// <summary>
		/// COM interop gives an IUnknown-based derived interface no slots for inherited members.
		/// These IDMObject members are therefore listed again, in the same order, so that every
		/// later slot lines up with the native table.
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

		/// <summary>
		/// An enum return is marshaled as its underlying integer, so the numbering in
		/// TWorkspaceObjectId must match the native values.
		/// </summary>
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

		/// <summary>
		/// TRect comes back by value as a struct, so its field layout in rt_basic must match the
		/// native rectangle exactly.
		/// </summary>
		TRect DM_BoundingRectangle();

		TRect DM_BoundingRectangle_Full();

		TRect DM_BoundingRectangle_Designator();

		/// <summary>
		/// The generator-specific slots start here. New members can only be added after
		/// DM_GetViewName without shifting existing slots.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_ViewName();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_GeneratorName();

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_EditProperties();

		/// <summary>
		/// argParameterOverrides is marshaled as a wide-character buffer that the callee may write
		/// into. Its Capacity sets the buffer size, so reserve enough before the call.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_Generate_OutputFilesTo([MarshalAs(UnmanagedType.BStr)] string argOutputDirectory, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameterOverrides);

		/// <summary>
		/// The generated filename is written back into the StringBuilder buffer, so its Capacity
		/// must cover the longest expected name.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_Generate_OutputFiles([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argGeneratedFilename);

		void DM_SetPrintScale(double argPrintScale);

		void DM_SetPrintMode([MarshalAs(UnmanagedType.I1)] bool argFitPrintToPage);

		void DM_SetDocumentPath([MarshalAs(UnmanagedType.BStr)] string argDocPath);

		void DM_ClearParameters();

		void DM_AddParameter([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue);

		void DM_DeleteParameter(int argIndex);

		/// <summary>
		/// Both strings are passed by reference as BSTRs, so the callee may replace either value
		/// and the new strings are copied back after the call.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_Generate_Report([MarshalAs(UnmanagedType.BStr)] ref string argGeneratedFilename, [MarshalAs(UnmanagedType.BStr)] ref string argTemplateFilename);

		/// <summary>
		/// This overload has its own slot after DM_Generate_Report. It returns the filenames
		/// through a ref BSTR rather than a buffer, so no capacity needs to be reserved beforehand.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_Generate_OutputFiles([MarshalAs(UnmanagedType.BStr)] ref string argGeneratedFilenames);

		[return: MarshalAs(UnmanagedType.Interface)]
		IPredefinedOutput DM_PredefinedOutput();

		[return: MarshalAs(UnmanagedType.I1)]
		bool DM_SupportsVariants();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_GetState_VariantName();

		void DM_SetState_VariantName([MarshalAs(UnmanagedType.BStr), In] string argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_GetDescription();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_GetDocumentPath();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_GetDocumentKind();

		void DM_SetViewName([MarshalAs(UnmanagedType.BStr), In] string argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_SharedConfiguration();

		void DM_SetConfigurationLevelVariant([MarshalAs(UnmanagedType.BStr)] string argVariant);

		void DM_ClearConfigurationLevelVariant();

		TOutputCategory DM_GetOutputCategory();

		[return: MarshalAs(UnmanagedType.BStr)]
		string DM_GetViewName();
	}
}
