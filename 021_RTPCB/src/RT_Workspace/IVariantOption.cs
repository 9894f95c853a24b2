/*
 * Declares an IUnknown-based COM interface made up only of parameterless getters. They fall in
 * three consecutive groups: DM_SCH, then DM_PCB, then DM_SCHParam, each covering text, font, style
 * flags and colour. The vtable follows this declaration order, so each getter must keep its
 * position.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    [Guid("8EE77053-7FC8-4285-96AB-B3B22C16A4B3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IVariantOption
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_SCHUseGraphics();

        /// <summary>
        /// TVariantGraphics is returned by value through the slot, so its managed size must match
        /// what the native side returns.
        /// </summary>
        TVariantGraphics DM_SCHGraphics();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_SCHUseText();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_SCHText();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_SCHTextFontName();

        int DM_SCHTextSize();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_SCHTextItalic();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_SCHTextBold();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_SCHTextUnderline();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_SCHTextStrikeOut();

        /// <summary>
        /// Colours come back as raw unsigned 32-bit values. Nothing here converts them, so
        /// interpreting the packing is left to the caller.
        /// </summary>
        UInt32 DM_SCHTextColor();

        /// <summary>
        /// Every bool getter in this interface uses UnmanagedType.I1, which means one byte per
        /// result. Removing the attribute from any one of them would switch it to four-byte BOOL
        /// marshaling and misread that value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_PCBShowComponent();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_PCBStrikeThroughDesignator();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_PCBUseGraphics();

        TVariantGraphics DM_PCBGraphics();

        UInt32 DM_PCBGraphicsColor();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_PCBUseText();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_PCBText();

        UInt32 DM_PCBTextColor();

        int DM_PCBTextHeight();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_PCBTextUseTTFont();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_PCBTextStrokeFontName();

        int DM_PCBTextStrokeWidth();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_PCBTextTTFontName();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_PCBTextTTBold();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_PCBTextTTItalic();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_PCBTextTTInverted();

        int DM_PCBTextTTInvertedBorder();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_SCHParamModifyText();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_SCHParamSuffix();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_SCHParamFontName();

        int DM_SCHParamSize();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_SCHParamItalic();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_SCHParamBold();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_SCHParamUnderline();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_SCHParamStrikeOut();

        UInt32 DM_SCHParamColor();
    }
}
