/*
 * Models a differential termination between two pins, recorded on both pins' nets; TerminatePins
 * creates and connects in one call.
 */
namespace MELMELIA.NetClasses
{
    public class NCDiffTermConnector : NCConnectorBase
    {

        public NCDiffTermConnector(NCPin pin1, NCPin pin2) : base(pin1, pin2, isPddConnector: true)
        {
        }

        NCDiffTermConnector(NCPin pin1, NCPin pin2, bool autoConnect) : base(pin1, pin2, isPddConnector: true)
        {
            if (autoConnect)
                Connect();
        }

        public static NCDiffTermConnector TerminatePins(NCPin pin1, NCPin pin2)
        {
            return new NCDiffTermConnector(pin1, pin2, true);
        }

        public override void Connect()
        {
            From.Net.AddDiffTerm(this);
            // A same-net termination is added once, so that net holds a single entry rather than
            // two.
            if (ReferenceEquals(From.Net, To.Net))
                return;
            To.Net.AddDiffTerm(this);
        }

        public override void Disconnect()
        {
            From.Net.RemoveDiffTerm(this);
            To.Net.RemoveDiffTerm(this);
        }

        public override string ToString()
        {
            return "DIFF_TERM " + base.ToString();
        }
    }
}
