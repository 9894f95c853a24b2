using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.DI;

namespace MELMELIA.Controls.Selectors
{
    /// <summary>
    /// Abstract for callers; the designer creates ConcreteNetSelector instead.
    /// </summary>
    [NonDesignable]
    [TypeDescriptionProvider(typeof(MELMELIA.Controls.ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteNetSelector))]
    public abstract class NetSelector : Selector<NetDescriptor>
    {
        [Autowire]
        private readonly INetSelectorQueryService m_query;

        #region public constructors

        protected NetSelector()
            : this("Net Selector")
        {
        }

        protected NetSelector(string headerText)
            : base(headerText)
        {
            // Nets are filtered on a single text rather than a split filter.
            SplitFilter = false;
        }

        #endregion

        /// <summary>
        /// Shows the query's category of this name (e.g. CategoryName.AllNets) with the nets of one board.
        /// </summary>
        public void CreateCategoriesAndPopulate(string categoryName, string boardName)
        {
            CreateCategoriesAndPopulate(m_query.DefaultCategories.Where(c => c.DisplayName == categoryName), new[] { boardName });
        }

        protected override void SetExplorerMenuItem(IViewToolStripItems view)
        {
            // The menu uses every selected net, and non-net nodes such as categories are skipped.
            view.SetNets(m_treeSelector.SelectedNodes.Select(t => t.Tag).OfType<NetDescriptor>());
        }

        protected override IEnumerable<NetDescriptor> GetElements()
        {
            // The query is filled by autowiring and must be set before the tree is populated.
            return m_query.NetsInCircuit;
        }

        protected override string GetElementName(NetDescriptor element, Category<NetDescriptor> category, bool includeBoardName)
        {
            return element.ToString(includeBoardName);
        }

        protected override string GetBoardName(NetDescriptor element)
        {
            return element.BoardName;
        }

        protected override string GetFilterText(NetDescriptor element, bool includeBoardName)
        {
            return element.ToString(includeBoardName);
        }
    }
}
