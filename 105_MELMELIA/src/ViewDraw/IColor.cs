/*
 * COM interop view of a host colour as three integer channel properties r, g and b, bound by
 * dispatch IDs 1 to 3; DxDesignerNet both reads and implements it.
 */
namespace ViewDraw
{
	using System;
	using System.Runtime.InteropServices;
	
	[ComImport()]
	[TypeIdentifier()]
	[Guid("C1031A0C-15BD-4897-A3E5-4C615CDEA684")]
	public interface IColor
	{
		
		[DispId(1)]
		int r
		{
			[DispId(1)]
			get;
			[DispId(1)]
			[param: In()]
			set;
		}
		
		[DispId(2)]
		int g
		{
			[DispId(2)]
			get;
			[DispId(2)]
			[param: In()]
			set;
		}
		
		[DispId(3)]
		int b
		{
			[DispId(3)]
			get;
			[DispId(3)]
			[param: In()]
			set;
		}
	}
}
