/*
 * Works out connection-test coverage for one net or coupled net under the profile of the cover
 * group's source, attaching providers to pins and to the cover group. ClassifyCore first collects
 * pin facts into a NetPinInfo. It stops early for coupled nets that are not fully JTAG-testable,
 * nets with an out-of-profile JTAG pin or an Unknown component, a Bidir constant value, or no JTAG
 * or external access. Otherwise it adds opens coverage from pulls, connectors or coupling
 * capacitors, then constant and stuck-at coverage, then one provider per non-testpoint pin. For
 * coupled nets it finally adds functional providers for member-supernet pins that already carry
 * Open coverage in this profile.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;
using MELMELIA.TestCoverage.AccessLayer;

namespace MELMELIA.TestCoverage
{
    /// <summary>
    /// Reports on the <see cref="NcTestCoverage"/> of a given <see cref="NCNetBase"/> object, and its member <see cref="NCPin"/>s, for a given Connection Test profile.
    /// </summary>
    internal class ClassifyJtag
    {
        /// <summary>
        /// Mask used when building each pin's provider, so the provider starts with only the Short,
        /// High and Low parts of the net's connection-test coverage.
        /// </summary>
        private const NcTestCoverage ShortHighLow = NcTestCoverage.Short | NcTestCoverage.High | NcTestCoverage.Low;

        private readonly DirectAccessFinder m_directAccessFinder;
        private readonly NetOpensCoverageFinder m_opensFinder;
        private readonly IQueryJtagProfile m_queryJtagProfile;
        private readonly IConnectionTestCoverGroup m_coverGroup;

        public ClassifyJtag(IQueryJtagProfile queryProfile, DirectAccessFinder directAccessFinder, IConnectionTestCoverGroup coverGroup)
        {
            m_queryJtagProfile = queryProfile;
            m_directAccessFinder = directAccessFinder;
            // The opens finder shares this object's profile query and direct-access finder.
            m_opensFinder = new NetOpensCoverageFinder(m_queryJtagProfile, m_directAccessFinder);
            m_coverGroup = coverGroup;
        }

        public void ClassifyJtagNet(NCNetBase net)
        {
            ClassifyJtagNet(net, CancellationToken.None);
        }

        public void ClassifyJtagNet(NCNetBase net, CancellationToken token)
        {
            ClassifyCore(net, token, dotSix: false);
        }

        public void ClassifyJtagDotSixNet(NCCoupledNet coupledNet)
        {
            ClassifyJtagDotSixNet(coupledNet, CancellationToken.None);
        }

        public void ClassifyJtagDotSixNet(NCCoupledNet coupledNet, CancellationToken token)
        {
            ClassifyCore(coupledNet, token, dotSix: true);
        }

        private void ClassifyCore(NCNetBase net, CancellationToken token, bool dotSix)
        {
            // The profile is read from the cover group on each call, so results follow whatever
            // source the group currently has.
            string profileName = m_coverGroup.Source.ProfileName;

            NCCoupledNet coupledNet = net as NCCoupledNet;
            // For a net that is not coupled the expression is null, not false, so only coupled
            // nets reporting not fully testable return here.
            if (coupledNet?.IsCoupledNetFullyJtagTestable() == false)
            {
                return;
            }

            NetPinInfo netInfo = GetPinInformationFromNet(net, profileName, dotSix);
            // Any of these conditions stops classification with no coverage added at all.
            if (netInfo.HasJtagPinNotInProfile || netInfo.HasUncategorisedDevice || net.ConstantValue == DriveValue.Bidir)
            {
                return;
            }

            // Accessible means readable, writeable, having a usable grouped pin, or having a
            // limited-concurrency external pin.
            if (!netInfo.IsAccessible)
            {
                return; // no COVERED for any stuck faults here
            }

            // Coverage from pulls and connectors
            FindNetsOpenCoverFromPullAndConnectors(net, coupledNet, token);

            // Classification continues after this, so a single-pin net also gets constant-value
            // coverage and its per-pin provider.
            if (netInfo.TotalPinCount == 1)
            {
                // Testpoints etc. only get shorts testing
                m_coverGroup.AddToSubGroup(CoverageSourceType.StubNetsHeuristic, new ITestCoverProvider[] { m_opensFinder.GetSinglePinNetOpensCoverage(net) });
            }

            // Constant stuck-at coverage.
            netInfo.CoverageFromConnTest |= GetNetConstantValueCoverage(net, isNotCoupledNet: coupledNet == null);

            // Coverage from being on a testable net
            if (IsNetTestableForStuckAts(net, netInfo))
            {
                // Added only after the constant-value bits, and before the per-pin providers copy
                // this value.
                netInfo.CoverageFromConnTest |= NcTestCoverage.Stuck0 | NcTestCoverage.Stuck1;
            }

            // Add providers from the net's pins
            m_coverGroup.AddCoverProviders(GetConntestProviders(net, netInfo, m_directAccessFinder));

            // Runs after the per-pin providers are added, because it looks for pins that already
            // have Open coverage.
            if (coupledNet != null)
            {
                var functionalCoverProviders = GetFunctionalCoverProvidersForMemberNetPinsWithOpensCover(coupledNet, profileName);
                m_coverGroup.AddToSubGroup(CoverageSourceType.XJEaseFunctionalTest, functionalCoverProviders);
            }
        }

        private NetPinInfo GetPinInformationFromNet(NCNetBase net, string profileName, bool isDotSixNet)
        {
            // True when the pin itself is bidirectional and not a self-monitoring output, or when
            // its grouped pin is.
            bool PinOrGroupedPinIsNonSelfMonitoringBidirectional(NCPin pin)
            {
                return (pin.IsBidir && !pin.IsJtagSelfMonitoringOutput) || (pin.GroupedPin?.IsJtagSelfMonitoringOutput == false && pin.GroupedPin.IsBidir);
            }

            bool IsInputCapable(NCPin pin) => pin.ScanCellI != null || pin.ScanCellI_AC != null;

            // On dot-six nets a grouped pin's output counts only if that grouped pin is an AC pin.
            bool IsGroupedPinWriteCapable(NCPin pin) => pin.GroupedPin?.ScanCellO != null && (!isDotSixNet || pin.GroupedPin.IsACPin);

            // Dereferences GroupedPin without a null check; both callers establish it is non-null
            // first.
            bool IsGroupedPinNotOnConstantInputNet(NCPin pin) => pin.GroupedPin.Net.ConstantValue != DriveValue.Bidir;

            NetPinInfo netInfo = new NetPinInfo();
            foreach (var pinOnNet in net.GetConnectedPins())
            {
                var component = pinOnNet.Component;
                ++netInfo.TotalPinCount;

                // An empty net leaves CurrentProfile null, but it then has no pins to build
                // providers for.
                netInfo.CurrentProfile = profileName;

                // Looking for JTAG-related pin info here
                if (!net.IsPowerGround && pinOnNet.IsReadOrWriteCapableJtagPin() && !m_queryJtagProfile.IsJtagDeviceInProfile(component, profileName))
                {
                    netInfo.HasJtagPinNotInProfile = true;
                    return netInfo;
                }

                if (component.ComponentType == NCCompType.Unknown)
                {
                    netInfo.HasUncategorisedDevice = true;
                    return netInfo;
                }

                // On dot-six nets only AC pins of JTAG components are examined here.
                if (component.IsJtagComponent && (!isDotSixNet || (isDotSixNet && pinOnNet.IsACPin)))
                {
                    bool pinIsScanCellEquipped = false;

                    if (IsInputCapable(pinOnNet))
                    {
                        pinIsScanCellEquipped = netInfo.Readable = true;
                    }
                    else if (pinOnNet.GroupedPin != null && IsInputCapable(pinOnNet.GroupedPin) && IsGroupedPinNotOnConstantInputNet(pinOnNet))
                    {
                        netInfo.HasAccessibleGroupedPin = true;
                    }

                    if (pinOnNet.ScanCellO != null)
                    {
                        pinIsScanCellEquipped = netInfo.Writeable = true;
                    }
                    else if (IsGroupedPinWriteCapable(pinOnNet) && IsGroupedPinNotOnConstantInputNet(pinOnNet))
                    {
                        pinIsScanCellEquipped = netInfo.Writeable = netInfo.HasAccessibleGroupedPin = true;
                    }

                    // A pin is counted only if it or its grouped pin gives it a scan-cell output,
                    // or it has its own input cell.
                    if (pinIsScanCellEquipped)
                    {
                        ++netInfo.JtagPinCount;
                        if (!isDotSixNet && PinOrGroupedPinIsNonSelfMonitoringBidirectional(pinOnNet))
                        {
                            netInfo.HasBiDirPin = true;
                        }
                    }
                }

                // Limited-concurrency external pins are only counted. Other external pins count as
                // JTAG pins and give full read and write access.
                if (m_directAccessFinder.IsExternalHardwareInProfile(component, profileName))
                {
                    if (pinOnNet.IsLimitedConcurrency)
                    {
                        ++netInfo.ExternalPinCount;
                    }
                    else
                    {
                        ++netInfo.JtagPinCount;
                        netInfo.Readable = true;
                        netInfo.Writeable = true;
                    }
                }
            }

            return netInfo;
        }

        /// <summary>
        /// Example: a High constant on a plain net gives Short|High, while on a coupled net it
        /// falls through to Short alone; a net with no matching constant also gets Short.
        /// </summary>
        private NcTestCoverage GetNetConstantValueCoverage(NCNetBase net, bool isNotCoupledNet)
        {
            switch (net.ConstantValue)
            {
                case DriveValue.High:
                    if (isNotCoupledNet)
                    {
                        return NcTestCoverage.Short | NcTestCoverage.High;
                    }
                    break;
                case DriveValue.Low:
                    if (isNotCoupledNet)
                    {
                        return NcTestCoverage.Short | NcTestCoverage.Low;
                    }
                    break;
                case DriveValue.Bidir:
                    return NcTestCoverage.NoCover;
            }

            return NcTestCoverage.Short;
        }

        /// <summary>
        /// A single bidirectional pin cannot both drive and read for stuck-at testing. With
        /// HasBiDirPin and JtagPinCount 1 this returns false; with two JTAG pins it returns true.
        /// </summary>
        private bool IsNetTestableForStuckAts(NCNetBase net, NetPinInfo netInfo)
        {
            return netInfo.Readable
                && netInfo.Writeable
                && !net.IsConstantNet
                && (!netInfo.HasBiDirPin || netInfo.JtagPinCount != 1);
        }

        /// <summary>
        /// Coupled nets get only capacitor-based opens coverage and return. Other nets get pull
        /// coverage only with exactly one pull, plus connector coverage when they are supernets.
        /// </summary>
        private void FindNetsOpenCoverFromPullAndConnectors(NCNetBase net, NCCoupledNet coupledNet, CancellationToken token)
        {
            string profileName = m_coverGroup.Source.ProfileName;
            if (coupledNet != null)
            {
                m_coverGroup.AddToSubGroup(
                    CoverageSourceType.XJEaseFunctionalTest,
                    m_opensFinder.CalculateOpensCoverageFromCouplingCapacitors(coupledNet, m_coverGroup, token));
                return;
            }

            if (net.PullCount == 1)
            {
                m_coverGroup.AddCoverProviders(m_opensFinder.CalculateOpensCoverageFromPullConnections(net, profileName));
            }

            if (net is NCSuperNet superNet) // coupled nets are not superNets
            {
                m_coverGroup.AddCoverProviders(m_opensFinder.CalculateConnTestOpensCoverageFromConnectors(superNet, m_coverGroup, token));
            }
        }

        /// <summary>
        /// An iterator, so each pin's provider is created and attached to the pin only as the
        /// sequence is enumerated. Testpoint pins get none.
        /// </summary>
        private IEnumerable<ITestCoverProvider> GetConntestProviders(NCNetBase net, NetPinInfo netInfo, DirectAccessFinder directAccessFinder)
        {
            foreach (var pinOnNet in net.GetConnectedPins())
            {
                if (pinOnNet.Component.ComponentType != NCCompType.Testpoint)
                {
                    yield return GetProviderForConntestCoverage(pinOnNet, net, netInfo, directAccessFinder);
                }
            }
        }

        /// <summary>
        /// Open is added for an in-profile external-hardware pin when the net has any JTAG pin. It
        /// is also added for an active JTAG pin on a non-constant net with more than one pin that
        /// is both readable and writeable, for the default driver or input when limited external
        /// pins exist, and for a pin with an input cell on a net floating up or down.
        /// </summary>
        private ITestCoverProvider GetProviderForConntestCoverage(NCPin pinOnNet, NCNetBase net, NetPinInfo netInfo, DirectAccessFinder directAccessFinder)
        {
            bool IsJtagComponentWithOpenCover(NCPin pin)
            {
                return (net.IsConstantNet == false && netInfo.JtagReadWriteable && IsActiveJtagPin(pin))
                   || (IsDefaultDriverOrInput(pin) && netInfo.ExternalPinCount > 0)
                   || (pin.ScanCellI != null && (net.FloatValue == FloatValue.Down || net.FloatValue == FloatValue.Up));
            }

            bool IsActiveJtagPin(NCPin pin) => pin.ScanCellI != null || pin.ScanCellO != null || pin.GroupedPin?.ScanCellO != null;
            bool IsDefaultDriverOrInput(NCPin pin) => pin == net.DefaultDriverPin || pin == net.DefaultInputPin;

            BusTestCoverProvider busCoverProvider = new BusTestCoverProvider("Connection Test", pinOnNet.DisplayName);

            NCComponent component = pinOnNet.Component;
            busCoverProvider.Cover = netInfo.CoverageFromConnTest & ShortHighLow;
            if (directAccessFinder.IsExternalHardwareInProfile(component, netInfo.CurrentProfile) && netInfo.JtagPinCount > 0)
            {
                busCoverProvider.Cover |= NcTestCoverage.Open;
            }
            if (IsJtagComponentWithOpenCover(pinOnNet))
            {
                busCoverProvider.Cover |= NcTestCoverage.Open;
            }

            busCoverProvider.AddPin(pinOnNet);
            // The provider is registered on the pin as well as returned, so it shows up in the
            // pin's TestCoverProviders.
            pinOnNet.AddTestCoverage(busCoverProvider);
            return busCoverProvider;
        }

        /// <summary>
        /// Lazy as well; a pin gets a DotSixFunctionalCoverProvider only if one of its existing
        /// providers for this profile covers Open when the sequence is enumerated.
        /// </summary>
        private IEnumerable<ITestCoverProvider> GetFunctionalCoverProvidersForMemberNetPinsWithOpensCover(NCCoupledNet coupledNet, string profile)
        {
            foreach (var memberNet in coupledNet.MemberNets)
            {
                foreach (var pinOnSuperNet in memberNet.SuperNet.GetConnectedPins())
                {
                    if (pinOnSuperNet.TestCoverProviders.Any(p => p.Profile == profile && p.Cover.HasCover(NcTestCoverage.Open)))
                    {
                        yield return new DotSixFunctionalCoverProvider(pinOnSuperNet);
                    }
                }
            }
        }

        /// <summary>
        /// Being a struct, it is copied when passed to helpers. Coverage bits must be set on
        /// ClassifyCore's local before GetConntestProviders receives its copy.
        /// </summary>
        private struct NetPinInfo
        {
            public int JtagPinCount { get; set; }
            public int TotalPinCount { get; set; }
            public int ExternalPinCount { get; set; }
            public bool HasBiDirPin { get; set; }
            public bool Readable { get; set; }
            public bool Writeable { get; set; }
            public string CurrentProfile { get; set; }
            public bool HasJtagPinNotInProfile { get; set; }
            public bool HasUncategorisedDevice { get; set; }
            public bool HasAccessibleGroupedPin { get; set; }
            public NcTestCoverage CoverageFromConnTest { get; set; }

            /// <summary>
            /// Needs more than one counted pin; for example, one readable and writeable JTAG pin
            /// alone gives false.
            /// </summary>
            public bool JtagReadWriteable => JtagPinCount > 1 && Readable && Writeable;
            /// <summary>
            /// Returns true if net is affected by JTAG, or external hardware
            /// </summary>
            public bool IsAccessible => Writeable || Readable || HasAccessibleGroupedPin || ExternalPinCount > 0;
        }
    }
}
