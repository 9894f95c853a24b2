/*
 * Models a coupling capacitor between two pins. The cap is recorded on each pin's net, and the
 * nets are grouped into a shared coupled-net object whose checks are then run. Couple builds and
 * connects in one call, while the public constructor leaves Connect to the caller. When both pins
 * share one net, the cap is recorded once and no group is touched.
 */
namespace MELMELIA.NetClasses
{
    public class NCCouplingConnector : NCConnectorBase
    {

        public NCCouplingConnector(NCPin pin1, NCPin pin2) : base(pin1, pin2, isPddConnector: true)
        {
        }

        NCCouplingConnector(NCPin pin1, NCPin pin2, bool autoConnect) : base(pin1, pin2, isPddConnector: true)
        {
            if (autoConnect)
                Connect();
        }

        public static NCCouplingConnector Couple(NCPin pin1, NCPin pin2)
        {
            return new NCCouplingConnector(pin1, pin2, true);
        }

        public override void Connect()
        {
            NCNet fromNet = From.Net;
            NCNet toNet = To.Net;
            fromNet.AddCouplingCap(this);
            if (ReferenceEquals(fromNet, toNet))
                return;
            toNet.AddCouplingCap(this);
            // Joins From's group if it has one, otherwise To's; a new group is created only when
            // neither net is in one.
            if (fromNet.CoupledNet != null)
                fromNet.CoupledNet.AddCoupling(this);
            else if (toNet.CoupledNet != null)
                toNet.CoupledNet.AddCoupling(this);
            else
            {
                // The steps below read fromNet.CoupledNet with no null test, so each branch here
                // must leave From's net in a coupled group.
                NCCoupledNet net = new NCCoupledNet(fromNet.Board.Circuit);
                net.AddCoupling(this);
            }

            // Checks are switched on for the group if either net had them on, but the group's
            // checks run in every case.
            if (fromNet.ChecksEnabled || toNet.ChecksEnabled)
                fromNet.CoupledNet.EnableChecks();
            fromNet.CoupledNet.RunAllChecks();
        }

        public override void Disconnect()
        {
            // A same-net cap is recorded only on From's net and belongs to no coupled group.
            NCCoupledNet net = ReferenceEquals(From.Net, To.Net) ? null : From.Net.CoupledNet;
            if (net != null)
            {
                net.RemoveCoupling(this);
                // Clears the group's check results after the cap leaves it.
                net.ClearAllChecks();
            }
            else
                From.Net.RemoveCouplingCap(this);
        }

        public override string ToString()
        {
            return "COUPLE " + base.ToString();
        }
    }
}
