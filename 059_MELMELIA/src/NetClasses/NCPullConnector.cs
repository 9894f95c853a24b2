/*
 * Models a pull resistor between two pins that also validates itself and reports one error or
 * warning to observers. Pull creates and connects in one call. Connect registers the device on
 * both nets and runs Check. When Check passes, it updates the float value of the net that is not
 * treated as power or ground. Check sorts the two nets by power/ground category. Disconnect clears
 * the reports, unregisters the device and refreshes both nets' float values. Attach wires an
 * observer to both report containers.
 */
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.NetClasses
{
    public class NCPullConnector : NCConnectorBase, ICheck, IErrorAndWarningObservable
    {
        /// <summary>
        /// Each container holds the latest report; SetWarning and AddError replace it, and
        /// ClearCheck sets both to null.
        /// </summary>
        private readonly WarningContainer m_warning = new WarningContainer(null);
        private readonly ErrorContainer m_error = new ErrorContainer(null);

        public NCPullConnector(NCPin pin1, NCPin pin2) : base(pin1, pin2, isPddConnector: true)
        {
        }

        NCPullConnector(NCPin pin1, NCPin pin2, bool autoConnect) : base(pin1, pin2, isPddConnector: true)
        {
            if (autoConnect)
                Connect();
        }

        public static NCPullConnector Pull(NCPin pin1, NCPin pin2)
        {
            return new NCPullConnector(pin1, pin2, true);
        }

        public override void Connect()
        {
            NCNet fromNet = From.Net;
            NCNet toNet = To.Net;
            fromNet.AddPullDevice(this);

            // A same-net pull is registered once and skips Check and the float update.
            if (ReferenceEquals(fromNet, toNet))
                return;
            toNet.AddPullDevice(this);
            // If From's net is power or ground, To's net is updated, otherwise From's; e.g. From
            // on a ground net and To on a signal net updates To's net.
            if (Check())
            {
                if (fromNet.IsPowerGround)
                    toNet.SetFloatValue();
                else
                    fromNet.SetFloatValue();
            }
        }

        public override void Disconnect()
        {
            // Reports are cleared first, then both nets drop the device and recompute their float
            // values.
            ClearCheck();
            From.Net.RemovePullDevice(this);
            To.Net.RemovePullDevice(this);
            From.Net.SetFloatValue();       // remember to update value for rest of P/G net
            To.Net.SetFloatValue();
        }

        public override string ToString()
        {
            return "PULL " + base.ToString();
        }

        void SetWarning(WarningId warnID, params object[] args)
        {
            m_warning.Value = new Warning(warnID, args);
        }

        void AddError(Error err)
        {
            m_error.Value = err;
        }

        //ICheck implementation
        public void ClearCheck()
        {
            m_error.Value = null;
            m_warning.Value = null;
        }

        public bool Check()
        {
            NCPin pin1 = m_pins[0];
            NCPin pin2 = m_pins[1];
            NCNet net1 = pin1.Net;
            NCNet net2 = pin2.Net;
            NetCategory netCategory1 = net1.Category;
            NetCategory netCategory2 = net2.Category;

            // With neither net power or ground, an error is raised only when both nets have more
            // than one connected pin; e.g. 3 pins and 1 pin falls through and passes.
            if (!net1.IsPowerGround && !net2.IsPowerGround)
            {
                if (net1.ConnectedPinCount > 1 && net2.ConnectedPinCount > 1)
                {
                    Error error = new Error($"Pull resistor {pin1.Component.ToLink()}: neither '{net1.ToLink()}' or '{net2.ToLink()}' is a power or ground net.");
                    error.Screens = new[] { ScreenId.PowerNets, ScreenId.CategoriseDevices };
                    AddError(error);
                    return false;
                }
            }
            else
            {
                // At least one net is power or ground here; only power-power, ground-ground and
                // power-ground in either order warn, so a mix such as power and an ordinary net
                // passes.
                if (netCategory1 == NetCategory.Power && netCategory2 == NetCategory.Power)
                {
                    SetWarning(WarningId.PullBetweenPowerNets, pin1.Component.ToLink(), net1.ToLink(), net2.ToLink());
                    return false;
                }
                if (netCategory1 == NetCategory.Ground && netCategory2 == NetCategory.Ground)
                {
                    SetWarning(WarningId.PullBetweenGroundNets, pin1.Component.ToLink(), net1.ToLink(), net2.ToLink());
                    return false;
                }
                if (netCategory1 == NetCategory.Power && netCategory2 == NetCategory.Ground)
                {
                    SetWarning(WarningId.PullBetweenPowerAndGround, pin1.Component.ToLink(), net1.ToLink(), net2.ToLink());
                    return false;
                }
                if (netCategory1 == NetCategory.Ground && netCategory2 == NetCategory.Power)
                {
                    // The nets are swapped in the arguments so the power net is named first,
                    // matching the previous case.
                    SetWarning(WarningId.PullBetweenPowerAndGround, pin1.Component.ToLink(), net2.ToLink(), net1.ToLink());
                    return false;
                }
            }

            // On a pass both nets recheck their pulls for conflicts, then this device's own
            // reports are cleared.
            net1.CheckConflictingPulls();
            net2.CheckConflictingPulls();
            ClearCheck();
            return true;
        }

        /// <summary>
        /// The observer joins both containers, but only the error container's Attach result is
        /// returned.
        /// </summary>
        public bool Attach(IErrorAndWarningObserver observer)
        {
            m_warning.Attach(observer);
            return m_error.Attach(observer);
        }
    }
}
