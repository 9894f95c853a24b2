/*
 * Byte-packed input record that mixes mil and pixel sizes, margins, overlaps, flags and a device
 * handle. Because Pack is 1 and each bool is one byte, the six leading ints fill 24 bytes,
 * VectorDevice takes byte 24 and Mils_MarginLeft starts at byte 25.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_Outputs
{
  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  public struct TInputValues
  {
    public int Mils_PrintingWidth;
    public int Mils_PrintingHeight;
    public int Pixel_PrintingWidth;
    public int Pixel_PrintingHeight;
    public int OverlapHorizontal;
    public int OverlapVertical;
    [MarshalAs(UnmanagedType.I1)]
    public bool VectorDevice;
    public int Mils_MarginLeft;
    public int Mils_MarginBottom;
    /// <summary>
    /// Pointer-sized, so every later field sits at a different offset in 32-bit and 64-bit
    /// processes.
    /// </summary>
    public IntPtr ReferenceDC;
    public int Pixel_PageWidth;
    public int Pixel_PageHeight;
    public int Pixel_MarginLeft;
    public int Pixel_MarginBottom;
    [MarshalAs(UnmanagedType.I1)]
    public bool FitPrintSizeToDoc;
    public int Mils_PageWidth;
    public int Mils_PageHeight;
    public int PixelsPerInchX;
    public int PixelsPerInchY;
    public double FramesPerSecond;
  }
}
