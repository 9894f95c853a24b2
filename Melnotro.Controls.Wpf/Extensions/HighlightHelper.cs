using System;
using System.Linq;
using System.Windows;

namespace Melnotro.Controls.Wpf.Extensions
{
    /// <summary>Marks the texts of a view that contain any of the given keywords (for searches in option pages).</summary>
    public static class HighlightHelper
    {
        public static void HighlightKeywords(this FrameworkElement element, string commaSeparatedKeywords)
        {
            if (element == null)
                return;
            var texts = DependencyObjectHelper.FindVisualChildren<FrameworkElement>(element, PanelProperties.ElementSearchable, PanelProperties.AcceptElementChildrenWhileTraversingVisualTree).ToList();
            PanelProperties.ClearHighlighting(texts);
            var keywords = (commaSeparatedKeywords ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(k => k.Trim()).Where(k => k.Length > 0);
            foreach (var keyword in keywords)
                PanelProperties.FilterWithHighlight(texts, keyword);
        }
    }

    /// <summary>Tree view helpers (the tree view itself finds item containers: TreeView.ContainerFromItem).</summary>
    public static class TreeViewExtensions
    {
    }
}
