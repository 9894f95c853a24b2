/*
 * Opens check for a coupling connector, decided purely by scan access. For each end, CheckPin
 * walks every pin connected to that end's net. The end is readable if an in-profile pin has an
 * input scan cell and is an AC pin, and writeable if an in-profile pin, or its grouped pin, has an
 * output scan cell and is an AC pin. The connector is covered when one end is readable and the
 * other writeable. Finding the opposite connector pin on the same net marks a loop, which makes
 * HasOpensCover return false.
 */
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;
using MELMELIA.TestCoverage.AccessLayer;

namespace MELMELIA.TestCoverage.OpensCoverageCheck
{
    internal class CoupledConnectionOpensCoverageCheck : ConnectionOpensCoverageCheck
    {
        public CoupledConnectionOpensCoverageCheck(NCCouplingConnector connector, IQueryJtagProfile queryProfile,
            IConnectionTestCoverGroup group, DirectAccessFinder directAccessFinder) : base(connector,
            queryProfile, group.Source.ProfileName, directAccessFinder)
        {
            CoverageType = group.Source.Type;
        }

        protected override bool DetermineOpensCover() => ReadWriteAcrossConnection;

        protected override ConnectionPinCoverageInfo CheckPin(NCPin conPin)
        {
            var info = new ConnectionPinCoverageInfo();
            // Once the From side has found a loop, the To side returns empty info without
            // scanning.
            if (ConnectionFormsLoop)
            {
                return info;
            }

            foreach (var pin in conPin.Net.GetConnectedPins())
            {
                // The opposite pin reachable from this net means both ends share a net, so the
                // connection forms a loop.
                if (pin == m_connection.OtherPin(conPin))
                {
                    ConnectionFormsLoop = true;
                }

                bool inProfile = m_queryProfile.IsJtagDeviceInProfile(pin.Component, Profile);

                if (pin.ScanCellI != null && pin.IsACPin && inProfile)
                {
                    info.Readable = true;
                }

                if (inProfile)
                {
                    // && binds tighter than ||, so either the pin's own AC output cell or its
                    // grouped pin's AC output cell makes the end writeable.
                    if (pin.ScanCellO != null && pin.IsACPin || GroupedPinIsACOutput(pin))
                    {
                        info.Writeable = true;
                    }
                }
            }

            return info;
        }

        private bool GroupedPinIsACOutput(NCPin pin) =>
            pin.GroupedPin?.ScanCellO != null && pin.GroupedPin.IsACPin;
    }
}
