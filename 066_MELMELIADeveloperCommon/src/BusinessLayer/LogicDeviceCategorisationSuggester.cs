/*
 * Suggests logic-library device types and footprints for a schematic device from its library
 * match, its BOM footprint text and the net categories on its pins. Both public methods narrow
 * candidates through the same three pin tiers, using the pins the net-classes controller gives for
 * the device. The first tier wants every power and ground pin on a power or ground net. The next
 * wants one of those groups fully matched, and the last wants no pin on the opposite category.
 * GetValidFootprints first matches the BOM footprint text against footprint keys and uses the pin
 * tiers only when that text is empty or nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Autofac;

using MELMELIA.Common;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses.Logic;
using MELMELIA.AppsCommon.QueryProject;

namespace MELMELIA.DeveloperCommon.BusinessLayer
{
    [Lifetime(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.Project)]
    public class LogicDeviceCategorisationSuggester : ILogicDeviceCategorisationSuggester
    {
        readonly INetClassesController m_netClassesController;
        readonly IDefinitionFromLibraryController m_libraryController;

        /// <summary>
        /// Read as successive pairs, each entry replaced by the next: underscores become dashes,
        /// then dashes are removed.
        /// </summary>
        readonly string[] m_charsToReplace = new[] { "_", "-", "" };

        public LogicDeviceCategorisationSuggester(INetClassesController netClassesController, IDefinitionFromLibraryController definitionsLibraryController)
        {
            m_netClassesController = netClassesController;
            m_libraryController = definitionsLibraryController;
        }

        /// <summary>
        /// Returns the first non-empty tier; the last tier may still be empty even when the library
        /// suggested definitions. The results are deferred LINQ queries, so the pin checks run
        /// again each time the caller enumerates them.
        /// </summary>
        public IEnumerable<LogicDeviceType> GetLogicDeviceSuggestions(DeviceDescriptor device)
        {
            var suggestedDefinitions = m_libraryController.SuggestFromLogicLibrary(device);
            // With no library suggestions the empty sequence is returned before the component's
            // pins are looked up.
            if (!suggestedDefinitions.Any())
            {
                return suggestedDefinitions;
            }
        
            var pinCollection = m_netClassesController.GetNCComponent(device).Pins;

            var logicsMatchingBothPowerAndGround = suggestedDefinitions.Where(ls => FootprintsMatchingPowerAndGround(pinCollection, ls).Count != 0);
            if (logicsMatchingBothPowerAndGround.Any())
            {
                return logicsMatchingBothPowerAndGround;
            }

            var logicsMatchingPowerOrGround = suggestedDefinitions.Where(ls => FootprintsMatchingPowerOrGround(pinCollection, ls).Count != 0);
            if (logicsMatchingPowerOrGround.Any())
            {
                return logicsMatchingPowerOrGround;
            }

            return suggestedDefinitions.Where(ls => FootprintsWithoutConflictingPowerGround(pinCollection, ls).Count != 0);
        }

        public IEnumerable<LogicFootPrint> GetValidFootprints(DeviceDescriptor device, LogicDeviceType logicDeviceType)
        {
            var nc = m_netClassesController.GetNCComponent(device);
            var bomFootprint = nc.Bom.GetFieldValue(BomField.Footprint);
            if (bomFootprint != "")
            {
                var allLogicFootPrints = logicDeviceType.PinOuts.SelectMany(po => po.FootPrints);
                // Keys are matched as substrings, so a key "SOIC" matches a BOM value
                // "SOIC14_WIDE".
                var matchedFootprints = allLogicFootPrints.Where(f => bomFootprint.Contains(f.Key)).ToList();

                if ((bomFootprint != "") && !matchedFootprints.Any())
                {
                    var bomFootprintModified = bomFootprint;
                    // The loop runs twice and the replacements accumulate: "SO_14" becomes
                    // "SO-14", then "SO14", and each variant that differs from the original adds
                    // its own matches.
                    for (var i = 0; i < m_charsToReplace.Length - 1; i++)
                    {
                        bomFootprintModified = bomFootprintModified.Replace(m_charsToReplace[i], m_charsToReplace[i + 1]);
                        if (bomFootprintModified != bomFootprint)
                        {
                            matchedFootprints.AddRange(allLogicFootPrints.Where(f => bomFootprintModified.Contains(f.Key)));
                        }
                    }
                }

                if (matchedFootprints.Any())
                {
                    // Only the longest keys survive, so if both "SO" and "SOIC" occur in
                    // "SOIC-14", only the "SOIC" footprints are returned.
                    var longestMatchLength = matchedFootprints.Max(fmb => fmb.Key.Length);
                    return matchedFootprints.Where(lfp => lfp.Key.Length == longestMatchLength);
                }
            }

            // Reached when the BOM field is empty or no key matched any variant of it.
            var logicDevicesMatchingBothPowerAndGround = FootprintsMatchingPowerAndGround(nc.Pins, logicDeviceType);
            if (logicDevicesMatchingBothPowerAndGround.Count != 0)
            {
                return logicDevicesMatchingBothPowerAndGround;
            }

            var logicDevicesMatchingPowerOrGround = FootprintsMatchingPowerOrGround(nc.Pins, logicDeviceType);
            if (logicDevicesMatchingPowerOrGround.Count != 0)
            {
                return logicDevicesMatchingPowerOrGround;
            }

            return FootprintsWithoutConflictingPowerGround(nc.Pins, logicDeviceType);
        }

        /// <summary>
        /// A pinout passes when every listed pin exists on the component and no ground pin is on a
        /// power net nor any power pin on a ground net; pins on other categories are allowed. The
        /// footprints of all passing pinouts are flattened into one list.
        /// </summary>
        IReadOnlyList<LogicFootPrint> FootprintsWithoutConflictingPowerGround(PinCollection pins, LogicDeviceType option)
        {
            return option.PinOuts
                .Where(po =>
                    po.GroundPins.All(gp => pins[gp] != null && pins[gp].Net.Category != NetCategory.Power) &&
                    po.PowerPins.All(pp =>pins[pp] != null && pins[pp].Net.Category != NetCategory.Ground)
                ).SelectMany(po => po.FootPrints)
                .ToList();
        }

        /// <summary>
        /// The strictest tier: every ground pin must be on a ground net and every power pin on a
        /// power net.
        /// </summary>
        IReadOnlyList<LogicFootPrint> FootprintsMatchingPowerAndGround(PinCollection pins, LogicDeviceType option)
        {
            return option.PinOuts
                .Where(po =>
                    po.GroundPins.All(gp => pins[gp] != null && pins[gp].Net.Category == NetCategory.Ground) &&
                    po.PowerPins.All(pp => pins[pp] != null && pins[pp].Net.Category == NetCategory.Power)
                ).SelectMany(po => po.FootPrints)
                .ToList();
        }

        /// <summary>
        /// Missing pins are ruled out first, so the category checks below never see a null pin. All
        /// is true on an empty group, so a pinout listing no ground pins passes whenever its power
        /// pins are all on power nets.
        /// </summary>
        IReadOnlyList<LogicFootPrint> FootprintsMatchingPowerOrGround(PinCollection pins, LogicDeviceType option)
        {
            return option.PinOuts
                .Where(po =>
                    po.GroundPins.All(gp => pins[gp] != null) &&
                    po.PowerPins.All(pp => pins[pp] != null) &&
                    (
                        po.GroundPins.All(gp => pins[gp].Net.Category == NetCategory.Ground) ||
                        po.PowerPins.All(pp => pins[pp].Net.Category == NetCategory.Power)
                    )
                ).SelectMany(po => po.FootPrints)
                .ToList();
        }
    }
}
