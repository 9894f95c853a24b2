/*
 * Picks, for a net and a profile, the first usable driver and the first usable input from the
 * super net's priority lists. A pin qualifies when the access finder calls it JTAG or external in
 * that profile. A logic block qualifies as a driver when the net of any of its inputs is
 * writeable, and as an input when the net of any of its outputs is readable. Both choices are
 * computed together and cached per profile and super net.
 */
using System;
using System.Collections.Generic;
using MELMELIA.NetClasses;
using MELMELIA.TestCoverage.AccessLayer;

namespace MELMELIA.TestCoverage
{
    class QueryPreferredDriverAndInput : IQueryPreferredDriverAndInput
    {
        /// <summary>
        /// The key is the profile paired with the super net, and nothing here removes entries, so
        /// answers stay fixed for the life of this instance.
        /// </summary>
        private readonly Dictionary<(string profile, NCNetBase net), (NCDriver driver, NCDriver input)> driveStateCache = new Dictionary< (string, NCNetBase), (NCDriver, NCDriver)>();
        private readonly IDirectAccessFinder m_directAccessFinder;

        public QueryPreferredDriverAndInput(IDirectAccessFinder finder)
        {
            m_directAccessFinder = finder;
        }
        /// <summary>
        /// Returns false with a null pin when no driver is found or the found driver's Pin is null.
        /// </summary>
        public bool IsPinPreferredDriverForProfile(NCNetBase net, string profile, out NCPin driverPin)
        {
            NCDriver driver = GetPreferredDriver(net, profile);
            driverPin = driver != null? driver.Pin : null;
            return driverPin != null;
        }

        public bool IsPinPreferredInputForProfile(NCNetBase net, string profile, out NCPin inputPin)
        {
            NCDriver driver = GetPreferredInput(net, profile);
            inputPin = driver != null? driver.Pin : null;
            return inputPin != null;
        }

        public NCDriver GetPreferredDriver(NCNetBase net, string profile)
        {
            // Resolved on the super net, so every net in one super net shares one cached answer.
            var driveState = GetPreferredInputAndDriver(net.SuperNet, profile);
            return driveState.driver;
        }

        public NCDriver GetPreferredInput(NCNetBase net, string profile)
        {
            var driveState = GetPreferredInputAndDriver(net.SuperNet, profile);
            return driveState.input;
        }

        private (NCDriver input, NCDriver driver) GetPreferredInputAndDriver(NCNetBase net, string profile)
        {
            var key = (profile, net);
            if (driveStateCache.TryGetValue(key, out var currentValue))
            {
                return (currentValue.input, currentValue.driver);
            }

            // A cache miss computes both choices at once, so the other half is already cached for
            // the matching Get call.
            var preferredDriver = GetFirstPreferredDriverForProfile(net.PrioritisedDrivers, profile, IsBlockCandidateForDriverInProfile);
            var preferredInput = GetFirstPreferredDriverForProfile(net.PrioritisedInputs, profile, IsBlockCandidateForInputInProfile);

            driveStateCache[key] = (preferredDriver, preferredInput);
            return (preferredInput, preferredDriver);
        }

        /// <summary>
        /// Walks the list in priority order and returns the first entry that passes its pin or
        /// block test, or null if none passes or the list is empty.
        /// </summary>
        private NCDriver GetFirstPreferredDriverForProfile(IEnumerable<NCDriver> preferredDrivers, string profile, Func<NCLogicBlock, string, bool> blockIsPotentialCandidate)
        {
            foreach (var preferredDriver in preferredDrivers)
            {
                if (preferredDriver.IsPin && m_directAccessFinder.IsJtagOrExternal(preferredDriver.Pin, profile))
                {
                    return preferredDriver;
                }

                if (preferredDriver.IsBlock && blockIsPotentialCandidate(preferredDriver.LogicBlock, profile))
                {
                    return preferredDriver;
                }
            }

            return null;
        }

        private bool IsBlockCandidateForDriverInProfile(NCLogicBlock lb, string profile)
        {
            foreach (var input in lb.BlockInputs)
            {
                //At least one logic block input has write access
                if (m_directAccessFinder.IsNetWriteable(input.LogicBlockRelevantNet, profile))
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsBlockCandidateForInputInProfile(NCLogicBlock lb, string profile)
        {
            foreach (var output in lb.BlockOutputs)
            {
                //At least one logic block output has read access
                if (m_directAccessFinder.IsNetReadable(output.LogicBlockRelevantNet, profile))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
