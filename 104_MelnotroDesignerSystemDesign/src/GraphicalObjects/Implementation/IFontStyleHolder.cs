using System.Windows.Media;

using Melnotro.Designer.SystemDesign.UI.Graphics.Font;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    /// <summary>
    /// Represents document item containing font style &amp; color.
    /// </summary>
    public interface IFontStyleHolder
    {
        /// <summary>
        /// Font and colour are set separately; callers that change both must set both.
        /// </summary>
        FontStyle Font { get; set; }

        Color Color { get; set; }
    }
}
