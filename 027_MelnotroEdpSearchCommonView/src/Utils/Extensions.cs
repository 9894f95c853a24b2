/*
 * Helpers for WPF content that may sit inside a Windows Forms window, plus a flag telling whether
 * search runs in simplified mode.
 */
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media;

namespace Melnotro.Edp.Search.Common.View.Utils
{
    public static class Extensions
    {
        public static System.Windows.Forms.Form FindWinFormsParentForm(this Visual element)
        {
            // This is null when the visual has no presentation source or its source isn't an HWND
            // source; the method then returns null.
            var hostSource = PresentationSource.FromVisual(element) as HwndSource;
            if (hostSource == null)
            {
                return null;
            }
            // If the Forms control that owns the handle isn't an ElementHost, the cast yields null
            // and so does the method.
            var elementHost = Control.FromChildHandle(hostSource.Handle) as System.Windows.Forms.Integration.ElementHost;
            return elementHost?.FindForm();
        }
    }

    public static class ShellState
    {
        public static bool IsCircuitStudio
        {
            get
            {
                // Gives false when no product features are available.
                return EDP.GlobalVars.ProductFeatures?.GetComponentAndPartSearchFeatures().IsSimplifiedMode() ?? false;
            }
        }
    }
}
