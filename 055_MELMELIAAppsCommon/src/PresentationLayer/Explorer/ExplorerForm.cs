using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.PresentationLayer.Explorer
{
    /// <summary>
    /// The board explorer window: lists the item or pin chain currently explored.
    /// </summary>
    public class ExplorerForm : Form
    {
        private readonly ListBox m_view = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        private List<IDescriptor> m_currentView = new List<IDescriptor>();

        public ExplorerForm(string projectName)
        {
            Text = string.IsNullOrEmpty(projectName) ? "Explorer" : "Explorer - " + projectName;
            ShowInTaskbar = false;
            Controls.Add(m_view);
        }

        /// <summary>The items of the current view, in chain order.</summary>
        public IEnumerable<IDescriptor> CurrentView => m_currentView;

        /// <summary>Explores the given pin chain from its first pin.</summary>
        public void ResetCurrentView(List<PinDescriptor> chain)
        {
            SetView(chain.Cast<IDescriptor>());
        }

        /// <summary>Explores a single pin, net or device.</summary>
        public void ResetCurrentView(IDescriptor item)
        {
            SetView(new[] { item });
        }

        /// <summary>Lists the current view again, e.g. after the project changed.</summary>
        public void RefreshView()
        {
            SetView(m_currentView.ToList());
        }

        private void SetView(IEnumerable<IDescriptor> items)
        {
            m_currentView = items.ToList();
            m_view.BeginUpdate();
            m_view.Items.Clear();
            foreach (IDescriptor item in m_currentView)
            {
                m_view.Items.Add(item.ToString(true));
            }
            m_view.EndUpdate();
        }
    }
}
