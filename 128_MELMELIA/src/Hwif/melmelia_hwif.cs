using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32.SafeHandles;
using MELMELIA.Common;
using Iface = MELMELIA.Hwif.XJLink;
using MELMELIA.Hwif.XJLink1;

namespace MELMELIA.Hwif
{
  /// <summary>
  /// Provides a structure containing the Overlapped byte array for unmanaged code.
  /// </summary>
  /// <remarks>
  /// This class is present because IOCP functionality requires access to an OVERLAPPED
  /// C structure. To provide that in a safe way this class wraps the
  /// Win32 compatible byte array contained within Overlapped. Unmanaged code should
  /// use this class in any marshalling format that supports embedded structures.
  /// </remarks>
  [StructLayout(LayoutKind.Sequential, Size = 40)]
  [System.Runtime.CompilerServices.NativeCppClass]
  unsafe struct OverlappedWrapper
  {
    /// <summary>
    /// Size = 40 and this buffer must stay equal. The bytes are opaque to managed code.
    /// </summary>
    fixed byte _fakeBufferForStructureSize[40];
  }

}

namespace std
{
  /// <summary>
  /// Size = 16 and the fixed buffer must agree, giving the native type its full size.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 16)]
  [System.Runtime.CompilerServices.NativeCppClass]
  unsafe internal struct dt
  {
    fixed byte WrappedBuffer[16];
  }

}

#pragma warning disable 1591
namespace MELMELIA.Hwif
{
  public unsafe delegate void PrintFormattedTextString(string s, string format);
}
#pragma warning restore 1591
