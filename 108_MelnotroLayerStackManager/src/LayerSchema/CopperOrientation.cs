using System.ComponentModel;
using Melnotro.Infrastructure;

namespace Melnotro.LayerStackManager.LayerSchema
{
    /// <summary>
    /// Side of the foil on which the copper lies. Above is 0 and is the default.
    /// </summary>
    public enum CopperOrientation
    {
        /// <summary>
        /// Description supplies the display text, which here matches the member name.
        /// </summary>
        [Description("Above")]
        Above,
        [Description("Below")]
        Below
    }
}
