/*
 * Declares the managed view of a native COM message bar. It offers read-only identity properties,
 * a visibility flag, page management, and a set of echo and flag calls, all carried out by the
 * native object. It derives from IZDG_DEMessageBar, but a ComImport interface takes no vtable
 * slots from the interface it extends, so the members listed here, in this order, must match the
 * native vtable in full. Each Set call has a matching Reset call that takes no argument.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Lordalia.LE
{
    [GuidAttribute("D0775521-CC00-11D4-832A-00E02932A7B8")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface IZDG_LibMessageBar : Lordalia.LE.IZDG_DEMessageBar
    {
        /// <summary>
        /// Name and Caption have only getters here, so this interface offers no way to change them;
        /// each read makes a fresh call into the native object.
        /// </summary>
        [DispId(1610743808)]
        string Name
        {
            [DispId(1610743808)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610743809)]
        string Caption
        {
            [DispId(1610743809)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Application and Parent come back as IDispatch typed as object, so callers must cast them
        /// or use late binding to reach their members.
        /// </summary>
        [DispId(1610743810)]
        object Application
        {
            [DispId(1610743810)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(1610743811)]
        object Parent
        {
            [DispId(1610743811)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// The bool travels as a VARIANT_BOOL in both directions; [param: In] on the setter marks
        /// the value as flowing only into native code.
        /// </summary>
        [DispId(1610743812)]
        bool Visible
        {
            [DispId(1610743812)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [DispId(1610743812)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }

        /// <summary>
        /// Type returns a plain int with no enum alias attached, so nothing on the managed side
        /// restricts its range.
        /// </summary>
        [DispId(1610809344)]
        int Type
        {
            [DispId(1610809344)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// ActivePage is read-write, with its setter taking a BSTR that is passed in only, like
        /// Visible's.
        /// </summary>
        [DispId(1610874880)]
        string ActivePage
        {
            [DispId(1610874880)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1610874880)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// AppendPage takes both a page name and a class name, while AppendDefaultPage and
        /// RemovePage take only the name.
        /// </summary>
        [DispId(1610874882)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void AppendPage([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.BStr)] string ClassName);

        [DispId(1610874883)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void AppendDefaultPage([In, MarshalAs(UnmanagedType.BStr)] string Name);

        [DispId(1610874884)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void RemovePage([In, MarshalAs(UnmanagedType.BStr)] string Name);

        [DispId(1610940416)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Open();

        /// <summary>
        /// EchoLine and EchoMessage each pass one BSTR in; only EchoMessage has a Reset counterpart
        /// in this interface.
        /// </summary>
        [DispId(1610940417)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void EchoLine([In, MarshalAs(UnmanagedType.BStr)] string bstrMsg);

        /// <summary>
        /// Each Set call here takes a string named bstrFileName, and its matching Reset call below
        /// takes nothing.
        /// </summary>
        [DispId(1610940418)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetBatchError([In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);

        [DispId(1610940419)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ResetBatchError();

        [DispId(1610940420)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetBatchWarning([In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);

        [DispId(1610940421)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ResetBatchWarning();

        [DispId(1610940422)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void EchoMessage([In, MarshalAs(UnmanagedType.BStr)] string bstrMsg);

        [DispId(1610940423)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ResetMessage();

        [DispId(1610940424)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetError([In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);

        [DispId(1610940425)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ResetError();

        [DispId(1610940426)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetWarning([In, MarshalAs(UnmanagedType.BStr)] string bstrFileName);

        [DispId(1610940427)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ResetWarning();
    }
}
