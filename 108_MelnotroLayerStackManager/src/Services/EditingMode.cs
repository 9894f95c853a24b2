using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Validation;

namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Specifies the document data editing mode.
    /// </summary>
    public enum EditingMode
    {
        /// <summary>
        /// Free editing. No automatic checking or correction of document data.
        /// </summary>
        Free,

        /// <summary>
        /// Constrained editing. Editor will always ensure that impedance profiles, transmission lines,
        /// via spans, and drill/laser spans are always constraint-free and optimal.
        /// </summary>
        Constrained,

        /// <summary>
        /// Auto correct editing. Editor will invoke auto-correct processes on editing results.
        /// </summary>
        AutoCorrect,

        // Other names the callers use for the same values.
        Raw = Free,
        Cooked = AutoCorrect,
        PreserveLayerStackElectricalParameters = AutoCorrect,
    }
}
