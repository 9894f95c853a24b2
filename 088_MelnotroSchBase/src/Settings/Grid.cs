/*
 * Pairs a grid size with a flag telling whether that grid is on.
 */
namespace Melnotro.Sch.Base.Settings
{
  public struct Grid
  {
    public int Size;
    public bool On;
  }
}
