/* Stand-in for the Windows user32 library, for the calls the MELMELIA windows make on these paths:
   GetFocus (161 XJForm.ProcessCmdKey) and EnumWindows (136's search for the OrCAD Capture main window).
   The program runs here on Mono's own window system, so the process has no Win32 windows: no Win32
   window has the keyboard focus, and there is no top-level window to enumerate. The library is linked to
   Mono's own user32 support library (libMonoSupportW), so the calls Mono serves there (SendMessageA,
   SetWindowPos, ...) are still found through this one. */
#include <stddef.h>

typedef void *HWND;
typedef int BOOL;
typedef BOOL (*WNDENUMPROC)(HWND hwnd, void *lParam);

HWND GetFocus(void)
{
    return NULL;
}

/* Calls the callback once for each top-level window, of which there are none. */
BOOL EnumWindows(WNDENUMPROC callback, void *lParam)
{
    (void)callback;
    (void)lParam;
    return 1;
}
