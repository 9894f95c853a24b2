/*
 * Immutable name and value pair set once by the constructor and returned to COM callers as BSTRs.
 */
using RT_MBA.DataModel;
using System.Runtime.InteropServices;

namespace CSharpPlugin
{
	public class MBAParameter : IMBA_Parameter
	{
		private readonly string name;
		private readonly string value;

		public MBAParameter(string paramName, string paramValue)
		{
			name = paramName;
			value = paramValue;
		}

		[return: MarshalAs(UnmanagedType.BStr)]
		public string GetName()
		{
			return name;
		}

		[return: MarshalAs(UnmanagedType.BStr)]
		public string GetValue()
		{
			return value;
		}
	}
}
