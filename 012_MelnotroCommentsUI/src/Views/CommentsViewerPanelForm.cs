using System.Windows.Forms;
using Melnotro.Comments.UI.Interfaces;

namespace Melnotro.Comments.UI.Views
{
    /// <summary>The host panel form holding the comments panel.</summary>
    public class CommentsViewerPanelForm : DXP.ServerPanelForm
    {
        public void Initialize(IWinFormsHosted panel)
        {
            var control = panel.HostControl;
            control.Dock = DockStyle.Fill;
            Controls.Add(control);
        }
    }
}
