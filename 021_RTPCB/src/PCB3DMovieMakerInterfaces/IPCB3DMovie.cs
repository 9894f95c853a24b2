/*
 * Declares the COM interface of a 3D movie: a named, numbered collection of key frames with a
 * frame rate, an interpolation method and playback. Frames can be reached by position, through an
 * iterator, as the next or previous frame around a time, or as an interpolated frame at a given
 * time. They are added, deleted, updated and moved within the movie. Methods sit in the vtable in
 * declaration order after the IUnknown slots, so reordering them changes which native method each
 * call reaches.
 */
using RT_PCB3DMovieMakerInterface;
using System;
using System.Runtime.InteropServices;

namespace PCB3DMovieMakerInterfaces
{
    [ComVisible(true)]
    [Guid("4A2AEE0D-AFE3-4981-AC8F-90ACADD02F18")]
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    public interface IPCB3DMovie: IPCB_3DMovie
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Name();
        void SetState_Name([In, MarshalAs(UnmanagedType.BStr)] String argName);
        Int32 GetState_KeyFrameCount();
        Int32 GetState_MovieId();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DKeyFrame GetState_KeyFrameByPos([In] Int32 argId);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DKeyFrame CreateNewKeyFrame();
        Double GetState_Duration();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DKeyFrame GetState_InterpolatedKeyFrame([In] Double argTime, [In] TPCB_3DKeyFrameInterpolationMethod argMethod);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DKeyFrameIterator GetKeyFrameIterator();
        TPCB_3DKeyFrameInterpolationMethod GetState_FrameInterpolationMethod();
        void SetState_FrameInterpolationMethod([In] TPCB_3DKeyFrameInterpolationMethod argMethod);
        Int32 GetState_FrameRate();
        void SetState_FrameRate([In] Int32 argRate);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DKeyFrame GetState_NextKeyFrame([In] Double argTime);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DKeyFrame GetState_PrevKeyFrame([In] Double argTime);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_IsCurrent();
        /// <summary>
        /// AddNewKeyFrame returns an Int32, while CreateNewKeyFrame above returns the frame
        /// interface itself.
        /// </summary>
        Int32 AddNewKeyFrame([In, MarshalAs(UnmanagedType.BStr)] String argName);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean DeleteKeyFrame([In] Int32 argId);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean UpdateKeyFrame([In] Int32 argId);
        Int32 GetState_KeyFrameId([In, MarshalAs(UnmanagedType.Interface)] IPCB3DKeyFrame argKeyFrame);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean Play();
        /// <summary>
        /// The two Play overloads occupy separate vtable slots, and this one passes an extra native
        /// pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean Play(IntPtr argToUpdateGrid);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean IsTopKeyFrame( [In, MarshalAs(UnmanagedType.Interface)] IPCB3DKeyFrame argKeyFrame );
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean MoveKeyFrame( [In, MarshalAs(UnmanagedType.Interface)] IPCB3DKeyFrame argToMoveKeyFrame, [In] int argNewPosition );
        void Import_FromParameters([In, MarshalAs(UnmanagedType.Interface)] Object argParameters);
        void Export_ToParameters([In, MarshalAs(UnmanagedType.Interface)] Object argParameters);
    }
}
