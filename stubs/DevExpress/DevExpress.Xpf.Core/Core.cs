// Stand-in for DevExpress.Xpf.Core (DevExpress.Xpf.Core, DevExpress.Xpf.Core.Native): tree helpers and drag-drop base types.
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace DevExpress.Xpf.Core.Native
{
    public static class LayoutHelper
    {
        /// <summary>Walks visual parents (logical ones where there is no visual parent) and returns the first <typeparamref name="T"/>.</summary>
        public static T FindParentObject<T>(DependencyObject child) where T : class
        {
            for (var current = child; current != null; current = GetParent(current))
                if (current is T found) return found;
            return null;
        }

        public static T FindLayoutOrVisualParentObject<T>(DependencyObject child, bool useLogicalTree) where T : class
        {
            for (var current = child; current != null;
                 current = useLogicalTree ? (LogicalTreeHelper.GetParent(current) ?? GetVisualParent(current)) : GetParent(current))
                if (current is T found) return found;
            return null;
        }

        /// <summary>Depth-first search of the visual tree below <paramref name="element"/>.</summary>
        public static T FindElementByType<T>(this FrameworkElement element) where T : FrameworkElement
        {
            if (element is T self) return self;
            int count = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < count; i++)
                if (VisualTreeHelper.GetChild(element, i) is FrameworkElement child && FindElementByType<T>(child) is T found)
                    return found;
            return null;
        }

        private static DependencyObject GetVisualParent(DependencyObject d)
            => d is Visual || d is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(d) : null;

        private static DependencyObject GetParent(DependencyObject d) => GetVisualParent(d) ?? LogicalTreeHelper.GetParent(d);
    }

    public interface IDataRowEventArgs
    {
        object Row { get; }
    }

    public interface IDataRowEventArgsConverter
    {
        object GetDataRow(RoutedEventArgs e);
    }
}

namespace DevExpress.Xpf.Core
{
    public interface IDropTarget
    {
        void Drop(UIElement source, Point pt);
        void OnDragLeave();
        void OnDragOver(UIElement source, Point pt);
    }

    public interface ISupportDragDrop
    {
        IDropTarget CreateEmptyDropTarget();
    }

    public abstract class DragDropManagerBase : DependencyObject
    {
    }

    /// <summary>Adorner that shows one child element over the adorned element.</summary>
    public class AdornerContainer : Adorner
    {
        private readonly UIElement child;

        public AdornerContainer(UIElement adornedElement, UIElement child) : base(adornedElement)
        {
            this.child = child;
            AddVisualChild(child);
        }

        protected override int VisualChildrenCount => 1;

        protected override Visual GetVisualChild(int index) => child;

        protected override Size MeasureOverride(Size constraint)
        {
            child.Measure(constraint);
            return AdornedElement.RenderSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            child.Arrange(new Rect(finalSize));
            return finalSize;
        }
    }
}

namespace DevExpress.Xpf.Core
{
    public delegate void DragLeaveEventHandler(object sender, DragLeaveEventArgs e);

    public class DragLeaveEventArgs : RoutedEventArgs
    {
    }
}
