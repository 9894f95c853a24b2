using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Validation;

namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Determines the direction in which the layer/branch section stack will be inserted.
    /// </summary>
    public enum LayerStackInsertDirection
    {
        /// <summary>
        /// Insert the layer/branch section stack before the first layer of the stack.
        /// </summary>
        Before,
        /// <summary>
        /// Insert the layer/branch section stack after the last layer of the stack.
        /// </summary>
        After,
        /// <summary>
        /// Insert the layer/branch section stack as new stack having substacks. 
        /// </summary>
        In,

        // Other names the callers use for the same values.
        Above = Before,
        Up = Before,
        Below = After,
        Down = After,
        AddStack = After,
        Inside = In,

        // Board (rigid-flex) inserts: before the branch, or beside the selected section.
        BeforeBranch = In + 1,
        Parallel = In + 2,
    }
}
