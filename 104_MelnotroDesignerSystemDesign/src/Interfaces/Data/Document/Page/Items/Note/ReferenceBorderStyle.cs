/*
 * Note reference border shapes, each with a description: none, square, circle or triangle.
 */
using System.ComponentModel;

namespace Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note
{
    public enum ReferenceBorderStyle
    {
        [Description("None")]
        None,

        [Description("Square")]
        Square,

        [Description("Circle")]
        Circle,

        [Description("Triangle")]
        Triangle
    }
}
