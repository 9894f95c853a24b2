/*
 * Two contracts for checking, reading, setting and resetting a relative position on document
 * items. The non-generic form works on any DrawingDocumentItem with a base RelativePosition. The
 * generic form narrows both the item type and the position type.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Maneuvering;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    /// <summary>
    ///     Represents storage of a RelativePosition.
    ///     Provides ability to set or reset RelativePosition on item.
    /// </summary>
    public interface IRelativePositionProvider
    {
        bool CanApplyRelativePosition(DrawingDocumentItem item);

        RelativePosition GetRelativePosition(DrawingDocumentItem item);

        void SetRelativePosition(DrawingDocumentItem item, RelativePosition position);

        void ResetPosition(DrawingDocumentItem item);
    }

    /// <summary>
    /// Because TItem is declared "in", a provider built for a base item type can be used where a
    /// provider for a derived item type is expected.
    /// </summary>
    public interface IRelativePositionProvider<in TItem, TPosition>
        where TItem : DrawingDocumentItem
        where TPosition : RelativePosition
    {
        bool CanApplyRelativePosition(TItem item);
        TPosition GetRelativePosition(TItem item);
        void SetRelativePosition(TItem item, TPosition position);
        void ResetPosition(TItem item);
    }
}
