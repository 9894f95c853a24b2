/*
 * Defines two byte-backed enums, one for interactive process identifiers and one for process
 * types, both numbered from zero.
 */
namespace RT_InteractiveProcess
{
    public enum TInteractiveProcessId : byte
    {
        /// <summary>
        /// Members take 0 through 8 implicitly, so inserting one shifts every later value.
        /// </summary>
        pidUndefined,
        pidPcbInteractiveRouting,
        pidPcbInteractiveLengthTuning,
        pidPcbInteractiveDiffPairRouting,
        pidPcbInteractiveMultiRouting,
        pidPcbInteractiveDiffPairLengthTuning,
        pidPcbInteractiveLineRouting,
        pidPcbInteractiveSliding,
        pidPcbInteractiveViaDragging
    }

    public enum TInteractiveProcessType : byte
    {
        /// <summary>
        /// All four values are distinct, so LOCATION_CHANGE (2) and eInteractiveObjectProcess (3)
        /// are not aliases of the first two.
        /// </summary>
        iptGeneralProcess = 0,
        iptPlacement = 1,
        // Names the callers use for these members.
        LOCATION_CHANGE = 2,
        eInteractiveObjectProcess = 3,
    }
}
