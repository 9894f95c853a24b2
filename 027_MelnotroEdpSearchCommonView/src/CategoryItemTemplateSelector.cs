using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core.Native;

namespace Melnotro.Edp.Search.Common.View
{
    /// <summary>
    /// Template selector that allows selecting the appropriate item template based on the item type;
    /// </summary>
    public class CategoryItemTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Used for items that are not inside a TreeViewItem.
        /// </summary>
        public DataTemplate HeaderItemTemplate { get; set; }

        // should be used for treeview items/children
        public DataTemplate TreeItemTemplate { get; set; }
        
        /// <summary>
        /// Picks the template by where the container sits, not by the item's type: any TreeViewItem
        /// ancestor means TreeItemTemplate.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return LayoutHelper.FindLayoutOrVisualParentObject<TreeViewItem>(container, false) != null ? this.TreeItemTemplate : this.HeaderItemTemplate;
        }
    }
}
