/*
 * Callout elbow styles, each with a display description: no elbow, an elbow before the tag, or an
 * elbow under it.
 */
using System.ComponentModel;

namespace Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Callout
{
    public enum CalloutElbowStyle
    {
        [Description("No Elbow")]
        NoElbow,

        [Description("Elbow Before Tag")]
        ElbowBeforeTag,

        [Description("Elbow Under Tag")]
        ElbowUnderTag
    }
}
