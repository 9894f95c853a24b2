/*
 * Lays out a page-size record with 8-byte packing, so each double starts on its natural alignment,
 * unlike the byte-packed records.
 */
using System.Runtime.InteropServices;

namespace RT_Outputs
{
  [StructLayout(LayoutKind.Sequential, Pack = 8)]
  public struct TCustomPageRec
  {
    public string DoNotUse_Title;
    public double Width;
    public Rt_Util.TMeasureUnit WidthUnit;
    public double Height;
    public Rt_Util.TMeasureUnit HeightUnit;
  }
}
