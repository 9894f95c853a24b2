using System.Collections.Generic;
using System.Windows.Forms;
using MELMELIA.Controls;
using MELMELIA.Controls.GridModel;

namespace MELMELIA.DeveloperCommon.PresentationLayer.Dialogs
{
    /// <summary>Shows the details of one library file (its properties, one grid row each).</summary>
    [Lifetime(Lifetime.InstancePerDependency)]
    public class LibraryFileDetailsDialog : Form
    {
        private readonly ModelGridPanel m_detailsGridPanel = new ModelGridPanel { Dock = DockStyle.Fill };

        public LibraryFileDetailsDialog()
        {
            var closeButton = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(m_detailsGridPanel);
            Controls.Add(closeButton);
            CancelButton = closeButton;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Width = 600;
            Height = 400;
        }

        public void Populate(string fileName, IEnumerable<IEnumerable<IGridCell>> details)
        {
            Text = "Details - " + fileName;
            m_detailsGridPanel.Grid.SetModel(details);
        }
    }
}
