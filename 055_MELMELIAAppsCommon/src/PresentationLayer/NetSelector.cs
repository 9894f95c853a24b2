using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.AppsCommon.AppSettings;
using MELMELIA.AppsCommon.Categories;
using MELMELIA.AppsCommon.FileSystem;
using MELMELIA.AppsCommon.PresentationLayer;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.Common.Container;
using MELMELIA.Controls;
using MELMELIA.Controls.Local;

namespace MELMELIA.AppsCommon.PresentationLayer
{
    /// <summary>
    /// Abstract for callers; the designer creates ConcreteNetSelector instead.
    /// </summary>
    [NonDesignable]
    [TypeDescriptionProvider(typeof(MELMELIA.Controls.ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteNetSelector))]
    public abstract class NetSelector : Selector<NetDescriptor>
    {
        /// <summary>
        /// Query for net information sensitive to access control
        /// </summary>
        [Autowire]
        protected IQueryNetController QueryNet { get; private set; }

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

        protected override void SetExplorerMenuItem(ViewToolStripItems view, MELMELIA.Common.NetDescriptor item)
        {
            // The item argument is ignored; the menu uses every selected net, and non-net nodes
            // such as categories are skipped.
            view.SetNets(m_treeSelector.SelectedNodes.Select(t => t.Tag).OfType<NetDescriptor>());
        }

        protected override IEnumerable<NetDescriptor> GetElements()
        {
            // QueryNet is filled by autowiring and must be set before the tree is populated.
            return QueryNet.GetNetsInCircuit();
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

    public class AllNetSelector : NetSelector
    {
        public AllNetSelector()
        {
            AccessibleDevicesVisible = false;
        }

        /// <summary>
        /// The base handler runs first, then the whole current selection is dragged, not only the
        /// node under the cursor.
        /// </summary>
        protected override void OnItemDragSelector(ItemDragEventArgs e)
        {
            base.OnItemDragSelector(e);

            // Set allowed effects
            DoDragDrop(m_treeSelector.SelectedNodes, DragDropEffects.Move);
        }
    }
}
