/*
 * A COM interface whose getter/setter pairs follow the fields of the Win32 LOGFONT structure in
 * the same order, with byte-sized flags and a BSTR face name. ISchDataFontManager.GetFontHandle
 * and ISchDataFontManagerEventHandler.HandleIndirectFontCreating take it as input.
 */
using System;
using System.Runtime.InteropServices;

using rt_vcl;

namespace RT_SchDataModel
{
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("5E1EEBBD-3F2C-4DB6-83FD-EB1DEDD5A00B")]
	public interface ISchDataFontInfo
	{
		int GetHeight();
		void SetHeight(int argValue);

		int GetWidth();
		void SetWidth(int argValue);

		int GetEscapement();
		void SetEscapement(int argValue);

		int GetOrientation();
		void SetOrientation(int argValue);

		int GetWeight();
		void SetWeight(int argValue);

		/// <summary>
		/// Italic, underline and strike-out are bytes here, as in LOGFONT, not marshaled booleans.
		/// </summary>
		byte GetItalic();
		void SetItalic(byte argValue);

		byte GetUnderLine();
		void SetUnderLine(byte argValue);

		byte GetStrikeOut();
		void SetStrikeOut(byte argValue);

		byte GetCharSet();
		void SetCharSet(byte argValue);

		byte GetOutPrecision();
		void SetOutPrecision(byte argValue);

		byte GetClipPrecision();
		void SetClipPrecision(byte argValue);

		byte GetQuality();
		void SetQuality(byte argValue);

		byte GetPitchAndFamily();
		void SetPitchAndFamily(byte argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetFaceName();

		/// <summary>
		/// The face name is set as an inbound BSTR.
		/// </summary>
		void SetFaceName([MarshalAs(UnmanagedType.BStr), In] string argValue);
	}
}
