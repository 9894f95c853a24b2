/*
 * Converts between IntPtr and UIntPtr by reinterpreting the same bits through a void pointer, with
 * no range or sign check.
 */
using System;
using MELMELIA.Win32;

namespace MELMELIA.Common
{
	public static class IntPtrExtensions
	{
		public static unsafe IntPtr ToIntPtr(this UIntPtr ptr)
		{
			return new IntPtr(ptr.ToPointer());
		} // ToIntPtr

		public static unsafe UIntPtr ToUIntPtr(this IntPtr ptr)
		{
			return new UIntPtr(ptr.ToPointer());
		} // ToUIntPtr
	} // class IntPtrExtensions
}
