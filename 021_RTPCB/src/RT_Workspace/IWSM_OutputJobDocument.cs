/*
 * An IUnknown-based COM interface to an output job document. It lists outputers and output mediums
 * by index, with matching count methods, and lists the outputers attached to a given medium. It
 * also creates and removes outputers and holds a variant scope and a variant name.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
	/// <summary>
	/// Summary description for IWSM_OutputJobDocument.
	/// </summary>
	[ComVisible(true), Guid("FEA258C4-7D9B-4B61-8B88-CBFEB1B1809D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IWSM_OutputJobDocument
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		IOutputer GetState_Outputer(int argIndex);
		int GetState_OutputerCount();

		[return: MarshalAs(UnmanagedType.Interface)]
		IOutputMedium GetState_OutputMedium(int argIndex);
		int GetState_OutputMediumCount();

		/// <summary>
		/// The medium is passed with each call. argi indexes only that medium's outputers, as
		/// counted by GetState_MediumOutputersCount, not the document-wide list.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IOutputer GetState_MediumOutputer([MarshalAs(UnmanagedType.Interface)] IOutputMedium argOutputMedium , int argi);
		int GetState_MediumOutputersCount([MarshalAs(UnmanagedType.Interface)] IOutputMedium argOutputMedium);

		[return: MarshalAs(UnmanagedType.Interface)]
		IOutputer CreateOutputer([In,MarshalAs(UnmanagedType.BStr)] string argOutputCategoryName , [In,MarshalAs(UnmanagedType.BStr)] string argPredefinedOutputName , [In  , MarshalAs(UnmanagedType.BStr)] string argOutputerName);

        /// <summary>
        /// BeginModifyOutputer takes the outputer and returns a one-byte bool. EndModifyOutputer
        /// takes no argument, so it can only close what the preceding call opened.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool BeginModifyOutputer([In  , MarshalAs(UnmanagedType.Interface)] IOutputer argOutputer);
		void EndModifyOutputer();

		TOutputJobVariantScope GetState_VariantScope();
		void SetState_VariantScope(TOutputJobVariantScope argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_VariantName();
		void SetState_VariantName([MarshalAs(UnmanagedType.BStr)] string argName);

		[return: MarshalAs(UnmanagedType.I1)]
		bool RemoveOutputer([In  , MarshalAs(UnmanagedType.Interface)] IOutputer argOutputer);
	}
}
