/*
 * Declares the COM interface that holds the set of 3D movies. It counts and iterates them, looks
 * them up by ID or name, adds, deletes and plays them, and tracks the current movie ID.
 * Delete3DMovie and PlayMovie each have a name overload and an ID overload, and each overload has
 * its own vtable slot in declaration order.
 */
using RT_PCB3DMovieMakerInterface;
using System;
using System.Runtime.InteropServices;

namespace PCB3DMovieMakerInterfaces
{
    [ComVisible(true)]
    [Guid("95BEC8DA-287D-4B14-A79A-C004FF3C8752")]
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    public interface IPCB3DMovieManager: IPCB_3DMovieManager
    {
        Int32 GetState_Count();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DMovieIterator Get3DMovieIterator();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DMovie GetState_3DMovieById( [In] Int32 argId );
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DMovie GetState_3DMovieByName( [In, MarshalAs(UnmanagedType.BStr)] String argName );
        Int32 GetState_CurrentMovieID();
        void SetState_CurrentMovieID([In] Int32 argId);
        /// <summary>
        /// AddNew3DMovie returns an Int32 rather than the movie interface.
        /// </summary>
        Int32 AddNew3DMovie( [In, MarshalAs(UnmanagedType.BStr)] String argName );
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean Delete3DMovie([In, MarshalAs(UnmanagedType.BStr)] String argName);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean Delete3DMovie([In] Int32 argId);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean PlayMovie([In, MarshalAs(UnmanagedType.BStr)] String argName);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean PlayMovie([In] Int32 argId);
        Int32 GetState_3DMovieId([In, MarshalAs(UnmanagedType.Interface)] IPCB3DMovie argMovie);
        /// <summary>
        /// The second argument, arg3DMovieToSkip, is the one movie that the duplicate-name check is
        /// told to pass over.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean IsDuplicateMovieName([In, MarshalAs(UnmanagedType.BStr)] String argName, [In, MarshalAs(UnmanagedType.Interface)] IPCB3DMovie arg3DMovieToSkip );
        void Import_FromParameters([In, MarshalAs(UnmanagedType.Interface)] Object argParameters);
        void Export_ToParameters([In, MarshalAs(UnmanagedType.Interface)] Object argParameters);
    }
}
