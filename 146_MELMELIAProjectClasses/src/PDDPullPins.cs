/*
 * A PDD pull connection between two pins, realised as an NCPullConnector. It equals only another
 * pull connection that joins the same two pins.
 */
using System;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses.Connections;

namespace MELMELIA.ProjectClasses
{
    public class PDDPullPins : PddConnection<NCPullConnector>
    {
        public PDDPullPins(PinRef connectFrom, PinRef connectTo)
            : base(connectFrom, connectTo, PDDConnType.Pull)
        {
            CreateConnection = (pinFrom, pinTo) => new NCPullConnector(pinFrom, pinTo);

            // Adding a connector calls Connect on it and removing one calls Disconnect. The second
            // argument passed to AddConnection is not used.
            AddConnection = (cnxn, _) =>
            {
                cnxn.Connect();
            };

            RemoveConnection = (cnxn) =>
            {
                cnxn.Disconnect();
            };
        }

        public override IConnection Clone()
        {
            // The copy gets cloned pin references and the same Location.
            return new PDDPullPins((PinRef) m_connectFrom.Clone(), (PinRef) m_connectTo.Clone())
            {
                Location = Location
            };
        }

        // Implementation of IEquatable<PddConnection>
        public override Boolean Equals(IPddConnection item)
        {
            // A connection of any other type, or null, is not equal.
            PDDPullPins pullPin = item as PDDPullPins;
            if (pullPin == null)
            {
                return false;
            }
            
            // PinsEqual matches the ends in either order, so A–B equals B–A.
            return PinsEqual(pullPin);
        }
    }
}
