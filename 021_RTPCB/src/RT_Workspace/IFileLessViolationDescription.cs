/*
 * Declares a COM-visible accessor interface for a violation record, where each Set method stores
 * one attribute and the matching Get method returns it. Clone hands back another object that
 * implements the same interface. Strings cross the boundary as BSTRs and flags cross as one-byte
 * bools.
 */
namespace RT_Workspace
{
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[System.Runtime.InteropServices.Guid("F123267B-3393-4ECC-BFD1-528EAF9A5752")]
	public interface IFileLessViolationDescription
	{
		void SetKind(Rt_ComponentValidation.TFileLessViolationKind argValue);

		/// <summary>
		/// Under COM convention an [In] BSTR stays owned by the caller, and the callee only reads
		/// it for the length of the call.
		/// </summary>
		void SetGUID([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

		void SetDescription([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

		void SetLevel(RT_ClientServerInterface.TErrorLevel argValue);

		void SetGroup(Rt_ComponentValidation.TFileLessViolationGroup argValue);

		/// <summary>
		/// This flag is marshalled as one byte rather than a four-byte BOOL, matching the I1 return
		/// of GetIsExternal.
		/// </summary>
		void SetIsExternal([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

		void SetImplementer([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

		Rt_ComponentValidation.TFileLessViolationKind GetKind();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetGUID();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetDescription();

		RT_ClientServerInterface.TErrorLevel GetLevel();

		Rt_ComponentValidation.TFileLessViolationGroup GetGroup();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetIsExternal();

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetImplementer();

		/// <summary>
		/// The result is returned as an interface pointer for this IID, so a native caller receives
		/// a reference it must later Release.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		IFileLessViolationDescription Clone();
	}
}
