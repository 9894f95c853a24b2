/*
 * Find-in-page for a Chromium browser. It is attached to a browser and an owner window, searches
 * forward or back, exposes the active match's index and bounds, and can be stopped or detached.
 */
using System.Drawing;
using System.Windows.Forms;
using CefSharp.WinForms;
using MELMELIA.Controls.Find;

namespace MELMELIA.Controls.Browser
{
    public interface IWebBrowserFindHandler
    {
        Rectangle ActiveMatchBounds { get; }
        int ActiveMatchIndex { get; }
        int CurrentMatchCount { get; }
        bool IsActive { get; }

        void Attach(ChromiumWebBrowser browser, IWin32Window owner);
        void Detach();
        void FindNext();
        void FindNext(string searchText, FindDirection direction);
        void FindPrevious();
        void ShowDialog();
        void Stop();
    }
}
