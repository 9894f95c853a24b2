using System;

namespace Melnotro.Designer.SystemDesign.Implementation.Hosting
{
    /// <summary>
    /// Represents methods of highlight items.
    /// </summary>
    [Flags]
    public enum HighlightMethod
    {
        /// <summary>
        /// Item will be highlighted by zoom.
        /// </summary>
        Zoom      = 0,

        /// <summary>
        /// Item will be highlighted by selection.
        /// </summary>
        Select    = 1,
    }
}
