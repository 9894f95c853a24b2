/*
 * IUnknown-based COM interface through which native callers fetch a report string marshalled as a
 * BSTR.
 */
using System.Runtime.InteropServices;

namespace Melnotro.CrashReport
{
  [Guid("450A24ED-6111-47EB-A984-7909FE8D9D98")]
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IReportData
  {
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetReport();
  }
}
