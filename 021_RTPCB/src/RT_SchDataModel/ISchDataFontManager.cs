/*
 * A COM interface for a font table addressed by int font id. It offers per-id attribute queries,
 * two id-to-id translator tables, lookups that turn a description or property set into an id, and
 * save-flag bookkeeping. InitializeData is the one member that receives an
 * ISchDataFontManagerEventHandler, which is how native font objects for creation and destruction
 * are obtained. FinalizeData pairs with InitializeData.
 */
using System;
using System.Runtime.InteropServices;

using rt_vcl;
using rt_basic;

namespace RT_SchDataModel
{
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("AD277A8C-AC77-4585-A3AD-44940B78D6C9")]
	public interface ISchDataFontManager
	{
		/// <summary>
		/// The In and Out translators are each indexed by an id and store another int id.
		/// ResetFontIdTranslator and SetupTranslatorTableForExportToFile are the members that act
		/// on them as a whole.
		/// </summary>
		int GetFontIDInTranslator(int argId);
		void SetFontIDInTranslator(int argId, int argValue);

		int GetFontIDOutTranslator(int argId);
		void SetFontIDOutTranslator(int argId, int argValue);

		int GetDefaultHorizontalSysFontId();
		int GetDefaultVerticalSysFontId();


		int GetFontCount();
		int GetRotation(int argId);
		int GetSize(int argId);


		[return: MarshalAs(UnmanagedType.I1)]
		bool GetItalic(int argId);


		[return: MarshalAs(UnmanagedType.I1)]
		bool GetBold(int argId);


		[return: MarshalAs(UnmanagedType.I1)]
		bool GetUnderLine(int argId);


		[return: MarshalAs(UnmanagedType.I1)]
		bool GetStrikeOut(int argId);


		[return: MarshalAs(UnmanagedType.I1)]
		bool GetSaveFlag(int argId);


		/// <summary>
		/// GetFontName has no MarshalAs, so the string uses the interop default for COM interface
		/// methods. GetFontFamily returns a raw IntPtr that the marshaler does not manage.
		/// </summary>
		string GetFontName(int argId);
		IntPtr GetFontFamily(int argId);
		TFontStyles GetFontStyles(int argId);
		
		
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetFontProperties(int argId);


		int GetFontIdFromDescription([MarshalAs(UnmanagedType.BStr), In] string argValue);
		

		/// <summary>
		/// This lookup reports success through its one-byte bool result and writes the id to
		/// argFontID. The id should be read only when the result is true.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetFontIdFromFontProperties([MarshalAs(UnmanagedType.BStr), In] string argValue, [Out] out int argFontID);


		/// <summary>
		/// The save flags are set per id with SetSaveFlag, cleared together by ResetSaveFlags and
		/// counted by FlagedFontIdCount.
		/// </summary>
		int FlagedFontIdCount();
		void ResetSaveFlags();
		void SetSaveFlag(int argFontID);
		void SetupTranslatorTableForExportToFile();
		
		
		IntPtr GetFontHandle(int argnId, [MarshalAs(UnmanagedType.Interface), In] ISchDataFontInfo argFontInfo, int argScreenSize);	
		
		/// <summary>
		/// GetFontID takes a full font specification and returns an id. GetFontSpec is its reverse:
		/// every ref argument is overwritten with the attributes of argFontID.
		/// </summary>
		int GetFontID(int argSize, int argRotation, [MarshalAs(UnmanagedType.I1)] bool argUnderline, [MarshalAs(UnmanagedType.I1)] bool argItalic, [MarshalAs(UnmanagedType.I1)] bool argBold, [MarshalAs(UnmanagedType.I1)] bool argStrikeOut, [MarshalAs(UnmanagedType.BStr), In] string argFontName);
		void GetFontSpec(int argFontID, ref int argSize, ref int argRotation, [MarshalAs(UnmanagedType.I1)] ref bool argUnderline, [MarshalAs(UnmanagedType.I1)] ref bool argItalic, [MarshalAs(UnmanagedType.I1)] ref bool argBold, [MarshalAs(UnmanagedType.I1)] ref bool argStrikeOut, [MarshalAs(UnmanagedType.BStr)] ref string argFontName);
		int GetFontSize(int argFontID);
		
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsFontVertical(int argFontID);
		void ResetFontIdTranslator();


		void InitializeData([MarshalAs(UnmanagedType.Interface), In] ISchDataFontManagerEventHandler argEventHandler);
		void FinalizeData();
	}
}
