/*
 * Pin-to-pin connection that reports PhysicalConnectionType.Wire and clones as a Wire; everything
 * else comes from PinToPinConnection.
 */
using System;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections
{
    public class Wire : PinToPinConnection
    {
        public Wire(int id)
            : base(id)
        {
        }

        public override PhysicalConnectionType ConnectionType
        {
            get { return PhysicalConnectionType.Wire; }
        }

        /// <summary>
        /// Passes the source on unchanged to the PinToPinConnection Assign.
        /// </summary>
        public override void Assign(BaseLogicalObject source, Func<int> getId)
        {
            base.Assign(source, getId);
        }

        protected override BaseLogicalObject CreateClone(int id)
        {
            return new Wire(id);
        }
    }
}
