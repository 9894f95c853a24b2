using System.ComponentModel;

namespace Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items
{
    /// <summary>
    /// Represents a document item anchor type.
    /// </summary>
    public enum AnchorType
    {
        /// <summary>
        /// Anchor at the top left corner of the item.
        /// </summary>
        [Description("Top Left")]
        TopLeft,

        /// <summary>
        /// Anchor at the top middle of the item.
        /// </summary>
        [Description("Top Center")]
        TopCenter,

        /// <summary>
        /// Anchor at the top right of the item.
        /// </summary>
        [Description("Top Right")]
        TopRight,

        /// <summary>
        /// Anchor at the middle left of the item.
        /// </summary>
        [Description("Middle Left")]
        MiddleLeft,

        /// <summary>
        /// Anchor at the center of the item.
        /// </summary>
        [Description("Middle Center")]
        MiddleCenter,

        /// <summary>
        /// Anchor at the middle right of the item.
        /// </summary>
        [Description("Middle Right")]
        MiddleRight,

        /// <summary>
        /// Anchor at the bottom left of the item.
        /// </summary>
        [Description("Bottom Left")]
        BottomLeft,

        /// <summary>
        /// Anchor at the bottom middle of the item.
        /// </summary>
        [Description("Bottom Center")]
        BottomCenter,

        /// <summary>
        /// Anchor at the bottom right of the item.
        /// </summary>
        [Description("Bottom Right")]
        BottomRight
    }
}
