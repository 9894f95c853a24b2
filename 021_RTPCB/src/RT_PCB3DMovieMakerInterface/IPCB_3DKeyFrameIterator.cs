/*
 * Declares an IUnknown-based COM iterator over key frames; because of its I1 marshalling,
 * MoveNext's bool crosses as a single byte.
 */
using System.Runtime.InteropServices;
namespace RT_PCB3DMovieMakerInterface
{
    [Guid("66A33D25-A6D6-4305-9966-E012839647D7"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_3DKeyFrameIterator
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DKeyFrame GetCurrent();
        [return: MarshalAs(UnmanagedType.I1)]
        bool MoveNext();
    }
}
