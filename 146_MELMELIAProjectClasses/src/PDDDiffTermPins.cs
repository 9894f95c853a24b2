/*
 * PDD differential termination connection. It builds an NCDiffTermConnector between the two
 * resolved pins, connects it without using the resolve context, and disconnects it when detached.
 * It reports the DiffTerm compatibility version.
 */
using MELMELIA.Errors;
using MELMELIA.Locale;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;
using MELMELIA.ProjectClasses.Connections;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Interface to represent PDD differential termination connections.
    /// </summary>
    public class PddDiffTermPins : PddConnection<NCDiffTermConnector>
    {
        public override PddCompatVersion CompatVersion => PddCompatVersion.DiffTerm;

        public PddDiffTermPins(PinRef coupleFrom, PinRef coupleTo)
            : base(coupleFrom, coupleTo, PDDConnType.DiffTerm)
        {
            CreateConnection = (pinFrom, pinTo) => new NCDiffTermConnector(pinFrom, pinTo);
            AddConnection = (cnxn, _) => cnxn.Connect();
            RemoveConnection = cnxn => cnxn.Disconnect();
        }

        /// <summary>
        /// The copy carries cloned pin references and the same location. Its connector, delegates
        /// and checks are set up afresh by the constructor, so it can be resolved on its own, as
        /// PDDFile.Instantiate does with each clone.
        /// </summary>
        public override IConnection Clone()
        {
            return new PddDiffTermPins(m_connectFrom.Clone(), m_connectTo.Clone())
            {
                Location = Location
            };
        }

        public override bool Equals(IPddConnection item)
        {
            if (!(item is PddDiffTermPins c))
                return false;

            return PinsEqual(c);
        }
    }
}
