/*
 * Declares a parameterless callback whose bool result is marshaled as a single byte.
 */
using System.Runtime.InteropServices;

namespace RT_Outputs
{
  [return: MarshalAs(UnmanagedType.I1)]
  public delegate bool TCheckCancelFunction();
}
