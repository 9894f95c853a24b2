using System.Linq;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.XJEase.Runtime.Logic
{
    /// <summary>
    /// Contains all the relevant data to check at the link cycle for fail states from an output being driven externally.
    /// </summary>
    internal class OutputBlockCheckData
    {
        /// <summary>
        /// Drive value and component that are checked at the link cycle for an output being driven
        /// externally.
        /// </summary>
        public readonly RTNet Net;
        public readonly bool DriveVal;
        public readonly RTComponent RelevantComp;

        public OutputBlockCheckData(RTNet net, bool driveValue, RTComponent component)
        {
            Net = net;
            DriveVal = driveValue;
            RelevantComp = component;
        }
    }
}
