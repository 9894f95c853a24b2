/*
 * Declares a creatable COM class whose methods have no managed body; the runtime forwards each
 * call to the COM object, and late-bound callers reach it by the DispIds.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Lordalia.LE
{
	[ClassInterface(ClassInterfaceType.None), Guid("67494B51-5F88-11D3-8295-00E02932A7B8"), TypeLibType(TypeLibTypeFlags.FCanCreate), ComImport()]
	public class ZDG_SEGraphicsClass : IZDG_SEGraphics, ZDG_SEGraphics
	{
		/// <summary>
		/// hParent crosses as a 32-bit int, and the int result comes back unchanged.
		/// </summary>
		[DispId(0x60030000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern int CreateSymbolWnd([In()] int hParent);
		[DispId(0x60030001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern int CreateSchematicWnd([In()] int hParent);
		[DispId(0x60030002), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void InterpretCmd([In(), MarshalAs(UnmanagedType.BStr)] string bstrCmd);
	}
}
