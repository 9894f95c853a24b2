/*
 * Byte-packed printer options: ten 4-byte fields, including three enums, then two one-byte bools,
 * for 42 bytes in total. PrintRangeFirst and PrintRangeLast sit next to PrintRange.
 */
using System.Runtime.InteropServices;

namespace RT_Outputs
{
  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  public struct TPrinterOptionsRecord
  {
    public int Copies;
    public int Duplex;
    public int TrueTypeOptions;
    public int Collate;
    public TPrintRange PrintRange;
    public int PrintRangeFirst;
    public int PrintRangeLast;
    public TPrintJobKind PrintJobKind;
    public TPrintWhat PrintWhat;
    public int MaxPage;
    [MarshalAs(UnmanagedType.I1)]
    public bool AllowPrintRange;
    [MarshalAs(UnmanagedType.I1)]
    public bool AllowPrintCurrent;
  }
}
