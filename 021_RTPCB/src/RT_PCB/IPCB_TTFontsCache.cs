using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// Interface IPCB_TTFontsCache
    /// </summary>
    [

    Guid("91EE3333-F5D4-46AE-B9CF-E8BFBD94BDD7"),
    ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
    
    ]
    public interface IPCB_TTFontsCache
    {
        /// <summary>
        /// Method I_ObjectAddress
        /// </summary>
        System.IntPtr I_ObjectAddress();
        /// <summary>
        /// Method GetState_FontsCount
        /// </summary>
        int GetState_FontsCount();
        /// <summary>
        /// Method GetState_EmbeddedFontsCount
        /// </summary>
        /// <param name="argBoard">System.IntPtr</param>
        int GetState_EmbeddedFontsCount(System.IntPtr argBoard);
        /// <summary>
        /// Method GetState_Font
        /// </summary>
        /// <param name="argI">int</param>
        /// <returns>IPCB_TTFontData</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_TTFontData GetState_Font(int argI);
        /// <summary>
        /// Method AddFont
        /// </summary>
        /// <param name="argFaceName">string</param>
        /// <param name="argBold">bool</param>
        /// <param name="argItalic">bool</param>
        /// <param name="argCharSet">byte</param>
        /// <param name="argBoard">System.IntPtr</param>
        void AddFont(
            [In] string argFaceName,
            [In, MarshalAs(UnmanagedType.I1)] bool argBold,
            [In, MarshalAs(UnmanagedType.I1)] bool argItalic,
            [In] byte argCharSet,
            [In] System.IntPtr argBoard
        );
        /// <summary>
        /// Method AddEmbeddedFont
        /// </summary>
        /// <param name="argFullFontName">string</param>
        /// <param name="argFaceName">string</param>
        /// <param name="argStyleName">string</param>
        /// <param name="argBold">bool</param>
        /// <param name="argItalic">bool</param>
        /// <param name="argCharSet">byte</param>
        /// <param name="argFontData">System.IntPtr</param>
        /// <param name="argDataLen">int</param>
        /// <param name="argBoard">System.IntPtr</param>
        void AddEmbeddedFont(
            [In] string argFullFontName,
            [In] string argFaceName,
            [In] string argStyleName,
            [In, MarshalAs(UnmanagedType.I1)] bool argBold,
            [In, MarshalAs(UnmanagedType.I1)] bool argItalic,
            [In] byte argCharSet,
            System.IntPtr argFontData,
            int argDataLen,
            [In] System.IntPtr argBoard
        );
        /// <summary>
        /// Method GetFont
        /// </summary>
        /// <param name="argFaceName">string</param>
        /// <param name="argBold">bool</param>
        /// <param name="argItalic">bool</param>
        /// <param name="argCharSet">byte</param>
        /// <param name="argBoard">System.IntPtr</param>
        /// <returns>IPCB_TTFontData</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_TTFontData GetFont(
            [In] string argFaceName,
            [In, MarshalAs(UnmanagedType.I1)] bool argBold,
            [In, MarshalAs(UnmanagedType.I1)] bool argItalic,
            [In] byte argCharSet,
            [In] System.IntPtr argBoard
        );
        /// <summary>
        /// Method GetNextEmbeddedFont
        /// </summary>
        /// <param name="argPos">(var) int</param>
        /// <param name="argBoard">System.IntPtr</param>
        /// <returns>IPCB_TTFontData</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_TTFontData GetNextEmbeddedFont(
            ref int argPos,
            [In] System.IntPtr argBoard
        );
        /// <summary>
        /// Method ExportFontsToList
        /// </summary>
        /// <param name="argBoard">System.IntPtr</param>
        /// <param name="argFontsList">IPCB_WideStrings</param>
        int ExportFontsToList(
            [In] System.IntPtr argBoard,
            [In, MarshalAs(UnmanagedType.Interface)] IPCB_WideStrings argFontsList
        );
        /// <summary>
        /// Method GetLocalizedFontName
        /// </summary>
        /// <param name="argFontName">string</param>
        /// <param name="argBold">bool</param>
        /// <param name="argItalic">bool</param>
        /// <param name="argCharSet">byte</param>
        /// <param name="argWarnIfMissing">bool</param>
        /// <returns>string</returns>
        string GetLocalizedFontName(
            [In] string argFontName,
            [In, MarshalAs(UnmanagedType.I1)] bool argBold,
            [In, MarshalAs(UnmanagedType.I1)] bool argItalic,
            [In] byte argCharSet,
            [In, MarshalAs(UnmanagedType.I1)] bool argWarnIfMissing
        );
    }
}
