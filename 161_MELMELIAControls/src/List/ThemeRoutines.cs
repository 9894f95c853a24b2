/*
 * Declares P/Invoke entry points into uxtheme.dll, the Windows visual styles API, for drawing
 * themed parts of the list control. A caller opens a theme handle for a window class list with
 * OpenThemeData. It then passes that handle, a device context, and part and state ids to the
 * DrawTheme functions. Finally it releases the handle with CloseThemeData. The class holds no
 * state; every member is a static extern.
 */
namespace MELMELIA.Controls.List
{
    using System;
    using System.Runtime.InteropServices;

    internal sealed class ThemeRoutines
    {
        /// <summary>
        /// Returns nonzero while visual styles are on, so callers can check this before using the
        /// themed drawing routines.
        /// </summary>
        [DllImport("uxtheme.dll", CharSet = CharSet.Auto)]
        public static extern int IsThemeActive();

        /// <summary>
        /// Returns a theme handle, or zero if no matching theme data is available for the class
        /// list.
        /// </summary>
        [DllImport("uxtheme.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr OpenThemeData(IntPtr hWnd, [MarshalAs(UnmanagedType.LPTStr)] String classList);

        [DllImport("uxtheme.dll", CharSet = CharSet.Auto)]
        public static extern void CloseThemeData(IntPtr hTheme);

        /// <summary>
        /// The rects are passed by ref because the native function takes pointers; clipRect limits
        /// where the part is painted.
        /// </summary>
        [DllImport("uxtheme.dll", CharSet = CharSet.Auto)]
        public static extern void DrawThemeBackground(
            IntPtr hTheme,
            IntPtr hDC,
            int partId,
            int stateId,
            ref RECT rect,
            ref RECT clipRect);

        [DllImport("uxtheme.dll", CharSet = CharSet.Auto)]
        public static extern void DrawThemeEdge(
            IntPtr hTheme,
            IntPtr hDC,
            int partId,
            int stateId,
            ref RECT destRect,
            uint edge,
            uint flags,
            ref RECT contentRect);

        [DllImport("uxtheme.dll", CharSet = CharSet.Auto)]
        public static extern void DrawThemeIcon(
            IntPtr hTheme,
            IntPtr hDC,
            int partId,
            int stateId,
            ref RECT rect,
            IntPtr hIml,
            int imageIndex);

        /// <summary>
        /// Unlike the other declarations, this one uses Unicode marshalling. A charCount of -1
        /// tells the native call to read the text up to its terminating null.
        /// </summary>
        [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
        public static extern void DrawThemeText(
            IntPtr hTheme,
            IntPtr hDC,
            int partId,
            int stateId,
            [MarshalAs(UnmanagedType.LPTStr)] String text,
            int charCount,
            uint textFlags,
            uint textFlags2,
            ref RECT rect);

        /// <summary>
        /// Paints the parent window's background behind the given rect, for controls whose themed
        /// parts leave areas uncovered.
        /// </summary>
        [DllImport("uxtheme.dll", CharSet = CharSet.Auto)]
        public static extern void DrawThemeParentBackground(
            IntPtr hWnd,
            IntPtr hDC,
            ref RECT rect);

        [DllImport("uxtheme.dll", CharSet = CharSet.Auto)]
        public static extern void SetWindowTheme(
            IntPtr hWnd,
            string subAppName,
            string subIdList);
    }
}
