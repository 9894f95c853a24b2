/*
 * Pairs a linked designator property with the line style used to draw the default connection.
 */
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;

namespace Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults
{
    public interface IPrimitiveDefaultConnection
    {
        PrimitiveDefaultLinkedProperty Designator { get; set; }
        LineStyle LineStyle { get; set; }
    }
}
