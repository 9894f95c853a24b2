/*
 * Contract for a pin-mapping control. It exposes the current PinMapping, the selected pin index
 * and a live-mode flag, and raises events around a change of selected pin. It also takes status
 * text, per-control error messages, repaint requests and modification notices.
 */
using System;
using System.Windows.Forms;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    public interface IPinMappingCtrl
    {
        bool LiveMode { get; }
        MELMELIA.PinMap.PinMapping PinMapping { get; }
        int SelectedPinIndex { get; }

        event EventHandler SelectedPinChanging;
        event EventHandler<SelectedPinChangedEventArgs> SelectedPinChanged;

        void RepaintConnector();
        void SetStatusText(string statusText);
        void DisplayError(Control control, string ErrorMessage);
        void OnModified();
    }
}
