/*
 * Declares the IUnknown-based COM interfaces that give managed code a collection of 3D movies. The
 * manager gives a count, finds a movie by integer id or by BSTR name, reads and sets a
 * current-movie id, and hands out an iterator that returns movies one at a time.
 */
namespace RT_PCB3DMovieMakerInterface
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("DBDEAFB8-E9AD-4586-9DB9-AA2E3A614EAA")]
    public interface IPCB_3DMovieIterator
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DMovie GetCurrent();
        /// <summary>
        /// I1 makes the result a single byte instead of the runtime's wider default bool form, so
        /// the implementing side must return a one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool MoveNext();
    }

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("F89F58E8-63FC-4DE0-AB70-4720B0233C51")]
    public interface IPCB_3DMovieManager
    {
        int GetState_Count();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DMovieIterator Get3DMovieIterator();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DMovie GetState_3DMovieById([In] int argId);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DMovie GetState_3DMovieByName([In, MarshalAs(UnmanagedType.BStr)] string argName);
        int GetState_CurrentMovieID();
        void SetState_CurrentMovieID([In] int argId);
    }

    /// <summary>
    /// The byte base type makes each value one byte wide across interop, and 0 and 1 must match the
    /// implementer's constants.
    /// </summary>
    public enum TPCB_3DKeyFrameInterpolationMethod : byte
    {
        ePCB3DKeyFrameInterpolation_SLerp = 0,
        ePCB3DKeyFrameInterpolation_SQuad = 1
    } 
}
