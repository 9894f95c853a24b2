/*
 * Holds a sheet's X and Y size, zone counts and margin width as integers.
 */
namespace Melnotro.Sch.Base.Settings
{
  public struct SheetStyle
  {
    public int XSize;
    public int YSize;
    public int XZones;
    public int YZones;
    public int MarginWidth;
  }
}
