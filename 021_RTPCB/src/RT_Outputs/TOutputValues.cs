/*
 * Byte-packed result record with two int counts, then DocumentData, which SizeConst 1 marshals
 * inline as exactly one TDocumentOutputValues element.
 */
using System.Runtime.InteropServices;

namespace RT_Outputs
{
  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  public struct TOutputValues
  {
    public int PageSetCount;
    public int DocumentCount;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
    public TDocumentOutputValues[] DocumentData;
  }
}
