/*
 * A COM event interface that exposes a vertex list and a sheet object, both returned as interface
 * pointers.
 */
using System;
using System.Runtime.InteropServices;

using rt_vcl;
using Rt_Schematic;

namespace RT_SchDataModel
{
	/// <summary>
	/// Because it derives from ISchDataEvent and declares only its own two methods, only GetList
	/// and GetSheetObject take slots in its body's vtable layout.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("F5E85062-FA36-4027-8F39-A77C5C08F598")]
	public interface ISchDataFillAutoJunctionListEvent : ISchDataEvent
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataVertices GetList();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataSheet GetSheetObject();
	}
}
