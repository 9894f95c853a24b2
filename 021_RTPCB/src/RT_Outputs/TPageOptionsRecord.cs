/*
 * Byte-packed page options: centering flags, scale and correction factors, mode enums, offsets and
 * paper settings. The two leading bools take one byte each, so PrintScale starts at byte 2.
 */
using System.Runtime.InteropServices;

namespace RT_Outputs
{
  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  public struct TPageOptionsRecord
  {
    [MarshalAs(UnmanagedType.I1)]
    public bool CenterHorizontal;
    [MarshalAs(UnmanagedType.I1)]
    public bool CenterVertical;
    public double PrintScale;
    public double XCorrection;
    public double YCorrection;
    /// <summary>
    /// Both enum fields marshal as 4-byte ints, so their values match declaration order.
    /// </summary>
    public TPrintScaleMode PrintScaleMode;
    public TPrintKind PrintKind;
    public int LeftOffset;
    public int BottomOffset;
    public int BorderSize;
    public int Orientation;
    public int PaperLength;
    public int PaperWidth;
    public int PaperSource;
    public int Scale;
    public int PrintQuality;
    public int MediaType;
    public int DitherType;
    /// <summary>
    /// Marshaled as a length-prefixed COM BSTR, not as a plain character pointer.
    /// </summary>
    [MarshalAs(UnmanagedType.BStr)]
    public string PaperKind;
    public int PaperIndex;
    [MarshalAs(UnmanagedType.I1)]
    public bool PaperIndexUnknown;
    [MarshalAs(UnmanagedType.I1)]
    public bool SkipColorCheck;
  }
}
