/*
 * A transparent canvas that forwards each left button press to every child under the pointer,
 * raising a new MouseLeftButtonDown on each of them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Melnotro.Designer.SdDrawing.Implementation.Rendering
{
    public class ElementHostOverlayControl: Canvas
    {
        public ElementHostOverlayControl()
        {
            this.Background = Brushes.Transparent;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Each child under the mouse gets its own copy of the event args.
            foreach (var child in this.Children)
            {
                var element = (UIElement)child;
                // InputHitTest takes a point in the child's own coordinates, so the position is
                // taken relative to each child. A null result means the press missed that child.
                if (element.InputHitTest(e.GetPosition(element)) == null)
                {
                    continue;
                }

                var args = new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, e.ChangedButton)
                {
                    RoutedEvent = UIElement.MouseLeftButtonDownEvent
                };
                element.RaiseEvent(args);
            }
        }
    }
}
