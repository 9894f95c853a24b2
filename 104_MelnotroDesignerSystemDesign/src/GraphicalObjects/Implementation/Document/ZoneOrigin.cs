using System.ComponentModel;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document
{
    /// <summary>
    /// Represents the origin of zone numberings.
    /// </summary>
    public enum ZoneOrigin
    {
        /// <summary>
        /// Numbering starts at the upper left of the drawing.
        /// </summary>
        [Description("Upper Left")]
        TopLeft,

        /// <summary>
        /// Numbering starts at the lower right of the drawing.
        /// </summary>
        [Description("Lower Right")]
        BottomRight,
    }
}
