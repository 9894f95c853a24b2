namespace Melnotro.Controls.Wpf
{
    // The library's own versions of the standard controls; they take the library's styles.
    public class Button : System.Windows.Controls.Button { }

    public class CheckBox : System.Windows.Controls.CheckBox { }

    public class RadioButton : System.Windows.Controls.RadioButton { }

    public class ToggleButton : System.Windows.Controls.Primitives.ToggleButton { }

    public class TextBox : System.Windows.Controls.TextBox { }

    public class TextBlock : System.Windows.Controls.TextBlock { }

    public class ComboBox : System.Windows.Controls.ComboBox { }

    public class ListView : System.Windows.Controls.ListView { }

    public class TreeView : System.Windows.Controls.TreeView
    {
        /// <summary>The framework tree's non-public IsSelectionChangeActive flag; null where the framework has none.</summary>
        public static readonly System.Reflection.PropertyInfo IsSelectionChangeActiveProperty =
            typeof(System.Windows.Controls.TreeView).GetProperty("IsSelectionChangeActive", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

        /// <summary>The tree item showing the data item, searched through the expanded levels.</summary>
        public System.Windows.Controls.TreeViewItem ContainerFromItem(object item)
        {
            return ContainerFromItem(this, item);
        }

        private static System.Windows.Controls.TreeViewItem ContainerFromItem(System.Windows.Controls.ItemsControl parent, object item)
        {
            if (parent.ItemContainerGenerator.ContainerFromItem(item) is System.Windows.Controls.TreeViewItem direct)
                return direct;
            foreach (var child in parent.Items)
            {
                if (parent.ItemContainerGenerator.ContainerFromItem(child) is System.Windows.Controls.TreeViewItem childContainer)
                {
                    var found = ContainerFromItem(childContainer, item);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }
    }

    public class Expander : System.Windows.Controls.Expander { }

    public class ContextMenu : System.Windows.Controls.ContextMenu { }

    public class ScrollViewer : System.Windows.Controls.ScrollViewer { }
}
