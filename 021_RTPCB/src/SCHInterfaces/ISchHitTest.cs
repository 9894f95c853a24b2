/*
 * Declares a COM-visible, IUnknown-based interface for a hit result: a count with index access
 * over hit objects, several ways to pick one graphical object, and removal of one object.
 */
using System;
using System.Runtime.InteropServices;
using Rt_Schematic;

namespace SCHInterfaces
{
    [ComVisible(true)]
    [Guid("DC29E41A-9AE7-4EF2-9DF5-9C57EBFCFACB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchHitTest
    {
        int HitObjectsCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetHitObjectAtIndex(int argnIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetTopObject();

        /// <summary>
        /// [In] ref passes the caller's TObjectSet by address, and In limits marshaling to the
        /// caller-to-callee direction.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetTopObjectOfKind([In] ref TObjectSet argObjectKind);

        [return: MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetObjectForPopupHint();

        [return: MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetObject_AskUserIfAmbiguous();

        void RemoveObject([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argObject);
    }
}
