using System.ComponentModel;

namespace Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items
{
    /// <summary>
    ///     Represents a document arrowhead style.
    /// </summary>
    public enum ArrowHeadStyle
    {
        /// <summary>
        ///     Lack of an arrow.
        /// </summary>
        [Description("None")]
        None,

        /// <summary>
        ///     Filled arrow.
        /// </summary>
        [Description("Filled Arrow")]
        FilledArrow,

        /// <summary>
        ///     Filled circle.
        /// </summary>
        [Description("Filled Circle")]
        FilledCircle,

        /// <summary>
        ///     Hollow(transparent) arrow.
        /// </summary>
        [Description("Hollow Arrow")]
        HollowArrow,

        /// <summary>
        ///     Hollow(transparent) circle.
        /// </summary>
        [Description("Hollow Circle")]
        HollowCircle,

        /// <summary>
        ///     Open arrow.
        /// </summary>
        [Description("Open Arrow")]
        OpenArrow,

        /// <summary>
        ///     Slash-style arrow.
        /// </summary>
        [Description("Slash")]
        Slash,

        /// <summary>
        /// Values after Slash have no summaries; their order is kept, as the numbers follow it.
        /// </summary>
        [Description("GOST Arrow")]
        GostArrow,

        [Description("Filled Arrow Top Only")]
        FilledArrowTopOnly,

        [Description("Filled Arrow Bottom Only")]
        FilledArrowBottomOnly
    }
}
