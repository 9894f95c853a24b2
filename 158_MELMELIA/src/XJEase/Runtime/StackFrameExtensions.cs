/*
 * Returns a frame's file name with any trailing comma-and-digits suffix removed, so "a.xje,3"
 * becomes "a.xje", and null stays null.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace MELMELIA.XJEase.Runtime
{
  internal static class StackFrameExtensions
  {
    public static string GetSourceFileName(this StackFrame frame)
    {
      var filename = frame.GetFileName();
      return filename != null ? Regex.Replace(filename, @",\d+$", "") : null;
    }
  }
}
