/*
 * COM string list read by index; callers in this code pass 1 for the first item.
 */
namespace ViewDraw
{
	using System;
	using System.Runtime.InteropServices;
	
	[ComImport()]
	[TypeIdentifier()]
	[Guid("3566B3FB-97C7-4F45-B1A6-E5469271F9AC")]
	public interface IStringList
	{
		[DispId(2)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetItem([In()] int Index);
	}
}
