/*
 * Declares a settings form that plugs into the external-form framework. It adds a library-type
 * query and state-control calls to the form members.
 */
using System;
using System.Runtime.InteropServices;
using RT_ClientServerInterface;

namespace RT_IntegratedLibrary
{
    [Guid("FA1F4722-0083-49D0-842A-CE6D9CFACBBF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ILibraryReportExternalSettings : RT_ClientServerInterface.IExternalForm
    {
        /// <summary>
        /// The inherited form members are declared again here because an IUnknown interop interface
        /// gets vtable slots only from its own declarations, in order.
        /// </summary>
        void SetParentWindow([In] [MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IExternalFormHolder argParentWindow );
        void ParentWindowCreated();
        void ParentWindowDestroyed();
        void GetBounds(ref Int32 argLeft, ref Int32 argTop, ref Int32 argWidth, ref Int32 argHeight );
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetCaption();
        IntPtr GetHandle();
        void Hide();
        void SetBounds(Int32 argLeft, Int32 argTop, Int32 argWidth, Int32 argHeight );
        void SetFocus();
        void Show();
        void FocusFirstTabStop();
        /// <summary>
        /// Removing these two entries would shift GetLibraryType and every later member to another
        /// vtable slot.
        /// </summary>
        void DoNotUse_GetDrawPreviews_0();
        void DoNotUse_SetDrawPreviews_1();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetLibraryType();
        void GetStateControls();
        void SetStateControls();
    }
}
