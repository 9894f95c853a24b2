using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    /// <summary>
    /// Represents document item containing line style.
    /// </summary>
    public interface ILineStyleHolder
    {
        /// <summary>
        /// Line style that can be read and replaced on an item.
        /// </summary>
        LineStyle LineStyle { get; set; }
    }
}
