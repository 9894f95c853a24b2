/*
 * Filters and ranks passive-device library files suggested for a design component by comparing
 * each file's PDD connection pins against the component's actual pins and the nets they sit on.
 * Candidates come from the library controller's SuggestPassive, and pins come from the net-classes
 * controller. Each file is parsed with a fresh parser from the factory. Two-pin components need an
 * exact pin-number match, while larger ones are scored connection by connection and only the
 * best-scoring files are kept. The net-link methods first test that a two-pin part bridges the
 * right kind of nets, such as power/ground or termination reference, before offering matching
 * built-in library files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MELMELIA.AppsCommon;
using MELMELIA.Common;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.IO;
using MELMELIA.Library;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Parser;
using IPddConnection = MELMELIA.ProjectClasses.IPddConnection;

namespace MELMELIA.DeveloperCommon.BusinessLayer
{
    /// <summary>
    /// Registered per project scope; the class holds no mutable state beyond its readonly injected
    /// collaborators.
    /// </summary>
    [Lifetime(Lifetime.PerScope, LifetimeScope.Project)]
    internal class PassiveDeviceCategorisationSuggester : IPassiveDeviceCategorisationSuggester
    {
        private readonly IDefinitionFromLibraryController m_libraryController;
        private readonly AppsCommon.QueryProject.INetClassesController m_netClassesController;
        private readonly Func<IPddParser> m_pddParserFactory;
        private readonly IDeviceFiltersController m_filters;

        /// <summary>
        /// Largest allowed difference between device and file pin counts, as a percentage of their
        /// mean; see PinDiffAboveThreshold.
        /// </summary>
        private const int PinCountDiffPercentageLimit = 25;

        /// <summary>
        /// Outcome of checking one PDD connection against the device pins. Missing means neither
        /// end pin exists on the device, and Incomplete means only one does. ValidFrom/ValidTo mean
        /// a directional connection's from or to end lands on the expected kind of net. InvalidType
        /// means both pins exist but their nets do not suit the connection type.
        /// </summary>
        private enum ConnCheck
        {
            Valid,
            ValidTo,
            ValidFrom,
            Missing,
            Incomplete,
            InvalidType
        }

        /// <summary>
        /// Score for one candidate file; PartialConnections holds the count of Incomplete
        /// connections, and Valid decides whether GetPassiveSuggestions keeps the file at all.
        /// </summary>
        private struct SuggestResult
        {
            public LibraryFile File { get; }

            public int ValidConnections { get; }

            public int PartialConnections { get; }

            public int MissingConnections { get; }

            public bool Valid { get; }

            public SuggestResult(LibraryFile file, bool valid, int validCons, int partialCons, int missingCons)
            {
                File = file;
                ValidConnections = validCons;
                PartialConnections = partialCons;
                MissingConnections = missingCons;
                Valid = valid;
            }
        }

        public PassiveDeviceCategorisationSuggester(IDefinitionFromLibraryController libraryController, AppsCommon.QueryProject.INetClassesController netClasses, Func<IPddParser> parserFactory, IDeviceFiltersController filters)
        {
            m_libraryController = libraryController;
            m_netClassesController = netClasses;
            m_pddParserFactory = parserFactory;
            m_filters = filters;
        }

        /// <summary>
        /// Returns empty when the component has no pin collection. Two-pin parts are filtered by
        /// exact pin match only; other parts are scored and ranked.
        /// </summary>
        public IEnumerable<LibraryFile> GetPassiveSuggestions(DeviceDescriptor device, bool appendSeriesResistor = false) 
        {
            Guard.AgainstNull(device, nameof(device));

            var suggested = m_libraryController.SuggestPassive(device, appendSeriesResistor).ToList();

            // Null-conditional: a device with no net-classes component yields no suggestions.
            var pins = m_netClassesController.GetNCComponent(device)?.Pins;
            if (pins == null)
            {
                return Enumerable.Empty<LibraryFile>();
            }

            if (pins.Count == 2)
            {
                return suggested.Where(ps => CheckPinsMatchFile(ps, pins));
            }

            // The device pin count for the threshold test is the larger of the highest numeric pin
            // number and the pin total.
            var pinCount = GetMaxPinNum(pins.Select(p => p.PinNum).ToList());
            var results = suggested
                .Select(x => CheckConnections(x, pins, pinCount))
                .Where(r => r.Valid).ToList();

            if (results.Count == 0)
            {
                return Enumerable.Empty<LibraryFile>();
            }

            // Ranking is lexicographic: most successful connections first, then fewest missing
            // among those, then most incomplete. E.g. results (valid, missing, partial) of
            // (3,1,0), (3,0,0), (3,0,1) and (2,0,2) keep only the (3,0,1) file; files tied at
            // every level are all returned.
            var maxValidConnections = results.Max(fs => fs.ValidConnections);
            var minMissing = results.Where(fs => fs.ValidConnections == maxValidConnections).Min(fs => fs.MissingConnections);
            var maxPartials = results.Where(fs => fs.ValidConnections == maxValidConnections &&
                                  fs.MissingConnections == minMissing).Max(fs => fs.PartialConnections);
            return results.Where(fs => fs.ValidConnections == maxValidConnections &&
                                  fs.MissingConnections == minMissing &&
                                  fs.PartialConnections == maxPartials)
                .Select(fs => fs.File);
        }

        public IEnumerable<LibraryFile> GetPowerNetLinkSuggestions(DeviceDescriptor device)
        {
            return GetNetLinkSuggestions(device, InvalidPowerNetLink);
        }

        public IEnumerable<LibraryFile> GetTermRefNetLinkSuggestions(DeviceDescriptor device)
        {
            // Term-ref suggestions are offered for anything the built-in filter does not class as
            // a resistor, and for resistors only when zero-valued.
            if (!m_filters.MatchesBuiltInFilter(device ,Categories.BuiltInFilterType.Resistor) ||
                m_netClassesController.GetNCComponent(device)?.IsZeroValueResistor() == true)
            {
                return GetNetLinkSuggestions(device, InvalidTermRefNetLink);
            }

            return Enumerable.Empty<LibraryFile>();
        }

        public IEnumerable<LibraryFile> GetLinkSuggestions(DeviceDescriptor device, SuggestedDeviceType suggestion)
        {
            // Any other suggestion type falls through to power-net-link suggestions.
            if (suggestion == SuggestedDeviceType.OnlyPassiveForTermRefNetLinks)
            {
                return GetTermRefNetLinkSuggestions(device);
            }
            return GetPowerNetLinkSuggestions(device);
        }

        public bool IsValidPowerNetLink(DeviceDescriptor device)
        {
            var pins = m_netClassesController.GetNCComponent(device).Pins;
            return !InvalidPowerNetLink(pins);
        }

        public bool IsValidTermRefNetLink(DeviceDescriptor device)
        {
            var pins = m_netClassesController.GetNCComponent(device).Pins;

            return !InvalidTermRefNetLink(pins); 
        }

        /// <summary>
        /// Returns false (a valid link) only for exactly two pins where at least one net is
        /// power/ground and the nets do not include both a SIGNAL and a POWER category net. Null
        /// pins or any other pin count are treated as invalid.
        /// </summary>
        private bool InvalidPowerNetLink(PinCollection pins)
        {
            if (pins != null && pins.Count == 2)
            {
                if (pins.Any(p => p.Net.IsPowerGround))
                {
                    if (pins.Any(p => p.Net.Category == NetCategory.SIGNAL))
                    {
                        return pins.Any(p => p.Net.Category == NetCategory.POWER);
                    }
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Valid only for exactly two pins where some net is a termination reference and no net is
        /// power/ground; null pins are invalid.
        /// </summary>
        private bool InvalidTermRefNetLink(PinCollection pins)
        {
            if (pins != null && pins.Count == 2)
            {
                if (pins.Any(p => p.Net.IsTermRef))
                {
                    return pins.Any(p => p.Net.IsPowerGround);
                }
            }

            return true;
        }

        private IEnumerable<LibraryFile> GetNetLinkSuggestions(DeviceDescriptor device, System.Predicate<PinCollection> isPinCollectionInvalid)
        {
            Guard.AgainstNull(device, nameof(device));
            Guard.AgainstNull(isPinCollectionInvalid, nameof(isPinCollectionInvalid));
            var pins = m_netClassesController.GetNCComponent(device)?.Pins;
            // Both predicates treat null pins as invalid, so a device without a component returns
            // empty here before pins is used.
            if (isPinCollectionInvalid(pins))
            {
                return Enumerable.Empty<LibraryFile>();
            }

            // Only built-in library files whose pin set matches the device are kept; no series
            // resistor is requested.
            var matches = m_libraryController.SuggestPassive(device, false)
                .Where(ps => CheckPinsMatchFile(ps, pins))
                .Where(lf => lf.LibraryId == LibraryIds.Melmelia)
                .ToList();
            if (matches.Count == 1)
            {
                return matches;
            }
            // With zero or several matches, the list is narrowed to the generic resistor file, so
            // zero matches yields empty.
            return matches.Where(ps => IO.PathUtils.PathsEqual(ps.FileName, "resistor.pdd"));
        }

        private bool CheckPinsMatchFile(LibraryFile file, PinCollection pins)
        {
            // A fresh parser is created per call; it parses the file's stored contents, with a
            // file object built from its name.
            var parser = m_pddParserFactory();
            var pdd = parser.Parse(IIoContextExtensions.CreateFile(BaseIoContext.Default, file.FileName, MelmeliaFileType.FileTypePdd), file.Contents);
            var pinsFromFile = pdd.Connections.Select(c => c.ConnectTo);
            // Union removes duplicates, so a pin used by several connections counts once.
            pinsFromFile = pinsFromFile.Union(pdd.Connections.Select(c => c.ConnectFrom));

            // Matches when the device has as many pins as the file's distinct pins and every
            // device pin number appears in the file. Pin numbers are compared as strings.
            return pins.Count == pinsFromFile.Count() &&
                   pins.All(p => pinsFromFile.Contains(p.PinNum));
        }

        private SuggestResult CheckConnections(LibraryFile file, PinCollection pins, int pinCount)
        {
            var parser = m_pddParserFactory();
            var pdd = parser.Parse(IIoContextExtensions.CreateFile(BaseIoContext.Default, file.FileName, MelmeliaFileType.FileTypePdd), file.Contents);
            var pinsFromFile = pdd.Connections.Select(c => c.ConnectTo);
            pinsFromFile = pinsFromFile.Union(pdd.Connections.Select(c => c.ConnectFrom));

            // The file pin count uses the same rule as the device count, so the two are
            // comparable.
            var pinCountFromFile = GetMaxPinNum(pinsFromFile.ToList());

            // Files whose pin count is too far from the device's are rejected without checking
            // connections.
            if (PinDiffAboveThreshold(pinCount, pinCountFromFile))
            {
                return new SuggestResult(file, false, 0, 0, 0);
            }

            var totalConnections = pdd.Connections.Count();
            var missingConnections = 0;
            var incompleteConnections = 0;
            var toValid = false;
            var fromValid = false;
            foreach (var connection in pdd.Connections)
            {
                // Valid results need no bookkeeping because they are counted through the
                // subtraction below; InvalidType rejects the whole file at once.
                switch (CheckConnection(connection, pins))
                {
                    case ConnCheck.ValidFrom:
                        fromValid = true;
                        break;
                    case ConnCheck.ValidTo:
                        toValid = true;
                        break;
                    case ConnCheck.Missing:
                        missingConnections++;
                        break;
                    case ConnCheck.InvalidType:
                        return new SuggestResult(file, false, 0, 0, 0);
                    case ConnCheck.Incomplete:
                        incompleteConnections++;
                        break;
                }
            }

            // Successful connections are those with both end pins on the device, i.e. Valid,
            // ValidFrom or ValidTo. E.g. 5 connections with 1 missing and 1 incomplete give 3.
            var successfulConnections = totalConnections - missingConnections - incompleteConnections;

            var valid = toValid && fromValid;

            valid = !valid && successfulConnections != 0;

            return new SuggestResult(file, valid, successfulConnections, incompleteConnections, missingConnections);
        }

        private bool PinDiffAboveThreshold(int pinCountFromDevice, int pinCountFromFile)
        {
            // The difference is measured relative to the mean of both counts. Device 8 and file 10
            // give 2*100/9 ≈ 22.2, which is kept. Device 8 and file 11 give 3*100/9.5 ≈ 31.6,
            // which is rejected. When both counts are zero the division is 0/0, giving NaN, and
            // the comparison returns false.
            var diff = Math.Abs(pinCountFromFile - pinCountFromDevice);
            var percentage = diff * 100.0 / (0.5 * pinCountFromFile + 0.5 * pinCountFromDevice);
            return percentage > PinCountDiffPercentageLimit;
        }

        private ConnCheck CheckConnection(MELMELIA.ProjectClasses.IPddConnection connection, IEnumerable<NCPin> pins)
        {
            // Pins are looked up by pin-number string, and the first device pin with that number
            // is used.
            var fromPin = pins.FirstOrDefault(p => p.PinNum == connection.ConnectFrom);
            var toPin = pins.FirstOrDefault(p => p.PinNum == connection.ConnectTo);
            if (toPin == null && fromPin == null)
            {
                return ConnCheck.Missing;
            }

            if (toPin == null || fromPin == null) // Incomplete
            {
                return ConnCheck.Incomplete;
            }

            // Both ends exist from here on, so the net types decide; any case that breaks out of
            // the switch becomes InvalidType.
            switch (connection.ConnType)
            {
                case PDDConnType.Connect:
                    return ConnCheck.Valid;
                case PDDConnType.BiasTerm:
                    // Bias/termination: one end must be on a termination-reference net and the
                    // other on a net that is neither term-ref nor power/ground. The from/to result
                    // says which end holds the reference.
                    if (fromPin.Net.IsTermRef && 
                        !toPin.Net.IsTermRef && !toPin.Net.IsPowerGround)
                    {
                        return ConnCheck.ValidFrom;
                    }
                    if (!fromPin.Net.IsTermRef &&
                        !fromPin.Net.IsPowerGround &&
                        toPin.Net.IsTermRef)
                    {
                        return ConnCheck.ValidTo;
                    }
                    break;
                case PDDConnType.Pull:
                    // Pull: exactly one end is on a power/ground net.
                    if (fromPin.Net.IsPowerGround &&
                        !toPin.Net.IsPowerGround)
                    {
                        return ConnCheck.ValidFrom;
                    }
                    if (toPin.Net.IsPowerGround &&
                        !fromPin.Net.IsPowerGround)
                    {
                        return ConnCheck.ValidTo;
                    }
                    break;
                case PDDConnType.Couple:
                    // Couple: neither end may be on a power/ground or term-ref net.
                    if (!fromPin.Net.IsPowerGround &&
                        !fromPin.Net.IsTermRef &&
                        !toPin.Net.IsTermRef &&
                        !toPin.Net.IsPowerGround)
                    {
                        return ConnCheck.Valid;
                    }

                    break;
                // Connection types not listed here are accepted as valid.
                default:
                    return ConnCheck.Valid;
            }

            return ConnCheck.InvalidType;
        }

        /// <summary>
        /// Returns the highest pin number that parses as an integer, or the number of pins if that
        /// is larger. E.g. pins "1","2","A" give max(2,3)=3, and pins "1","8" give 8; empty input
        /// gives 0.
        /// </summary>
        private int GetMaxPinNum(ICollection<string> pins)
        {
            var maxNum = 0;
            foreach (var pin in pins)
            {
                if (int.TryParse(pin, out var num) && num > maxNum)
                {
                    maxNum = num;
                }
            }

            return Math.Max(maxNum, pins.Count);
        }
    }
}
