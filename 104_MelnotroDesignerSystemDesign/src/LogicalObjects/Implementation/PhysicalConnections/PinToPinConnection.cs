/*
 * Physical connection between two pins whose net is a PinPair held in a settable field. It reports
 * PhysicalConnectionType.PinToPin and is the base of Wire and InternalConnection.
 */
using System;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections
{
    public class PinToPinConnection : PhysicalConnection
    {
        private PinPair pinPair;

        public PinToPinConnection(int id)
            : base(id)
        {
        }

        public override PhysicalConnectionType ConnectionType
        {
            get { return PhysicalConnectionType.PinToPin; }
        }

        /// <summary>
        /// This is null until PinPair is set, and in that case the inherited Pins is empty.
        /// </summary>
        public override BaseNet Net { get { return PinPair; } }

        public PinPair PinPair { get { return pinPair; } set { pinPair = value; } }

        public override void Assign(BaseLogicalObject source, Func<int> getId)
        {
        }

        protected override BaseLogicalObject CreateClone(int id)
        {
            return new PinToPinConnection(id);
        }
    }
}
