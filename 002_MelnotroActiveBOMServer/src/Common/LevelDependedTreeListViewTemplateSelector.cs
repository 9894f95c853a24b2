/*
 * Chooses a tree-list row template by nesting depth. Each TreeListRowData's Level is looked up in
 * the Templates dictionary, and null is returned for other items or for levels with no entry,
 * which lets the control fall back to its default template.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

namespace Melnotro.ActiveBOM.Server.Common
{
    public class LevelDependedTreeListViewTemplateSelector : DataTemplateSelector
    {
        public Dictionary<int, DataTemplate> Templates { get; } = new Dictionary<int, DataTemplate>();

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null) return null;

            int? level = (item as TreeListRowData)?.Level;
            if (!level.HasValue) return null;

            DataTemplate template;
            if (!Templates.TryGetValue(level.Value, out template)) return null;

            return template;
        }
    }
}
