/*
 * Routes mouse gestures in the panel's tree view to the item they hit: a double-click or
 * right-button release whose original source is a text Run calls the matching handler on that
 * Run's DocumentTreeItemBase data context.
 */
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace CSharpPlugin.DocumentPanel
{
    public partial class DocumentTreeViewPanel : UserControl
    {
        public DocumentTreeViewPanel()
        {
            InitializeComponent();
            // Must come after InitializeComponent, which creates the treeView field from the
            // markup.
            CSharpPlugin.Panels.Helpers.MultiSelectTreeViewBehaviour.Apply(treeView);
        }

        private void DoubleClickHandler(object sender, MouseButtonEventArgs e)
        {
            // Events from anything other than a Run, or from a Run not bound to a tree item, are
            // ignored.
            Run viewModel = e.OriginalSource as Run;
            if (viewModel == null)
                return;
            DocumentTreeItemBase dataContext = viewModel.DataContext as DocumentTreeItemBase;
            if (dataContext == null)
                return;

            dataContext.OnMouseDoubleClick();
        }

        private void MouseRightButtonUpHandler(object sender, MouseButtonEventArgs e)
        {
            // Filters the same way as the double-click handler before forwarding.
            Run viewModel = e.OriginalSource as Run;
            if (viewModel == null)
                return;
            DocumentTreeItemBase dataContext = viewModel.DataContext as DocumentTreeItemBase;
            if (dataContext == null)
                return;
            dataContext.OnMouseRightButtonUp();
        }
    }
}
