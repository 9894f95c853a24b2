/*
 * Declares a COM interface, called through vtable slots in declaration order, that passes an
 * IPCB_Text to Convert, measures a string for a given size, font and mirror flag, and reads a
 * substitute-fonts flag. Each method reports its result as a one-byte boolean.
 */
namespace RT_PCB
{
	[global::System.Runtime.InteropServices.Guid("BE58FE04-B6DD-47BA-BDDC-9ABAB29E3EFF")]
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPCB_OutputConverter
	{
		/// <summary>
		/// The converted text comes back through an out string marshaled as a BSTR, separate from
		/// the boolean result.
		/// </summary>
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool Convert([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Text argText, out string argConvertedString);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool StringDimensions([global::System.Runtime.InteropServices.In] string argString, int argSize, int argFont, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argMirror, out int argWidth, out int argHeight);

		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
		bool GetState_SubstituteFonts();
	}
}
