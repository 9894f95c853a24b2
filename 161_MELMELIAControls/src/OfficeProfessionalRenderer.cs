using System.Windows.Forms;

namespace MELMELIA.Controls
{
    /// <summary>Tool strip renderer with the Office colours, whatever the system colours are.</summary>
    public class OfficeProfessionalRenderer : ToolStripProfessionalRenderer
    {
        public OfficeProfessionalRenderer()
            : base(new ProfessionalColorTable { UseSystemColors = false })
        {
        }
    }
}
