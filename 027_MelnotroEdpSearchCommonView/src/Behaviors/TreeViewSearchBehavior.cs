/*
 * Selects a search hit in a tree whose ancestors may still be collapsed. It expands the path from
 * the top down and selects the target once the target's container exists. Expanding can leave
 * child containers ungenerated for a while, so each level may wait for its generator before it
 * moves on.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Extensions;
using TreeView = Melnotro.Controls.Wpf.TreeView;

namespace Melnotro.Edp.Search.Common.View.Behaviors
{
    public class TreeViewSearchBehavior : ItemsControlSearchBehavior<TreeView>
    {
        /// <summary>
        /// Looks up the container for the first path element, expands it and recurses on the rest
        /// of the path. An empty path, or an element with no container, stops here and nothing is
        /// selected. Reference equality decides when the target is reached. For example, the path
        /// [A, B, C] with target C expands A, then B, then selects C.
        /// </summary>
        private void ExpandPathAndSelectItem(System.Collections.Generic.ICollection<object> path, object target)
        {
            if (!path.Any())
            {
                return;
            }
            var item = path.First();
            var treeItem = AssociatedObject.ContainerFromItem(item);
            if (treeItem == null)
            {
                return;
            }

            if (item == target)
            {
                SelectItem(treeItem);
                return;
            }

            var subPath = path.Skip(1).ToList();
            treeItem.IsExpanded = true;

            // The children of a newly expanded item may not have containers yet, so the recursion
            // waits for the generator to report ContainersGenerated. The handler removes itself
            // after that first success, so later regenerations do not run the path again.
            if (treeItem.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                EventHandler onStatusChanged = null;
                onStatusChanged = (sender, eventArgs) =>
                {
                    if (treeItem.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                    {
                        ExpandPathAndSelectItem(subPath, target);
                        treeItem.ItemContainerGenerator.StatusChanged -= onStatusChanged;
                    }
                };
                treeItem.ItemContainerGenerator.StatusChanged += onStatusChanged;

                return;
            }
            ExpandPathAndSelectItem(subPath, target);
        }

        private void SelectItem(TreeViewItem item)
        {
            item.IsSelected = true;
        }

        protected override void SelectItem(object item)
        {
            // The reversed path is used front first, so its first element must be one whose
            // container the tree can find directly.
            var path = GetItemPath(item).Reverse().ToArray();
            ExpandPathAndSelectItem(path, item);
        }
    }
}
