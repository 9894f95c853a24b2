/*
 * Byte-packed record of three doubles and then six ints: 24 plus 24 bytes, so 48 bytes with no
 * padding.
 */
using System.Runtime.InteropServices;

namespace RT_Outputs
{
  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  public struct TDocumentOutputValues
  {
    public double OverallScaleX;
    public double OverallScaleY;
    public double PrintScale;
    public int TileX;
    public int TileY;
    public int MinX;
    public int MinY;
    public int MaxX;
    public int MaxY;
  }
}
