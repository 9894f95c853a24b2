/*
 * Supplies the rectangle that bounds a linked property.
 */
using System.Windows;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    public interface ILinkedPropertyBoundsProvider
    {
        Rect GetLinkedPropertyBounds();
    }
}
