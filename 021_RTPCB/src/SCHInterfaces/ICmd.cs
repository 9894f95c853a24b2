/*
 * Declares the COM contract for an interactive command object. It has lifecycle calls (Init,
 * Finish, Cancel), state exchanged as BSTR strings, mouse, wheel and key callbacks that receive
 * TLocation or key codes, and accessors for a nested sub-command and an event handler list. Slots
 * follow declaration order after IUnknown.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
    [Guid( "48920054-6E5C-4CFB-8867-06600571FC7C" )]
    [ComVisible( true )]
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    public interface ICmd
    {
        void Init();
        void Finish();
        void Cancel();
        void Draw();
        [return: MarshalAs( UnmanagedType.BStr )]
        String GetCreationParams();
        [return: MarshalAs( UnmanagedType.I1 )]
        Boolean SetStateFromString( [MarshalAs( UnmanagedType.BStr )] String argState );
        [return: MarshalAs( UnmanagedType.I1 )]
        Boolean IsDone();
        [return: MarshalAs( UnmanagedType.I1 )]
        Boolean FinishedSuccessfully();
        [return: MarshalAs( UnmanagedType.Interface )]
        ISCH_GraphicalViewInterface GetSchView();
        void OnTimer();
        void OnPaint( rt_basic.TMsg argMsg );
        [return: MarshalAs( UnmanagedType.I1 )]
        Boolean ProcessMessage( rt_basic.TMsg argMsg );
        void OnMouseMove( rt_basic.TLocation argPoint );
        void OnLButtonDown( rt_basic.TLocation argPoint );
        void OnLButtonUp( rt_basic.TLocation argPoint );
        void OnLButtonDblClick( rt_basic.TLocation argPoint );
        void OnRButtonDown( rt_basic.TLocation argPoint );
        void OnRButtonUp( rt_basic.TLocation argPoint );
        void OnRButtonDblClick( rt_basic.TLocation argPoint );
        void OnMButtonDown( rt_basic.TLocation argPoint );
        void OnMButtonUp( rt_basic.TLocation argPoint );
        /// <summary>
        /// The wheel callbacks take a step count along with the location.
        /// </summary>
        void OnWheelDown( rt_basic.TLocation argPoint, Int32 argWheelSteps );
        void OnWheelUp( rt_basic.TLocation argPoint, Int32 argWheelSteps );
        /// <summary>
        /// Unlike the mouse callbacks, which return nothing, each key callback returns a one-byte
        /// boolean to its caller.
        /// </summary>
        [return: MarshalAs( UnmanagedType.I1 )]
        Boolean OnKeyDown( Int32 argKey );
        [return: MarshalAs( UnmanagedType.I1 )]
        Boolean OnKeyUp( Int32 argKey );
        [return: MarshalAs( UnmanagedType.I1 )]
        Boolean OnSysKeyDown( Int32 argKey );
        [return: MarshalAs( UnmanagedType.I1 )]
        Boolean OnSysKeyUp( Int32 argKey );
        void OnPauseRunningProcess();
        void OnResumeRunningProcess();
        [return: MarshalAs( UnmanagedType.Interface )]
        ICmd GetSubCmd();

        [return: MarshalAs( UnmanagedType.Interface )]
        IEventHandlersList GetHandlers();
    }
}
