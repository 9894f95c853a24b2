/*
 * Declares byte-backed enumerations and plain value structs that other code uses as shared types.
 * Several enums add alias members after their base members; most aliases reuse an existing value,
 * while a few add a new value. Structs marked sequential with Pack = 1 have a fixed field order
 * and no padding, so they can be passed to native code field for field.
 */
namespace rt_basic;

public enum TFieldType : byte
{
    ftUnknown  = 0,
    ftString  = 1,
    ftSmallint  = 2,
    ftInteger  = 3,
    ftWord  = 4,
    ftBoolean  = 5,
    ftFloat  = 6,
    ftCurrency  = 7,
    ftBCD  = 8,
    ftDate  = 9,
    ftTime  = 10,
    ftDateTime  = 11,
    ftBytes  = 12,
    ftVarBytes  = 13,
    ftAutoInc  = 14,
    ftBlob  = 15,
    ftMemo  = 16,
    ftGraphic  = 17,
    ftFmtMemo  = 18,
    ftParadoxOle  = 19,
    ftDBaseOle  = 20,
    ftTypedBinary  = 21,
    ftCursor  = 22,
    ftFixedChar  = 23,
    ftWideString  = 24,
    ftLargeint  = 25,
    ftADT  = 26,
    ftArray  = 27,
    ftReference  = 28,
    ftDataSet  = 29,
    ftOraBlob  = 30,
    ftOraClob  = 31,
    ftVariant  = 32,
    ftInterface  = 33,
    ftIDispatch  = 34,
    ftGuid  = 35,
    ftTimeStamp  = 36,
    ftFMTBcd  = 37,
    ftFixedWideChar  = 38,
    ftWideMemo  = 39,
    ftOraTimeStamp  = 40,
    ftOraInterval  = 41,
    // Names the callers use for these members.
    dkBLOB = ftBlob,
    dkBoolean = ftBoolean,
    dkDate = ftDate,
    /// <summary>
    /// dkNumber is a new value, 42, one past ftOraInterval (41), rather than an alias, so any
    /// member later added at 42 would collide with it.
    /// </summary>
    dkNumber = 42,
    dkString = ftString,
}

public enum TFontStyle : byte
{
    /// <summary>
    /// Styles are ordinals 0 to 3, not bit flags, so OR-ing them does not build a set: fsBold (0) |
    /// fsItalic (1) gives 1, which is just fsItalic.
    /// </summary>
    fsBold  = 0,
    fsItalic  = 1,
    fsUnderline  = 2,
    fsStrikeOut  = 3,
    // Names the callers use for these members.
    Bold = fsBold,
    Italic = fsItalic,
    StrikeOut = fsStrikeOut,
    Underline = fsUnderline,
}

public enum TLibraryScope : byte
{
    lsCurrentComponnet  = 0,
    lsAllComponents  = 1,
}

public enum TLiveHighlightMode : byte
{
    eLiveHighlightMode_None  = 0,
    eLiveHighlightMode_Low  = 1,
    eLiveHighlightMode_High  = 2,
}

public struct TLocation
{
    public int X;
    public int Y;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public struct TMessage
{
    public uint Msg;
    public int WParam;
    public int LParam;
    public int Result;
}

public struct TMsg
{
    public nint Hwnd;
    public uint Msg;
    public nuint WParam;
    public nint LParam;
    public uint Time;
    public Basic.TPoint Pt;
}

public delegate void TOnHandleLocalhostURL(nint Sender, string URL);

public enum TOptionsRecImportMode : byte
{
    imApplyAndLock  = 0,
    imApplyFirstTime  = 1,
    imDoNotApply  = 2,
}

public enum TPaintScaleMode : byte
{
    psmScreen  = 0,
    psmDefault  = 1,
    psmPrint  = 2,
}

public enum TPenStyle : byte
{
    psSolid  = 0,
    psDash  = 1,
    psDot  = 2,
    psDashDot  = 3,
    psDashDotDot  = 4,
    psClear  = 5,
    psInsideFrame  = 6,
    psUserStyle  = 7,
    psAlternate  = 8,
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public struct TRect
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
}

public enum TScaleMode : byte
{
    smNormal  = 0,
    smStretch  = 1,
    smScale  = 2,
    smResize  = 3,
    smOptimal  = 4,
    smOptimalScaled  = 5,
}

public enum TShiftStateEnum : byte
{
    /// <summary>
    /// These are ordinal positions 0 to 6 like TFontStyle, so a combination of keys cannot be
    /// stored in one value of this type.
    /// </summary>
    ssShift  = 0,
    ssAlt  = 1,
    ssCtrl  = 2,
    ssLeft  = 3,
    ssRight  = 4,
    ssMiddle  = 5,
    ssDouble  = 6,
    // Names the callers use for these members.
    SS_ALT = ssAlt,
    SS_CTRL = ssCtrl,
    SS_SHIFT = ssShift,
}

public enum TSimViewChartType : byte
{
    eSimViewChartType_XYscatter  = 0,
    eSimViewChartType_Table  = 1,
    eSimViewChartType_PoleZero  = 2,
    // Names the callers use for these members.
    svct_Fourier = 3,
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public struct TSize
{
    public int cx;
    public int cy;
}

public enum TTechnologySet : byte
{
    eTechnologySet_CylelorViewer  = 0,
    eTechnologySet_CylelorDefiner  = 1,
    eTechnologySet_CylelorLayout  = 2,
    eTechnologySet_CylelorManufacturer  = 3,
    eTechnologySet_Situs  = 4,
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public struct TVFS_FileRec
{
    public nint Handle;
    public int Mode;
    /// <summary>
    /// The name is stored inline as a fixed block of 1024 elements instead of a pointer, so the
    /// native size does not depend on the name's length.
    /// </summary>
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 1024)]
    public char[] Name;
}

public enum TXPCorner : byte
{
    crnLeftTop  = 0,
    crnRightTop  = 1,
    crnLeftBottom  = 2,
    crnRightBottom  = 3,
}

public enum TXPDirection : byte
{
    dirLeft  = 0,
    dirUp  = 1,
    dirRight  = 2,
    dirDown  = 3,
}
