/*
 * Declares a COM interface for one parameter: a string value and a double value, each with a
 * getter and setter, a link to its IRequiredParameter, a getter-only name and a system-parameter
 * flag.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_ComponentLibrary
{

	[Guid("2AEF6976-AAD6-46DC-BA9C-01B6D6E87538")]
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IParameter : IAbstractObject
	{
		IntPtr I_ObjectAddress();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetValue();

		void SetValue([MarshalAs(UnmanagedType.BStr)] string argValue);


		double GetRealValue();

		void SetRealValue(double argValue);


		[return: MarshalAs(UnmanagedType.Interface)]
		IRequiredParameter GetRequiredParameter();

		void SetRequiredParameter([MarshalAs(UnmanagedType.Interface)] IRequiredParameter argValue);


		[return: MarshalAs(UnmanagedType.BStr)]
		string GetName();


		/// <summary>
		/// I1 marshals the bool as a single byte instead of the default bool marshaling.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsSystemParameter();

	}


}
