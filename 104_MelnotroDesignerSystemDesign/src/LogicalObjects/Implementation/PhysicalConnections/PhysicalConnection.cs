/*
 * Base for physical links that carry a designator and a connection type and expose their pins
 * through an abstract net.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections
{
    public abstract class PhysicalConnection : ParametrizedObject
    {
        public PhysicalConnection(int id)
            : base(id)
        {
        }

        public override LogicalObjectKind Kind
        {
            get { return LogicalObjectKind.PhysicalConnection; }
        }

        public string Designator { get; set; }

        public abstract PhysicalConnectionType ConnectionType { get; }

        /// <summary>
        /// Subclasses choose the net; PinToPinConnection returns its PinPair.
        /// </summary>
        public abstract BaseNet Net { get; }

        public IEnumerable<Pin> Pins
        {
            // Yields an empty sequence when Net is null, so callers never get null here.
            get { return Net?.Pins ?? Enumerable.Empty<Pin>(); }
        }

        /// <summary>
        /// The cast throws InvalidCastException if source is not a PhysicalConnection.
        /// </summary>
        public override void Assign(BaseLogicalObject source, Func<int> getId)
        {
            base.Assign(source, getId);
            var physicalConnection = (PhysicalConnection)source;
            Designator = physicalConnection.Designator;
        }
    }
}
