/*
 * Keeps one stack frame as the values the text report prints. Missing file, module or method data
 * become empty strings, so column widths can always be measured.
 */
using System.Diagnostics;
using System.IO;

namespace Melnotro.CrashReport
{
  internal class ReportCallStackItem
  {
    public ReportCallStackItem(StackFrame frame)
    {
      this.NativeOffset = frame.GetNativeOffset();
      this.LineNumber = frame.GetFileLineNumber();
      // Path returns null for a null file name, which becomes empty; the line number is 0 when no
      // symbols exist.
      this.UnitName = Path.GetFileNameWithoutExtension(frame.GetFileName()) ?? "";

      var method = frame.GetMethod();
      this.ModuleName = method == null || method.Module == null ? "" : method.Module.Name;
      this.MethodName = method == null || method.ReflectedType == null ? "" : method.ReflectedType.FullName + "." + method.Name;
    }

    public int NativeOffset
    {
      get;
      set;
    }

    public int LineNumber
    {
      get;
      set;
    }

    public string ModuleName
    {
      get;
      set;
    }

    public string UnitName
    {
      get;
      set;
    }

    public string MethodName
    {
      get;
      set;
    }
  }
}
