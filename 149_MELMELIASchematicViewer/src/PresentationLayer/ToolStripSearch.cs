using System;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.SchematicViewer.BusinessLayer.Search;
using MELMELIA.SchematicViewer.UserControls;

namespace MELMELIA.SchematicViewer.PresentationLayer
{
    /// <summary>
    /// A search box on the viewer's tool strip: Enter or F3 steps to the next result, Shift with
    /// them to the previous one. The search itself is the displayer's.
    /// </summary>
    internal abstract class ToolStripSearch : ToolStripControlHost
    {
        private readonly INavigationDisplayer m_displayer;

        protected ToolStripSearch(Form owner, INavigationDisplayer displayer)
            : base(new TextBox { Width = 180 })
        {
            m_displayer = displayer;
            SearchBox.KeyDown += SearchBox_KeyDown;
            SearchBox.TextChanged += (_, e) => OnSearchTextChanged();
        }

        protected TextBox SearchBox => (TextBox)Control;

        public override string Text
        {
            get => SearchBox.Text;
            set => SearchBox.Text = value;
        }

        public void SelectSearchBox()
        {
            SearchBox.Focus();
            SearchBox.SelectAll();
        }

        public bool FindNext()
        {
            PrepareSearch();
            return m_displayer.SelectNext();
        }

        public bool FindPrevious()
        {
            PrepareSearch();
            return m_displayer.SelectPrevious();
        }

        public void ResetSearch(bool removeHighlight)
        {
            m_displayer.ResetSearch(removeHighlight);
        }

        /// <summary>Hands the text in the box to the search before a step.</summary>
        protected abstract void PrepareSearch();

        /// <summary>Changed text starts a new search at the next step.</summary>
        protected virtual void OnSearchTextChanged()
        {
            m_displayer.ResetSearch(false);
        }

        private void SearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.F3)
            {
                if (e.Shift)
                {
                    FindPrevious();
                }
                else
                {
                    FindNext();
                }
                e.Handled = e.SuppressKeyPress = true;
            }
        }
    }

    internal class ToolStripTextSearch : ToolStripSearch
    {
        private readonly ITextSearchController m_controller;

        public ToolStripTextSearch(Form owner, ITextSearchController controller)
            : base(owner, controller)
        {
            m_controller = controller;
        }

        protected override void PrepareSearch()
        {
            m_controller.Keyword = Text;
        }

        protected override void OnSearchTextChanged()
        {
            if (m_controller.Keyword != Text)
            {
                base.OnSearchTextChanged();
            }
        }
    }

    /// <summary>
    /// Searches the netlist: the text in the box names a device, pin or net of the board.
    /// </summary>
    internal class ToolStripNetlistSearch : ToolStripSearch
    {
        private readonly INetlistSearchController m_controller;
        private MELMELIA.Common.IDescriptor m_descriptor;

        public ToolStripNetlistSearch(Form owner, INetlistSearchController controller)
            : base(owner, controller)
        {
            m_controller = controller;
        }

        public bool IncludeBoardsInSearch { get; set; }

        public SchematicSearchStatusWatcher SearchStatusWatcher { get; set; }

        /// <summary>Shows the descriptor in the box and steps to its first result.</summary>
        public void Search(MELMELIA.Common.IDescriptor descriptor)
        {
            m_descriptor = descriptor;
            Text = descriptor.ToString();
            m_controller.SearchDescriptor = descriptor;
            m_controller.SelectNext();
        }

        protected override void PrepareSearch()
        {
            if (m_descriptor != null && m_descriptor.ToString() == Text)
            {
                return;
            }

            var item = m_controller.Search(1, Text, out _, IncludeBoardsInSearch).FirstOrDefault();
            if (item != null)
            {
                m_descriptor = item.Item;
                m_controller.SearchDescriptor = item.Item;
            }
        }
    }
}
