/*
 * Declares a COM-visible extension of ISchCommandManager whose methods take objects as strings,
 * single objects, selections or lists, and move, rotate, mirror, align and transact on them.
 */
using System;
using RT_CommonInterfaces;
using rt_basic;
using RT_SafeInterfaceList;
using Rt_Schematic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
    /// <summary>
    /// Because the interface is IUnknown-based, COM callers reach methods by vtable slot, so the
    /// member order after the inherited members must not change.
    /// </summary>
    [ComVisible(true), Guid("5AD9FCD2-7B21-44AC-98D3-FDF69809F685"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchCommandManagerExt : ISchCommandManager
    {
        void SetObjects([In, MarshalAs(UnmanagedType.Interface)]IWideStrings argObjects);
        void Move(int argDx, int argDy);
        void Rotate([In]TLocation argCenter, TRotationBy90 argRotation);
        void Mirror([In]TLocation argAxis);
        void AlignToGrid();
        /// <summary>
        /// I1 marshals the result as one byte instead of the default four-byte Win32 BOOL, so
        /// native implementations must return a one-byte boolean.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool BeginTransaction(TSchCommandType argCommandType);
        void StoreChanges();
        void RevertChanges();
        void UpdateSchData();
        /// <summary>
        /// The flag is passed as a one-byte boolean too.
        /// </summary>
        void EnableRobots([MarshalAs(UnmanagedType.I1)]bool argEnable);
        void SetObject([In, MarshalAs(UnmanagedType.Interface)]IGraphicalObject argObject);
        void SetSelectedObjects([In, MarshalAs(UnmanagedType.Interface)]ISelectedObjects argSelectedObjects);
        void SetObjectList([In, MarshalAs(UnmanagedType.Interface)]ISafeInterfaceList argList);
        void ForwardChanges([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argObject);
        void UpdatePinsAndReroute();
    }
}
