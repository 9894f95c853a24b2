using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;

namespace MELMELIA.TestCoverage
{
    internal static class NCNetBaseExtensions
    {
        public static IEnumerable<NCPin> GetConnectedPins(this NCNetBase net)
        {
            List<NCPin> pinsOnNet = new List<NCPin>();
            foreach (NCPin p in net.AllConnectedPins)
            {
                NCPin pinOnNet = p;
                // Pins on FMUT boards are left out, and the rest are replaced by their MCD core
                // pin where one exists.
                if (pinOnNet.Component.Board.Type != BoardType.FMUT)
                {
                    pinOnNet = pinOnNet.GetPinOrMcdCorePin();
                    pinsOnNet.Add(pinOnNet);
                }
            }

            // Returns a fresh list, so callers may change pins while enumerating.
            return pinsOnNet;
        }

        /// <summary>
        /// Determines if a net should be driven unpredictably.
        /// Usually, this means not driving it because it can be driven unpredictablely 
        /// by connected devices.
        /// </summary>
        public static bool IsUnpredictableAndShouldNotBeDriven(this NCNetBase net, bool onlyCountTap = false)
        {
            if (net.Category == NetCategory.JTAG_Tap)
            {
                return true;
            }

            // With onlyCountTap set, only JTAG TAP nets count as unpredictable.
            if (!onlyCountTap && net.ConstantValue == DriveValue.Bidir)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines if a net can be both read and driven from different pins at the same time.
        /// I.e. requires more than a single pin to ensure that a full set of connection Stuck-At tests pass for normal outputs.
        /// </summary>
        public static bool IsReadableAndWriteableFromDifferentPins(this NCNetBase net)
        {
            // Can this net be read from multiple pins?
            foreach (var inputDriver in net.PrioritisedInputs)
            {
                if (inputDriver.IsPin)
                {
                    // Can this net be driven from multiple pins?
                    foreach (var outputDriver in net.PrioritisedDrivers)
                    {
                        // Returns true on the first input pin that has a different driver pin.
                        if (outputDriver.Pin != inputDriver.Pin && outputDriver.IsPin)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <returns>True if this net appears to be always driven by either JTAG or an external device, regardless which profile is applied.</returns>
        public static bool AlwaysDrivenByJtagOrExternalHardware(this NCNetBase net, IQueryJtagProfile queryProfile, string profileName)
        {
            foreach (var connectedPin in net.AllConnectedPins)
            {
                // Either driven by external hardware, or by a JTAG output under normal operation.
                // An output that can be disabled may not be driving the net, so we don't count that.
                if ((queryProfile.IsExternalDeviceInProfile(connectedPin.Component, profileName) ||
                    (connectedPin.Component.ComponentType.IsFlagged(NCCompType.UsesScanCells) && connectedPin.ScanCellO != null && queryProfile.IsJtagDeviceInProfile(connectedPin.Component, profileName)))
                    && !connectedPin.OutputCanBeDisabled())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// This function returns a list of all the cover providers in the test devices for the given net.
        /// </summary>
        /// <param name="net">Net of interest</param>
        /// <param name="validCoverageSelector">Only valid coverage, based on this predicate, will be added to the list of cover providers</param>
        /// <returns>List of ITestCoverProvider objects</returns>
        public static List<ITestCoverProvider> GetCoverProvidersFromTestDevices(this NCNetBase net, string profile, System.Func<NcTestCoverage, bool> validCoverageSelector)
        {
            List<ITestCoverProvider> resultList = new List<ITestCoverProvider>();

            foreach (var pinOnNet in net.AllConnectedPins)
            {
                foreach (var coverProvider in pinOnNet.TestCoverProviders)
                {
                    if (coverProvider.Profile == profile)
                    {
                        // Do not include anything but fully-authored coverage here
                        if (coverProvider.SourceType.IsXJEaseTestOrMax() && validCoverageSelector.Invoke(coverProvider.ValidCover(pinOnNet)))
                        {
                            resultList.Add(coverProvider);
                        }
                    }
                }
            }
            return resultList;
        }

        public static bool NeedsTestCoverageClearingForPartialRecalculation(this NCNetBase net)
        {
            // When the net's supernet has logic blocks, clearing is needed only if a complete
            // block needs recalculation.
            if (net.SuperNet.LogicBlocks.Any())
            {
                return net.SuperNet.CompleteLogicBlocks.Any(b => b.Key.TestCoverageRecalculationNeeded);
            }
            return true; // constant net with nothing attached to it
        }

        /// <summary>
        /// Identifies whether a net's constant value conflicts with its float value.
        /// </summary>
        /// <returns>True if the float label does conflict.</returns>
        public static bool DoesConstantValueConflictWithFloat(this NCNetBase net)
        {
            return (net.ConstantValue == DriveValue.High && net.FloatValue == FloatValue.Down) ||
                (net.ConstantValue == DriveValue.Low && net.FloatValue == FloatValue.Up);
        }
    }
}
