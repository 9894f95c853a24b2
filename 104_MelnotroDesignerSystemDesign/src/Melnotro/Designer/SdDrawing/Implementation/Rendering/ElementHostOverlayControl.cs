using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Melnotro.Designer.SdDrawing.Implementation.Rendering
{
    /// <summary>
    /// Transparent canvas whose background still receives mouse hits and passes left clicks on to
    /// its children.
    /// </summary>
    public class ElementHostOverlayControl: Canvas
    {
        public ElementHostOverlayControl()
        {
            this.Background = Brushes.Transparent;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // The same event args object is raised again on every child in turn.
            foreach (var child in this.Children)
            {
                ((UIElement)child).RaiseEvent(e);
            }
        }
    }
}
