/*
 * Pin-to-pin connection that differs only by reporting PhysicalConnectionType.Internal and cloning
 * as an InternalConnection.
 */
using System;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections
{
    public class InternalConnection : PinToPinConnection
    {
        public InternalConnection(int id)
            : base(id)
        {
        }

        public override PhysicalConnectionType ConnectionType
        {
            get { return PhysicalConnectionType.Internal; }
        }

        /// <summary>
        /// Adds nothing to the copy; it hands the source straight to the PinToPinConnection Assign.
        /// </summary>
        public override void Assign(BaseLogicalObject source, Func<int> getId)
        {
            base.Assign(source, getId);
        }

        protected override BaseLogicalObject CreateClone(int id)
        {
            return new InternalConnection(id);
        }
    }
}
