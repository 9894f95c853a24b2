/*
 * Declares a COM interface that turns a dimension object into text, giving its angle or distance
 * either already formatted or built from a caller-supplied format string; every string crosses the
 * boundary as a BSTR.
 */
using System;
using System.Runtime.InteropServices;
using EDP.Common;

namespace DimensionUtils
{
	/// <summary>
	/// Derives only from IUnknown, so native callers bind by vtable slot: the order of these four
	/// methods is part of the contract and must not change.
	/// </summary>
	[ComVisible(true), Guid("8EDFDF0E-21FB-4908-9D8B-889A849222B2"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPCB_DimensionUtils
	{
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDimensionAngleFormattedString([In][MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Dimension argDimension);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDimensionDistanceFormattedString([In][MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Dimension argDimension);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetAngleFormatString([In][MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Dimension argDimension, [In][MarshalAs(UnmanagedType.BStr)] string argTextFormat);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDistanceFormatString([In][MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Dimension argDimension, [In][MarshalAs(UnmanagedType.BStr)] string argTextFormat);
	}
}
