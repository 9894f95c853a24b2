/*
 * Adds a footer beneath a DevExpress grid's rows. Once the grid has loaded, the row panel is
 * lifted out of its data presenter and placed in a dock panel together with a content control
 * built from Content and ContentDataTemplate. Both properties are read only at that moment, so
 * later changes do not reach the footer.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Hierarchy;

namespace Melnotro.Edp.Search.Common.View
{
    using DevExpress.Xpf.Core;

    public class AddPostContentBehaviour : Behavior<GridControl>
    {
        private GridControl gridControl;

        public static readonly DependencyProperty ContentDataTemplateProperty = DependencyProperty.RegisterAttached("ContentDataTemplate", typeof(DataTemplate), typeof(AddPostContentBehaviour), new FrameworkPropertyMetadata { });
        public DataTemplate ContentDataTemplate
        {
            get { return (DataTemplate)GetValue(ContentDataTemplateProperty); }
            set
            {
                SetValue(ContentDataTemplateProperty, value);
            }
        }

        public static readonly DependencyProperty ContentProperty = DependencyProperty.RegisterAttached("Content", typeof(object), typeof(AddPostContentBehaviour), new FrameworkPropertyMetadata { }); 
        public object Content
        {
            get { return GetValue(ContentProperty); }
            set
            {
                SetValue(ContentProperty, value);
            }
        }

        protected override void OnAttached()
        {
            this.gridControl = this.AssociatedObject;
            this.gridControl.Loaded += this.GridControlOnLoaded;
        }

        private void GridControlOnLoaded(object sender, RoutedEventArgs e)
        {
            var hierarchyPanel = LayoutHelper.FindElementByType<HierarchyPanel>(gridControl);
            // On a repeated Loaded event the panel's parent is already the dock panel built below,
            // so this cast yields null and the rebuild is skipped.
            var dataPresenter = hierarchyPanel.Parent as DataPresenter;

            if (dataPresenter == null)
                return;

            // An element can have only one visual parent, so the panel must be detached before it
            // is added to the new container.
            hierarchyPanel.RemoveFromVisualTree();

            // With LastChildFill set, the footer, which is added last, takes whatever space
            // remains below the rows.
            DockPanel newContainer = new DockPanel { LastChildFill = true};
            hierarchyPanel.SizeChanged += (o, args) => newContainer.UpdateLayout();
            UIElement footer = new ContentControl { Content = Content, ContentTemplate = ContentDataTemplate };   

            DockPanel.SetDock(hierarchyPanel, Dock.Top);
            DockPanel.SetDock(footer, Dock.Bottom);

            newContainer.Children.Add(hierarchyPanel);
            newContainer.Children.Add(footer);
            dataPresenter.Content = newContainer;
        }
    }
}
