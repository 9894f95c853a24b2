using System;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.TestCoverage
{
    /// <summary>
    /// Simple holding class that can be used to pass info about extra driven nodes to LogicExerciser at construction time.
    /// </summary>
    internal class ExtraDrivenNode
    {
        public ILogicBlockNode Node { get; }
        public TTPinVal DriveValue { get; }
        /// <summary>Set as true to always drive 'Node' to 'DriveValue', as in any defined test bus state, setting os true is undesirable
        /// as it would be too restrictive to find all states that might be exercised by a defect</summary>
        public bool OverridesOutputValueAndPower { get; }

        public ExtraDrivenNode(ILogicBlockNode node, TTPinVal driveValue, bool overridesOutputValueAndPower = false)
        {
            // Null node is rejected; the drive value is taken as given, including Unknown.
            Node = node ?? throw new ArgumentNullException(nameof(node));
            DriveValue = driveValue;
            OverridesOutputValueAndPower = overridesOutputValueAndPower;
        }
    }
}
