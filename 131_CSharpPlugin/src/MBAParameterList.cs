/*
 * A list of parameters that exposes its count and indexed access through explicit interface
 * methods. An index out of range throws ArgumentOutOfRangeException.
 */
using RT_MBA.DataModel;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CSharpPlugin
{
	public class MBAParameterList : List<MBAParameter>, IMBA_ParameterList
	{
		int IMBA_ParameterList.GetCount()
		{
			return Count;
		}

		[return: MarshalAs(UnmanagedType.Interface)]
		IMBA_Parameter IMBA_ParameterList.GetByIndex(int argIndex)
		{
			return this[argIndex];
		}
	}
}
