/*
 * Adorner that places a host element holding an edit text box over the adorned element, shown or
 * hidden through UpdateVisibilty. The text box's Text is bound two-way to the Value property of
 * contentHolder. While the adorner is visible, each layout pass of the host queues a focus
 * request. When the host gains focus, the text is refreshed from the source and fully selected.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using Melnotro.Controls.Wpf;
using TextBox = Melnotro.Controls.Wpf.TextBox;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.Controls.EditBoxControl
{
    internal sealed class EditBoxAdorner : Adorner
    {
        private readonly VisualCollection visualChildren;

        private readonly FrameworkElement contentHolder;
        private readonly UIElement hostElement;

        private readonly TextBox editElement;

        public const double ExtraWidth = 15;

        private bool isVisible;
        private Canvas canvas;

        public EditBoxAdorner(UIElement adornedElement, UIElement adorningElement, TextBox editElement,
            FrameworkElement contentHolder) : base(adornedElement)
        {
            hostElement = adorningElement;

            visualChildren = new VisualCollection(this);
            this.editElement = editElement;
            this.contentHolder = contentHolder;
            BuildTextBox();
        }

        public void UpdateVisibilty(bool visible)
        {
            isVisible = visible;
            // Only measure is invalidated. MeasureOverride reads isVisible and also enables or
            // disables the host.
            InvalidateMeasure();
        }

        protected override Size MeasureOverride(Size constraint)
        {
            hostElement.IsEnabled = isVisible;

            // get desired size of adornedElement    
            if (isVisible)
            {
                AdornedElement.Measure(constraint);
                hostElement.Measure(constraint);

                // When visible, the width comes from the adorned element and the height from the
                // host. When hidden, the adorner measures to zero and the host is disabled.
                return new Size(AdornedElement.DesiredSize.Width, hostElement.DesiredSize.Height);
            }
            return new Size(0, 0);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The host fills the arranged area while visible and gets an empty rectangle
            // otherwise.
            hostElement.Arrange(isVisible
                ? new Rect(0, 0, finalSize.Width, finalSize.Height)
                : new Rect(0, 0, 0, 0));
            return finalSize;
        }

        protected override int VisualChildrenCount => visualChildren.Count;

        protected override Visual GetVisualChild(int index)
        {
            return visualChildren[index];
        }

        private void BuildTextBox()
        {
            // The canvas becomes the only visual child, so VisualChildrenCount is 1 and index 0
            // returns the canvas.
            canvas = new Canvas();
            canvas.Children.Add(hostElement);
            visualChildren.Add(canvas);
            var editBoxBinding = new Binding("Value")
            {
                Mode = BindingMode.TwoWay,
                Source = contentHolder
            };

          editElement.SetBinding(System.Windows.Controls.TextBox.TextProperty, editBoxBinding);

            hostElement.LayoutUpdated += OnTextBoxLayoutUpdated;
            hostElement.GotFocus += OnTextBoxGotFocus;
        }

        private void OnTextBoxGotFocus(object sender, RoutedEventArgs e)
        {
            var binding = editElement.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty);
            // Pulls the current Value into the box before editing starts.
            binding?.UpdateTarget();

            // Selection is queued at Background priority so it runs after the focus change has
            // been processed.
            hostElement?.Dispatcher?.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                editElement.SelectAll();
            }));
        }

        private void OnTextBoxLayoutUpdated(object sender, EventArgs e)
        {
            if (isVisible)
            {
                // Focus is queued at Background priority and requested again after every layout
                // pass while the adorner is visible.
                hostElement?.Dispatcher?.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    editElement.Focus();
                }));
            }
        }
    }
}
