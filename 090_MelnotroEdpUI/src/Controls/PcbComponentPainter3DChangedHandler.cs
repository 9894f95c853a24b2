/*
 * Adapts a bool callback to the PCB component painter's 3D-changed handler interface and forwards
 * each event's value unchanged.
 */
using RT_PCB;
using System;

namespace Melnotro.Edp.UI.Controls
{
    internal class PcbComponentPainter3DChangedHandler : IPCB_ComponentPainter3DChangedHandler
    {
        private readonly Action<bool> on3DChanged;

        internal PcbComponentPainter3DChangedHandler(Action<bool> on3DChanged)
        {
            // Rejects a null callback here, so Handle3DChangedEvent can call it without a check.
            this.on3DChanged = on3DChanged ?? throw new ArgumentNullException(nameof(on3DChanged));
        }

        public void Handle3DChangedEvent(bool argValue)
        {
            on3DChanged(argValue);
        }
    }
}
