/*
 * Turns raw WH_CBT hook callbacks into typed window events. CbtHook casts each hook code to
 * CbtHookAction. For window creation, destruction and activation, it reads the window handle from
 * wParam, looks up the window's class name and title, and raises the matching event before passing
 * the callback on to the base class. CbtEventArgs carries that snapshot of the window, and
 * HookEventArgs carries the raw code and parameters.
 */
using System;
using MELMELIA.Common;
using MELMELIA.Win32;

namespace MELMELIA.Controls
{
    public class CbtEventArgs : EventArgs
    {
        public readonly IntPtr Handle;
        public readonly string Title;
        public readonly string ClassName;
        public readonly bool IsDialogWindow;

        internal CbtEventArgs( IntPtr handle, string title, string className, bool isDialog )
        {
            Handle = handle;
            Title = title;
            ClassName = className;
            IsDialogWindow = isDialog;
        }
    }

    public class HookEventArgs : EventArgs
    {
        public readonly HookCode HookCode;
        public UIntPtr WParam;
        public UIntPtr LParam;

        public HookEventArgs( Win32.HookCode nCode, UIntPtr wParam, UIntPtr lParam )
        {
            HookCode = nCode;
            WParam = wParam;
            LParam = lParam;
        }
    }

    public class CbtHook : WindowsHook
    {
        public event EventHandler<CbtEventArgs> WindowCreated;
        public event EventHandler<CbtEventArgs> WindowDestroyed;
        public event EventHandler<CbtEventArgs> WindowActivated;

        public CbtHook()
            : base( HookType.WH_CBT )
        {
        }

        protected override void OnHookInvoked(HookEventArgs e)
        {
            // Codes other than these three raise no event here, but they still reach the base
            // handler below.
            switch ( (CbtHookAction)e.HookCode )
            {
                case CbtHookAction.CreateWnd:
                    OnWindowCreated( e.WParam );
                    break;
                case CbtHookAction.DestroyWnd:
                    OnWindowDestroyed( e.WParam );
                    break;
                case CbtHookAction.Activate:
                    OnWindowActivated( e.WParam );
                    break;
            }
            base.OnHookInvoked( e );
        }

        protected virtual void OnWindowCreated( UIntPtr wParam )
        {
            if ( WindowCreated != null )
            {
                WindowCreated( this, GetWindowData( wParam ) );
            }
        }

        protected virtual void OnWindowDestroyed( UIntPtr wParam )
        {
            if ( WindowDestroyed != null )
            {
                WindowDestroyed( this, GetWindowData( wParam ) );
            }
        }

        protected virtual void OnWindowActivated( UIntPtr wParam )
        {
            if ( WindowActivated != null )
            {
                WindowActivated( this, GetWindowData( wParam ) );
            }
        }

        private CbtEventArgs GetWindowData( UIntPtr wParam )
        {
            // For these three CBT codes, wParam holds the handle of the window concerned.
            IntPtr handle = wParam.ToIntPtr();
            string className = User.GetClassName( handle );
            string title = User.GetWindowText( handle );
            // Only windows of the standard Win32 dialog class "#32770" are flagged as dialogs, and
            // AbortableMessageBox relies on this flag to pick the window it tracks.
            bool isDialog = className == "#32770";
            return new CbtEventArgs( handle, title, className, isDialog );
        }
    }

    /// <summary>
    /// Values run consecutively from zero, so CreateWnd is 3, DestroyWnd 4 and Activate 5, matching
    /// the numeric CBT hook codes that the cast in OnHookInvoked depends on.
    /// </summary>
    internal enum CbtHookAction
    {
        MoveSize = 0,
        MinMax,
        QS,
        CreateWnd,
        DestroyWnd,
        Activate,
        ClickSkipped,
        KeySkipped,
        SysCommand,
        SetFocus
    }
}
