using System.Collections.Generic;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.XJEase.Runtime.Logic
{
    /// <summary>
    /// Class which holds all the information required to streamline the handling of SET statement lines.
    /// Does some work in advance to allow simple repetitive same-line SET statements to be processed more efficiently.
    /// Analysing the same line too many times can cause major stack issues because of the recursion required for parsing the lines,
    /// so such lines are now processed in a flat structure.
    /// </summary>
    internal class CachedSetStmtLineInfo
    {
        // Holds all the blocks to update with corresponding information to update them.
        public readonly Dictionary<RTLogicBlock, BlockUpdateType> BlocksToUpdate;
        // List of data used to update all the pins contained in the statement
        public readonly List<PinUpdateType> PinsToUpdate;
        // List of data used to set all the direction (dir) pins contained in the statement
        public readonly List<PinUpdateType> DirPinsToUpdate;
        // Bus holding all the pins contained in the statement
        public readonly RuntimeBus Bus;
        public readonly bool IsReading;

        /// <summary>
        /// Null lists and dictionaries are replaced with empty ones, so the collections are never
        /// null.
        /// </summary>
        public CachedSetStmtLineInfo(RuntimeBus bus, bool isReading, List<PinUpdateType> pinInfo = null,
                                     List<PinUpdateType> dirPinInfo = null,
                                     Dictionary<RTLogicBlock, BlockUpdateType> blocks = null)
        {
            Bus = bus;
            IsReading = isReading;
            PinsToUpdate = pinInfo ?? new List<PinUpdateType>();
            DirPinsToUpdate = dirPinInfo ?? new List<PinUpdateType>();
            BlocksToUpdate = blocks ?? new Dictionary<RTLogicBlock, BlockUpdateType>();
        }
    }
}
