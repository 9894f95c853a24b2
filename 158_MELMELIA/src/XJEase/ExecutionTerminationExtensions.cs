using System.Linq;
using MELMELIA.Common;
using MELMELIA.Hwif;

namespace MELMELIA.XJEase {
    public static class ExecutionTerminationExtensions {
        /// <summary>
        /// Evaluates the termination mode represented by the exception.
        /// </summary>
        public static ExecutionTerminationMode GetTerminationMode([NotNull] this XJEaseException e) {
            // Because BrokenChainException derives from XJEaseRuntimeException we need to
            //  check these conditions first.
            if (e is CodeAbortException) {
                return ExecutionTerminationMode.Aborted;
            }

            // The innermost exception in the chain decides the mode, so a wrapper's own type
            // matters only for the abort check above.
            System.Exception inner = e.GetAllExceptions().Last();

            if (inner is BrokenChainException) {
                return ExecutionTerminationMode.BrokenChain;
            }

            // Hardware faults are checked before the general runtime type, so they never count as
            // script runtime errors.
            if (inner is HardwareException) {
                return ExecutionTerminationMode.RuntimeError;
            }

            if (inner is CodeExitException) {
                return ExecutionTerminationMode.Exit;
            }

            if (inner is XJEaseRuntimeException) {
                return ExecutionTerminationMode.XJEaseRuntimeError;
            }

            // Any other innermost exception counts as a runtime error.
            return ExecutionTerminationMode.RuntimeError;
        }

        /// <summary>
        /// Combines two termination modes, using the mode that is furthest along the execution chain.
        /// </summary>
        /// <remarks>
        /// It's possible for two modes that are structurally incomparable in the execution chain, e.g. 'broken chain' and 'manually triggered'
        ///  are both related to 'returned' but not comparable to eachother.
        /// We override this function to consider them comparable and pick one as better or worse as makes sense.
        /// </remarks>
        public static ExecutionTerminationMode GetWorstTerminationMode(this ExecutionTerminationMode mode, ExecutionTerminationMode otherMode) {
            // Priority order is BrokenChain, then ManuallyTriggered, then UserInputTriggered, then
            // anything else. Among those three the higher-priority mode is kept whichever argument
            // it is in.
            switch (mode) {
                case ExecutionTerminationMode.Returned:
                    // Returned is always run immediately after broken chain or manual.
                    return otherMode;
                case ExecutionTerminationMode.BrokenChain:
                case ExecutionTerminationMode.ManuallyTriggered:
                case ExecutionTerminationMode.UserInputTriggered:
                    // Broken chain takes priority over manual trigger, as in this case
                    //  we've forced an early scan, possibly losing auto detect info.
                    // It also costs us a Force Continue.
                    // Manual trigger takes priority over user input because again we are
                    //  forcing an early scan by the Break button, and the ambiguous identify error
                    //  would tell us device information if it got to run.
                    if (otherMode == ExecutionTerminationMode.BrokenChain || (otherMode == ExecutionTerminationMode.ManuallyTriggered && mode == ExecutionTerminationMode.UserInputTriggered)) {
                        return otherMode;
                    }
                    return mode;
            }

            // When neither argument is one of the three priority modes, the first argument wins.
            if (otherMode == ExecutionTerminationMode.BrokenChain || otherMode == ExecutionTerminationMode.ManuallyTriggered || otherMode == ExecutionTerminationMode.UserInputTriggered) {
                return otherMode;
            }

            return mode;
        }
    }
}
