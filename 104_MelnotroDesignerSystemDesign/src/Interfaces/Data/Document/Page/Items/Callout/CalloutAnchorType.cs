using System.ComponentModel;

namespace Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Callout
{
    /// <summary>
    /// Represents the type of Callout anchor.
    /// </summary>
    public enum CalloutAnchorType
    {
        /// <summary>
        /// Anchor is the point on page.
        /// </summary>
        PointOnPage,

        /// <summary>
        /// Anchor is the content point.
        /// </summary>
        ContentPoint,

        /// <summary>
        /// Anchor is snap.
        /// </summary>
        Snap
    }
}
