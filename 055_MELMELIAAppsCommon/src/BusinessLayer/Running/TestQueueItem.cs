using System;
using MELMELIA.AppsCommon.CommonComponents;

namespace MELMELIA.AppsCommon.BusinessLayer.Running {
    /// <summary> An item in the test queue, i.e. a scheduled run function. </summary>
    /// <remarks> Replaces the <see cref="ValueTuple{RunFunction, LoopState}"/> scheme. </remarks>
    /// <param name="Function"> The run function. </param>
    /// <param name="State"> The loop state. </param>
    public record TestQueueItem(RunFunction Function, LoopState State) {
        /// <summary>
        /// Lets existing (RunFunction, LoopState) tuples be used wherever a queue item is expected.
        /// </summary>
        public static implicit operator TestQueueItem((RunFunction, LoopState) t)
            => new(t.Item1, t.Item2);

        /// <summary>
        /// Omits the loop state when it equals default(LoopState), so plain entries show only the
        /// function.
        /// </summary>
        public override string ToString()
            => State == default(LoopState) ? $"{Function}" : $"{Function} [{State}]";
    }
}
