/*
 * Declares a COM-visible, IUnknown-based interface with getter and setter pairs for a required
 * model, a model link, a map string and an excluded-parts string. Strings cross as BSTRs and the
 * model objects as COM interface pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_ComponentLibrary
{

	/// <summary>
	/// Vtable slots follow declaration order after IUnknown's three, so reordering or inserting
	/// members breaks callers built against this layout.
	/// </summary>
	[Guid("1C44BD09-9910-40DC-A8ED-53843487CC5C")]
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IModelChoice : IAbstractObject
	{
		IntPtr I_ObjectAddress();

		[return: MarshalAs(UnmanagedType.Interface)]
		Rt_ComponentLibrary.IRequiredModel GetRequiredModel();

		void SetRequiredModel([MarshalAs(UnmanagedType.Interface)] Rt_ComponentLibrary.IRequiredModel argValue);


		[return: MarshalAs(UnmanagedType.Interface)]
		Rt_ComponentLibrary.IModelLink GetModelLink();

		void SetModelLink([MarshalAs(UnmanagedType.Interface)] Rt_ComponentLibrary.IModelLink argValue);


		[return: MarshalAs(UnmanagedType.BStr)]
		string GetMapAsString();

		void SetMapAsString([MarshalAs(UnmanagedType.BStr)] string argValue);


		[return: MarshalAs(UnmanagedType.BStr)]
		string GetExcludedParts();

		void SetExcludedParts([MarshalAs(UnmanagedType.BStr)] string argValue);

	}


}
