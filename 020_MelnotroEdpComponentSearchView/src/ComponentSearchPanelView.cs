using System;
using Melnotro.Edp.ComponentSearch.Interfaces;

namespace Melnotro.Edp.ComponentSearch.View
{
    /// <summary>
    /// The host's view of the Components panel. It tells when the host made the panel's window
    /// (PanelCreated) and when the panel is shown or hidden (PanelStateChanged).
    /// </summary>
    public class ComponentSearchPanelView : DXP.ServerPanelView
    {
        public ComponentSearchPanelView(PanelControl panel, string viewName, string caption)
            : base(panel, viewName, caption)
        {
            Panel = panel;
            panel.VisibleChanged += (sender, args) => PanelStateChanged?.Invoke(this, new PanelStateEventArgs(panel.Visible));
        }

        public PanelControl Panel { get; }

        public bool PanelCreated { get; private set; }

        public event EventHandler<PanelStateEventArgs> PanelStateChanged;

        public override void ParentWindowCreated()
        {
            PanelCreated = true;
            base.ParentWindowCreated();
        }

        public override void ParentWindowDestroyed()
        {
            PanelCreated = false;
            base.ParentWindowDestroyed();
        }
    }
}
