/*
 * Plain PDD connect connection that joins two pins with an NCConnector. Unlike the other PDD
 * connection kinds, it hands the connector to the resolve context to connect and removes it
 * through the inherited RemoveConnector. It keeps the default Base compatibility version.
 */
using MELMELIA.Errors;
using MELMELIA.Locale;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;
using MELMELIA.ProjectClasses.Connections;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Interface to represent PDD connect connections.
    /// </summary>
    public class PDDConnectPins : PddConnection<NCConnector>
    {
        public PDDConnectPins(PinRef connectFrom, PinRef connectTo)
            : base(connectFrom, connectTo, PDDConnType.Connect)
        {
            CreateConnection = (pinFrom, pinTo) => new NCConnector(pinFrom, pinTo, true);
            AddConnection = (cnxn, context) => context.Connect(cnxn);
            RemoveConnection = RemoveConnector;
        }

        public override IConnection Clone()
        {
            return new PDDConnectPins(m_connectFrom.Clone(), m_connectTo.Clone())
            {
                Location = Location
            };
        }

        /// <summary>
        /// Only another PDDConnectPins can be equal; a couple or termination between the same pins
        /// does not match.
        /// </summary>
        public override bool Equals(IPddConnection item)
        {
            if (!(item is PDDConnectPins c))
                return false;
            return PinsEqual(c);
        }
    }
}
