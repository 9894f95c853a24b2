/*
 * Flag test in which a zero flag counts as set only when no flag is set.
 */
namespace MELMELIA.XJEase.Runtime
{
  internal static class SvfStaplOptionsExtensions
  {
    public static bool IsSet(this SvfStaplOptions flags, SvfStaplOptions flag)
    {
      return (flags == 0 && flag == 0) || (flags & flag) != 0;
    }
  }
}
