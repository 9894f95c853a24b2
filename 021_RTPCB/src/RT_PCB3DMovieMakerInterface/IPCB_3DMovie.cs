/*
 * Declares an IUnknown-based COM interface for a named movie made of key frames, with a frame
 * rate, an interpolation method and a total duration. Frames can be reached by position, through
 * an iterator, as the next or previous frame around a given time, or as a frame interpolated at a
 * given time by a given method.
 */
using System.Runtime.InteropServices;
namespace RT_PCB3DMovieMakerInterface
{
    [Guid("DD21E885-D091-4585-B8EE-DEA2056E244D"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_3DMovie
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Name();
        void SetState_Name([MarshalAs(UnmanagedType.BStr), In] string argName);
        int GetState_KeyFrameCount();
        int GetState_MovieId();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DKeyFrame GetState_KeyFrameByPos([In] int argId);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DKeyFrame CreateNewKeyFrame();
        double GetState_Duration();
        /// <summary>
        /// Takes the interpolation method on each call, separately from the stored one set through
        /// SetState_FrameInterpolationMethod.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DKeyFrame GetState_InterpolatedKeyFrame([In] double argTime, [In] TPCB_3DKeyFrameInterpolationMethod argMethod);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DKeyFrameIterator GetKeyFrameIterator();
        TPCB_3DKeyFrameInterpolationMethod GetState_FrameInterpolationMethod();
        void SetState_FrameInterpolationMethod([In] TPCB_3DKeyFrameInterpolationMethod argMethod);
        int GetState_FrameRate();
        void SetState_FrameRate([In] int argRate);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DKeyFrame GetState_NextKeyFrame([In] double argTime);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DKeyFrame GetState_PrevKeyFrame([In] double argTime);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsCurrent();
    }
}
