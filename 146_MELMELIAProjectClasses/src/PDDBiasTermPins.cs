/*
 * Bias termination PDD connection between two pins. It creates an NCBiasTermConnector for the
 * resolved pins, connects it directly without using the resolve context, and disconnects it on
 * detach. It reports the BiasTerm compatibility version, which raises the level of any PDD file
 * that holds it.
 */
using MELMELIA.Errors;
using MELMELIA.Locale;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;
using MELMELIA.ProjectClasses.Connections;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Interface to represent PDD bias termination connections.
    /// </summary>
    public class PddBiasTermPins : PddConnection<NCBiasTermConnector>
    {
        public override PddCompatVersion CompatVersion => PddCompatVersion.BiasTerm;

        public PddBiasTermPins(PinRef coupleFrom, PinRef coupleTo)
            : base(coupleFrom, coupleTo, PDDConnType.BiasTerm)
        {
            CreateConnection = (pinFrom, pinTo) => new NCBiasTermConnector(pinFrom, pinTo);
            AddConnection = (cnxn, _) => cnxn.Connect();
            RemoveConnection = cnxn => cnxn.Disconnect();
        }

        /// <summary>
        /// The copy gets cloned pin references and the same location; its connector and checks are
        /// set up afresh by the constructor.
        /// </summary>
        public override IConnection Clone()
        {
            return new PddBiasTermPins(m_connectFrom.Clone(), m_connectTo.Clone())
            {
                Location = Location
            };
        }

        public override bool Equals(IPddConnection item)
        {
            if (!(item is PddBiasTermPins c))
                return false;

            return PinsEqual(c);
        }
    }
}
