/*
 * Extends RelativePosition's Offset with an anchor on the item, an anchor on its parent, and an
 * orthogonal rotation, all freely settable.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;
    using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

    public class LinkedItemRelativePosition : RelativePosition
    {
        public AnchorType Anchor { get; set; }

        public AnchorType ParentAnchor { get; set; }

        public OrthogonalRotation Rotation { get; set; }
    }
}
