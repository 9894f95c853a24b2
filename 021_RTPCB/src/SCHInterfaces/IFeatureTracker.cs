/*
 * Declares a COM interface, reached through IUnknown, of five drag calls that take no arguments,
 * plus InDrag, which reports a bool.
 */
namespace SCHInterfaces
{
    using System.Runtime.InteropServices;
    using System.Security;

    [ComVisible(true), GuidAttribute("4C6F5445-1C94-47C6-AD97-DEF54EB14748"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFeatureTracker
    {
        void DragBegin();

        void DragComponent();

        void DragSelection();

        void DragFinishing();

        void DragEnd();

        /// <summary>
        /// I1 marshals this bool as one byte, not as a four-byte BOOL.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool InDrag();
    }
}
