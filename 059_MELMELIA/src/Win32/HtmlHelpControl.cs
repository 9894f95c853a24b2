using System;
using System.Runtime.InteropServices;

namespace MELMELIA.Win32
{
	internal static class HtmlHelpControl
	{
		public const uint HH_DISPLAY_TOPIC = 0x0000;
		public const uint HH_DISPLAY_TOC = 0x0001;
		public const uint HH_DISPLAY_INDEX = 0x0002;
		public const uint HH_DISPLAY_SEARCH = 0x0003;
		public const uint HH_KEYWORD_LOOKUP = 0x000D;
		public const uint HH_CLOSE_ALL = 0x0012;
		public const uint HH_INITIALIZE = 0x001c;
		public const uint HH_UNINITIALIZE = 0x001d;

		public const int HH_FTS_DEFAULT_PROXIMITY = -1;

		public struct HH_AKLINK
		{
			/// <summary>
			/// Private and set only by the keyword constructor, so the size field cannot be left at
			/// zero.
			/// </summary>
			int cbStruct; // Size of this structure
			bool fReserved; // Must be FALSE
			public string pszKeywords; // Semi-colon separated keywords
			public string pszUrl; // If not NULL, URL to jump to if no keywords found
			public string pszMsgText; // Message text to display in MessageBox if pszUrl not found
			public string pszMsgTitle; // Message text to display in MessageBox if pszUrl not found
			public string pszWindow; // Window to display URL in
			public bool fIndexOnFail; // Displays index if keyword lookup fails.

			public HH_AKLINK( string keywords )
			{
				cbStruct = Marshal.SizeOf( typeof( HH_AKLINK ) );
				fReserved = false;

				pszKeywords = keywords;
				pszUrl = null;
				pszMsgText = null;
				pszMsgTitle = null;
				pszWindow = null;

				fIndexOnFail = false;
			}
		}

		[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Auto )]
		public class HH_FTS_QUERY
		{
			/// <summary>
			/// The size is filled in when the object is created, so every query carries the right
			/// value.
			/// </summary>
			internal int cbStruct = Marshal.SizeOf( typeof( HH_FTS_QUERY ) ); // Structure size
			/// <summary>
			/// The strings are marshalled as LPStr below, so this should stay false to match.
			/// </summary>
			internal bool fUniCodeStrings; // TRUE if all strings are unicode
			[MarshalAs( UnmanagedType.LPStr )]
			internal string pszSearchQuery; // String containing the search query
			internal int iProximity = HH_FTS_DEFAULT_PROXIMITY; // Word proximity
			internal bool fStemmedSearch; // TRUE for StemmedSearch only
			internal bool fTitleOnly; // TRUE for Title search only
			internal bool fExecute = true; // TRUE to initiate the search
			[MarshalAs( UnmanagedType.LPStr )]
			internal string pszWindow; // Window to display in
		}


		/// <summary>
		/// Each overload gives the last argument a different marshalled form for the one native
		/// entry point; the command chooses which form applies.
		/// </summary>
		[DllImport( "hhctrl.ocx", EntryPoint = "HtmlHelpW", CharSet = CharSet.Unicode )]
		public static extern IntPtr HtmlHelp(
			 IntPtr caller,
			 string file,
			 uint command,
			 uint data );

		[DllImport( "hhctrl.ocx", EntryPoint = "HtmlHelpW", CharSet = CharSet.Unicode )]
		public static extern IntPtr HtmlHelp(
			 IntPtr caller,
			 string file,
			 uint command,
			 out uint data );

		[DllImport( "hhctrl.ocx", EntryPoint = "HtmlHelpW", CharSet = CharSet.Unicode )]
		public static extern IntPtr HtmlHelp(
			 IntPtr caller,
			 string file,
			 uint command,
			 [MarshalAs( UnmanagedType.LPStruct )] HH_FTS_QUERY data );

		[DllImport( "hhctrl.ocx", EntryPoint = "HtmlHelpW", CharSet = CharSet.Unicode )]
		public static extern IntPtr HtmlHelp(
			 IntPtr caller,
			 string file,
			 uint command,
			 string data );

		/// <summary>
		/// Uses the ANSI entry point, so the keyword strings are converted to ANSI. BestFitMapping
		/// off stops characters with no ANSI equivalent being swapped for look-alikes.
		/// </summary>
		[DllImport( "hhctrl.ocx", EntryPoint = "HtmlHelpA", CharSet = CharSet.Ansi, BestFitMapping = false )]
		public static extern IntPtr HtmlHelp(
			 IntPtr caller,
			 string file,
			 uint command,
			 ref HH_AKLINK alink );

		/// <summary>
		/// The HtmlHelp function displays .chm help files. We use this function to 
		/// process keyboard help and context help passed in through the msg structure.
		/// </summary>
		[DllImport( "hhctrl.ocx", EntryPoint = "HtmlHelpA", CharSet = CharSet.Ansi, BestFitMapping = false )]
		public static extern IntPtr HtmlHelp(
			 IntPtr caller,
			 String path,
			 uint command,
			 ref Msg msg );
	}
}
