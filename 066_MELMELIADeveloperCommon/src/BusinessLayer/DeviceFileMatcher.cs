/*
 * Decides whether a device file describes a given netlist component and, if so, how well.
 * MatchFileToComponent runs a chain of rejecting checks. Both sides must have pins, and their
 * first pin names must agree on containing capital letters. The estimated pin counts must be
 * within 30 percent, with a retry that drops the file's NC bus. The component's pin numbers must
 * cover the file's pins. CheckBussesAgainstDeviceNetList then compares each bus with the
 * component's nets, counting agreements and flagging power, ground and JTAG conflicts, and the
 * count plus small bonuses becomes the score.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Autofac.Core;
using MELMELIA.AppsCommon.Properties;
using MELMELIA.Collections;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.ProjectClasses;
using MELMELIA.NetClasses;

namespace MELMELIA.DeveloperCommon.BusinessLayer
{
    /// <summary>
    /// One instance is shared; the class has no instance fields, so every call keeps its working
    /// data in locals and the static patterns.
    /// </summary>
    [Lifetime(Lifetime.Singleton)]
    public class DeviceFileMatcher : IDeviceFileMatcher
    {
        /// <summary>
        /// Maximum percentage gap between the two pin-count estimates, measured against their mean
        /// by PercentageDifference.
        /// </summary>
        private const int PinCountDifferenceLimit = 30;

        /// <summary>
        /// Case-sensitive, so only capital letters mark a pin name as grid-style; lowercase letters
        /// don't count.
        /// </summary>
        private static readonly Regex PinBGARegex = new Regex("[A-Z]+",
            RegexOptions.CultureInvariant);

        /// <summary>
        /// Group 1 is an optional capital prefix and group 2 the digit run after it, e.g. "AB12"
        /// gives "AB" and "12".
        /// </summary>
        private static readonly Regex PinNumRegex = new Regex(@"([A-Z]*)([0-9]+)",
            RegexOptions.CultureInvariant);

        /// <summary>
        /// Matches anywhere in a name and in any case, so "JTAG_TDO" and "tms" both count.
        /// </summary>
        private static readonly Regex JtagPins = new Regex("(TDI|TDO|TMS|TRST)",
            RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);

        /// <summary>
        /// Pattern text comes from resources; IgnorePatternWhitespace makes whitespace inside it
        /// insignificant. Only bus names are tested against it.
        /// </summary>
        private static readonly Regex IsPower = new Regex(Resources.Regex_Selector_PowerNet,
            RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);

        private static readonly Regex IsGround = new Regex(Resources.Regex_Selector_GroundNet,
            RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);

        public bool MatchFileToComponent(NCComponent component, DeviceFile deviceFile,
            out int score)
        {
            // Every rejection path leaves the score at zero.
            score = 0;
            var pins = component.Pins;
            if (deviceFile.Busses.Count == 0)
            {
                return false;
            }

            if (pins.Count == 0)
            {
                return false;
            }

            // MatchingPinTypes reads the first element of both sides, so it must run after the
            // emptiness checks.
            if (!MatchingPinTypes(pins, deviceFile))
            {
                return false;
            }

            // Despite the names, filePinCount is estimated from the component's pins and
            // devicePinCount from the file.
            var filePinCount = GetPinCountFromDevicePins(pins);
            var devicePinCount = GetPinCountFromFile(deviceFile);
            // Example: 48 and 64 give 16 / 56 * 100 ≈ 28.6, which passes. 40 and 64 give 24 / 52 *
            // 100 ≈ 46.2, which fails unless the NC retry below passes.
            var pinCountDifference = PercentageDifference(filePinCount, devicePinCount);
            if (pinCountDifference > PinCountDifferenceLimit)
            {
                // The bus indexer yields null for an absent name, so without an NC bus there is no
                // retry.
                if (deviceFile.Busses["NC"] == null)
                {
                    return false;
                }

                // The retry leaves NC pin names out of the file estimate. CalculateScore still
                // receives the first difference, which is above the limit here, so such matches
                // never earn the exact-count point.
                var filePinsMinusNC = GetPinCountFromFile(deviceFile,
                    deviceFile.Busses["NC"].Pins.Select(p => p.Pin));
                var difference = PercentageDifference(filePinCount, filePinsMinusNC);
                if (difference > PinCountDifferenceLimit)
                {
                    return false;
                }
            }

            if (!CheckPinCoverage(pins, deviceFile))
            {
                return false;
            }

            // A negative result means either a conflict (-1) or more penalties than matches; both
            // reject.
            var matchingBusses = CheckBussesAgainstDeviceNetList(deviceFile, pins);

            if (matchingBusses < 0)
            {
                return false;
            }

            score = CalculateScore(pinCountDifference, matchingBusses);
            // Components estimated at one or two pins get an extra point when any pin is in the
            // netlist.
            if (filePinCount < 3)
            {
                if (pins.Any(d => d.InNetlist))
                {
                    score += 1;
                }
            }

            return true;
        }

        /// <summary>
        /// Example: 3 matching busses and an exact pin count give 4; a 10 percent gap gives 3.
        /// </summary>
        private int CalculateScore(double pinCountDiff, int matchingBusses)
        {
            var score = 0;
            score += matchingBusses;
            if (pinCountDiff == 0)
            {
                score++;
            }

            return score;
        }

        /// <summary>
        /// Symmetric, because it divides by the mean: (100, 80) and (80, 100) both give 20 / 90 *
        /// 100 ≈ 22.2.
        /// </summary>
        private double PercentageDifference(int num1, int num2)
        {
            double d = Math.Abs(num1 - num2);
            return d / (0.5 * num1 + 0.5 * num2) * 100;
        }

        private int GetPinCountFromFile(DeviceFile file,
            IEnumerable<string> ignorePins = null)
        {
            // Null means nothing is excluded.
            ignorePins = ignorePins ?? Enumerable.Empty<string>();

            // Except is a set operation, so duplicate pin names are also removed and the count is
            // of distinct names. The descending order decides which name GetPinCountFromPinNames
            // inspects first and keeps names with the same prefix adjacent.
            var pins = file.Busses.SelectMany(b => b.Pins)
                           .Select(p => p.Pin)
                           .OrderByDescending(p => p)
                           .Select(p => p)
                           .Except(ignorePins)
                           .ToList();

            var countFromPinNames = GetPinCountFromPinNames(pins);

            // Example: A1–A10 and B1–B10 give 20 names; the name estimate is 2 prefixes × 10 = 20,
            // so the result is 20.
            return Math.Max(pins.Count, countFromPinNames);
        }

        /// <summary>
        /// Pin numbers are used in collection order, unsorted, so the first pin alone chooses the
        /// naming mode.
        /// </summary>
        private int GetPinCountFromDevicePins(PinCollection pins)
        {
            var countFromPinNames =
                GetPinCountFromPinNames(pins.Select(p => p.PinNum).ToList());

            return Math.Max(countFromPinNames, pins.Count);
        }

        private int GetPinCountFromPinNames(IReadOnlyList<string> pins)
        {
            if (pins.Count == 0)
            {
                return 0;
            }

            var countFromPinNames = 0;
            // A name with no digits fails to match and yields an empty group, which is treated as
            // purely numeric.
            var containsLetters =
                PinNumRegex.Match(pins.First()).Groups[1].Value != "";

            if (!containsLetters)
            {
                // Names that don't parse as integers are skipped. Example: {"1", "2", "8"} gives
                // 8, larger than the 3 names present.
                foreach (var p in pins)
                {
                    if (int.TryParse(p, out var d) && d > countFromPinNames)
                    {
                        countFromPinNames = d;
                    }
                }
            }
            else
            {
                var lastPrefix = "";
                var currentPinNum = 0;
                var prefixCharsCount = 0;
                foreach (var p in pins)
                {
                    var match = PinNumRegex.Match(p);
                    var prefixChars = match.Groups[1].Value;
                    // This counts prefix changes, not distinct prefixes: the sequence A, B, A
                    // counts 3.
                    if (prefixChars != lastPrefix)
                    {
                        lastPrefix = prefixChars;
                        prefixCharsCount++;
                    }

                    if (int.TryParse(match.Groups[2].Value, out currentPinNum) &&
                        currentPinNum > countFromPinNames)
                    {
                        countFromPinNames = currentPinNum;
                    }
                }

                // Example: prefixes B and A with highest number 16 give 32.
                countFromPinNames *= prefixCharsCount;
            }

            return countFromPinNames;
        }

        private bool CheckPinCoverage(PinCollection pins, DeviceFile file)
        {
            var fileBussesPins = file.Busses.SelectMany(b => b.Pins).ToList();

            // Pins listed in the NC bus are excused from coverage even when the component lacks
            // them.
            var ignoreNCPins = file.Busses["NC"] != null
                ? file.Busses["NC"].Pins.ToList()
                : new List<PinRef>();

            return ArePinRefsContainedInPins(fileBussesPins, ignoreNCPins, pins.ToList());
        }

        private bool ArePinRefsContainedInPins(IReadOnlyList<PinRef> pinrefs,
            IReadOnlyList<PinRef> ignorePins, IReadOnlyList<NCPin> pins)
        {
            if (ignorePins == null)
            {
                ignorePins = new List<PinRef>();
            }

            // Either side empty counts as not contained.
            if (pinrefs.Count == 0 || pins.Count == 0)
            {
                return false;
            }

            var unknownPins = 0;
            foreach (var pinref in pinrefs)
            {
                // A pin ref is unknown only if neither a component pin number nor an ignored pin
                // has its name.
                if (!pins.Any(p => p.PinNum == pinref.Pin) &&
                    !ignorePins.Any(pr => pr.Pin == pinref.Pin))
                {
                    unknownPins += 1;
                }
            }

            // Example with 20 component pins and 40 refs: 3 unknown gives 0.075, which passes,
            // while 4 gives 0.1, which fails. With 4–9 pins at most one unknown is allowed; with
            // fewer than 4, none.
            var ratio = (double) unknownPins / pinrefs.Count;
            if (pins.Count >= 10)
            {
                return ratio < 0.1;
            }

            if (pins.Count >= 4)
            {
                return unknownPins <= 1;
            }

            return unknownPins == 0;
        }

        private bool MatchingPinTypes(PinCollection devicePins, DeviceFile file)
        {
            var firstDevicePin = devicePins.First().PinNum;
            // Takes the first pin of the first bus that has any; if no bus has pins, First throws.
            var firstFilePin = file.Busses.First(b => b.Pins.Any()).Pins.First().Pin;

            // The two sides agree when both or neither contain capitals.
            return PinBGARegex.IsMatch(firstDevicePin) ==
                   PinBGARegex.IsMatch(firstFilePin);
        }

        private static bool IsMatchOrFalse(string input, string pattern, RegexOptions options)
        {
            try
            {
                // Bus names serve as patterns, so an invalid one throws ArgumentException and is
                // read as no match.
                return Regex.IsMatch(input, pattern, options);
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        private int CheckBussesAgainstDeviceNetList(DeviceFile file, PinCollection pins)
        {
            var numMatches = 0;
            var jtagPinMatch = false;

            // This set is used both to judge the NC bus and to penalize other busses.
            var unconnectedPins = pins.Where(p =>
                                           p.Net.Category == NetCategory.NotConnected)
                                      .ToSet();

            // Deferred query: it is re-evaluated every time it is enumerated below.
            var possibleJtagDevicePins = pins.Where(p => JtagPins.IsMatch(p.Net.Name));

            // The pin indexer looks up by pin number and yields null when absent, so a missing pin
            // fails All. An empty bus passes All and fails Any.
            bool AllPinsPowerOrGround(Bus bus, NetCategory category)
            {
                return bus.Pins.All(pr =>
                    pins[pr.Pin] != null && pins[pr.Pin].Net.Category == category);
            }

            bool AnyPinPowerOrGround(Bus bus, NetCategory category)
            {
                return bus.Pins.Any(pr =>
                    pins[pr.Pin] != null && pins[pr.Pin].Net.Category == category);
            }

            foreach (var bus in file.Busses)
            {
                // && binds tighter than ||, so a pin joins when the bus name matches
                // case-insensitively and is over 1 character, or when the name with every 'n'
                // removed matches case-sensitively and is over 2 characters.
                var devPinsForGroup = pins.Where(p =>
                                                  IsMatchOrFalse(p.Net.Name, bus.Name,
                                                      RegexOptions.IgnoreCase) &&
                                                  bus.Name.Length > 1 ||
                                                  IsMatchOrFalse(p.Net.Name,
                                                      bus.Name.Replace("n", ""), RegexOptions.None) &&
                                                  bus.Name.Length > 2)
                                          .ToList();

                // Coverage is judged against the group's size, so small groups use the stricter
                // thresholds.
                if (devPinsForGroup.Any() &&
                    ArePinRefsContainedInPins(bus.Pins.ToList(), null,
                        devPinsForGroup))
                {
                    numMatches++;
                }

                // Check power/ground
                if (IsPower.IsMatch(bus.Name))
                {
                    if (AllPinsPowerOrGround(bus, NetCategory.Power))
                    {
                        numMatches++;
                    }

                    // jtagPinMatch acts as a conflict flag for power, ground and JTAG mixups; once
                    // set, the whole file is rejected.
                    if (AnyPinPowerOrGround(bus, NetCategory.Ground))
                    {
                        jtagPinMatch = true;
                    }

                    // A power bus pin sitting on a JTAG-looking net is also a conflict.
                    if (bus.Pins.Any(pr => possibleJtagDevicePins.Any(p => p.PinNum == pr.Pin)))
                    {
                        jtagPinMatch = true;
                    }
                }

                if (IsGround.IsMatch(bus.Name))
                {
                    if (AllPinsPowerOrGround(bus, NetCategory.Ground))
                    {
                        numMatches++;
                    }

                    if (AnyPinPowerOrGround(bus, NetCategory.Power))
                    {
                        jtagPinMatch = true;
                    }

                    if (bus.Pins.Any(pr => possibleJtagDevicePins.Any(p => p.PinNum == pr.Pin)))
                    {
                        jtagPinMatch = true;
                    }
                }

                // Check missing NC pins
                if (bus.Name == "NC")
                {
                    // File NC pins
                    var allDevicePinNC = bus.Pins.All(pr =>
                        pins[pr.Pin] == null ||
                        pins[pr.Pin] != null && unconnectedPins.Contains(pins[pr.Pin]));

                    // Holds when each NC bus pin is either absent on the component or on a
                    // not-connected net.
                    if (allDevicePinNC)
                    {
                        numMatches++;
                    }

                    // Device NC pins
                    var allFilePinNC = unconnectedPins.All(p => bus.Pins.Any(pr => pr.Pin == p.PinNum));
                    // Holds when every not-connected component pin is listed in the NC bus,
                    // including when there are none.
                    if (allFilePinNC)
                    {
                        numMatches++;
                    }
                }
                else
                {
                    // Check for nondescript pin numbers
                    var count = bus.Pins.Count(pr => unconnectedPins.Any(p => pr.Pin == p.PinNum));
                    // A non-NC bus with two or more pins on unconnected nets loses a point, which
                    // can drive the total below zero.
                    if (count >= 2)
                    {
                        numMatches--;
                    }
                }

                // Ground and power pins should not be used for JTAG and vice versa
                if (JtagPins.IsMatch(bus.Name) &&
                    bus.Pins.Any(pr => pins[pr.Pin] != null && pins[pr.Pin].Net.IsPowerGround))
                {
                    // A JTAG-named bus landing on power or ground nets is a conflict.
                    jtagPinMatch = true;
                }
            }

            // Any conflict yields -1 whatever the count.
            return jtagPinMatch ? -1 : numMatches;
        }
    }
}
