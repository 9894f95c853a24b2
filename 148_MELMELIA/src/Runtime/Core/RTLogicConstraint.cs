using MELMELIA.Common;

namespace MELMELIA.Runtime.Circuit
{
    public partial class RTLogicConstraint
    {
        /// <summary>A drive-value constraint set by the runtime itself (not power/ground, not a connection-test constant, no source location).</summary>
        public RTLogicConstraint(RTLogicBlockNode n, DriveValue val)
            : this(n, val, false, false, FileLocation.Empty)
        {
        }

        /// <summary>A drive-value constraint without source location.</summary>
        public RTLogicConstraint(RTLogicBlockNode n, DriveValue val, bool isConnTestConst)
            : this(n, val, false, isConnTestConst, FileLocation.Empty)
        {
        }

        /// <summary>An output-type constraint without source location.</summary>
        public RTLogicConstraint(RTLogicBlockNode n, TTOutputType type)
            : this(n, type, FileLocation.Empty)
        {
        }

        /// <summary>" at file(line)" for a constraint from source code, else empty.</summary>
        private string LocationString => Location.IsEmpty ? string.Empty : " at " + Location;
    }
}
