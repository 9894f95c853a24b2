// Stand-in for DevExpress.Xpf.Core (DevExpress.Xpf.Bars): bar items and menu customization actions.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace DevExpress.Xpf.Bars
{
    public enum BarItemDisplayMode { Default, Content, ContentAndGlyph }

    public abstract class BarItem : FrameworkContentElement
    {
        public object Content { get; set; }
        public ImageSource Glyph { get; set; }
        public BarItemDisplayMode BarItemDisplayMode { get; set; }
        public ICommand Command { get; set; }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class BarItemLink : FrameworkContentElement
    {
        public BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; }
        public string BarItemName => Item?.Name;
        public ImageSource Glyph => Item?.Glyph;
    }

    /// <summary>Removes the item with <see cref="ItemName"/> and its links from a menu.</summary>
    public class RemoveBarItemAndLinkAction : DependencyObject
    {
        public string ItemName { get; set; }
    }

    /// <summary>Changes to apply to a menu: items to add and remove actions.</summary>
    public class BarManagerActionCollection : Collection<object>
    {
    }
}
