using System.ComponentModel;

namespace Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Callout
{
    /// <summary>
    /// Represents the position of the Callout Elbow.
    /// </summary>
    public enum CalloutElbowPosition
    {
        /// <summary>
        /// Position the Callout Elbow is on the right side from the content.
        /// </summary>
        [Description("Right")]
        Right,

        /// <summary>
        /// Position the Callout Elbow is on the left side from the content.
        /// </summary>
        [Description("Left")]
        Left,
    }
}
