using System.Windows.Forms;
using MELMELIA.Errors;
using MELMELIA.Help;

namespace MELMELIA.Controls.ExtendedListBox
{
    /// <summary>
    /// List entry for one warning: an error entry whose help (F1) is the warning's page of the XJEase
    /// help, named from its number padded to three digits (warning 7 gives /warnings/W007.html).
    /// </summary>
    public class WarningListBoxItem : ErrorListBoxItem
    {
        private readonly Warning m_warning;

        public WarningListBoxItem(Warning warning, ToolTip tt) : base(warning, tt)
        {
            m_warning = warning;
            SetToolTip("Select and press F1 for more information");
        }

        public override HelpTopic HelpTopic => new HelpTopic("xjease.belritix", "/warnings/W" + ((int)m_warning.Id).ToString("d3") + ".html");
    }
}
