/*
 * PDD couple connection. It creates an NCCouplingConnector between the two resolved pins, connects
 * it directly on resolve, and disconnects it on detach. Reporting Dot6 raises the containing
 * file's compatibility level to at least that version.
 */
using MELMELIA.Errors;
using MELMELIA.Locale;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;
using MELMELIA.ProjectClasses.Connections;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Interface to represent PDD couple connections.
    /// </summary>
    public class PDDCouplePins : PddConnection<NCCouplingConnector>
    {
        public override PddCompatVersion CompatVersion => PddCompatVersion.Dot6;

        public PDDCouplePins(PinRef coupleFrom, PinRef coupleTo)
            : base(coupleFrom, coupleTo, PDDConnType.Couple)
        {
            CreateConnection = (pinFrom, pinTo) => new NCCouplingConnector(pinFrom, pinTo);
            AddConnection = (cnxn, _) => cnxn.Connect();
            RemoveConnection = cnxn => cnxn.Disconnect();
        }

        public override IConnection Clone()
        {
            return new PDDCouplePins(m_connectFrom.Clone(), m_connectTo.Clone())
            {
                Location = Location
            };
        }

        /// <summary>
        /// Equality needs the same concrete type as well as equal pins, so a plain connect between
        /// the same two pins does not match.
        /// </summary>
        public override bool Equals(IPddConnection item)
        {
            if (!(item is PDDCouplePins c))
                return false;

            return PinsEqual(c);
        }
    }
}
