using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Bsdl.Parser;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.Bsdl.Validation
{
    internal class PinmapValidator : ValidationStep
    {
        public PinmapValidator(State state) : base(state)
        {
        }

        public override void Validate()
        {
            // Without any pinmap there is nothing to select, so no pins are mapped to ports.
            if (Data.PinMaps.Count == 0)
            {
                Errors.AddError("No pinmaps defined.", "1149.1-2001 B.8.7.1");
                return;
            }

            PinMapping? mappingFound = SelectPinMap();
            if (mappingFound == null)
            {
                // When neither the user's choice nor the default is found, the first pinmap is
                // used, with a warning about which one was chosen.
                Data.SelectedPinMap = Data.PinMaps[0];

                if (Data.DefaultPinMap == null)
                {
                    Errors.AddWarning(new Warning(WarningId.NoDefaultFootprint, Errors.DefaultLocation, Data.SelectedPinMap.Name));
                }
                else
                {
                    Errors.AddWarning(new Warning(WarningId.DefaultFootprintNotFound, Errors.DefaultLocation, Data.SelectedPinMap.Name));
                }
            }
            else
            {
                Data.SelectedPinMap = mappingFound;
            }

            MapPinsToPorts(Data.SelectedPinMap);

            ValidateAllPinMaps();
        }

        /// <summary>
        /// Determines the pinmap we should be using.
        /// </summary>
        private PinMapping? SelectPinMap()
        {
            // When the user names no footprint, "found" starts true, so the not-found warning
            // cannot be raised.
            bool found = State.UserSelectedFootprint == null;
            PinMapping? selectedPinMap = null;
            foreach (PinMapping map in Data.PinMaps)
            {
                // A name match is case-insensitive. The user's choice overrides the default even
                // when the default comes earlier in the list; the default is only taken while
                // nothing has been chosen yet.
                if (State.UserSelectedFootprint != null && string.Equals(State.UserSelectedFootprint, map.Name, StringComparison.OrdinalIgnoreCase))
                {
                    //// User specified pinmap has been found.
                    selectedPinMap = map;
                    found = true;
                }
                else if (Data.DefaultPinMap != null && string.Equals(Data.DefaultPinMap, map.Name, StringComparison.OrdinalIgnoreCase) && selectedPinMap == null)
                {
                    selectedPinMap = map;
                }
            }

            if (State.UserSelectedFootprint != null && !found)
            {
                //// User specified pinmap not found.
                Errors.AddWarning("Pinmap " + State.UserSelectedFootprint + " not found.", "1149.1-2001 B.8.2.3a");
            }

            return selectedPinMap;
        }

        /// <summary>
        /// Sets the Pin property on the ports.
        /// </summary>
        private void MapPinsToPorts(PinMapping mapping)
        {
            foreach (PortMap map in mapping.PortMaps)
            {
                PortBase? portBase = Data.Ports.GetPortByName(map.PortName);

                if (portBase != null)
                {
                    if (portBase is PortVector vector)
                    {
                        IntegerRange range = vector.Range;
                        //// If ports don't match due to a PRL error, be bullish and assume the number of ports is correct.
                        int maxLength = Math.Min(map.Pins.Count, vector.Count);
                        for (int i = 0; i < maxLength; i++)
                        {
                            // For a descending range, the pins are taken from the end of the list,
                            // while the port subscript still counts up from range.From.
                            int index = (range.Direction == RangeDirection.Down) ? map.Pins.Count - i - 1 : i;
                            var portId = new SubscriptedPortId(vector.Name, range.From + i);
                            Port? port = Data.Ports[portId];
                            // The i == vector.Count test can never be true while i < maxLength,
                            // because maxLength is no more than vector.Count.
                            if (!Strict && port == null && i == vector.Count)
                            {
                                //// This is an attempt to correct the "short input/output port list" error.
                                //// Create a dummy port based on the first port in the vector.
                                port = vector.AddMissingPort(portId.Subscript);
                                Data.Ports.Add(port);
                            }
                            
                            if (port != null)
                            {
                                port.Pin = map.Pins[index];
                            }
                        }
                    }
                    else if (portBase is Port singleBitPort && map.Pins.Count == 1)
                    {
                        singleBitPort.Pin = map.Pins[0];
                    }
                }
            }
        }

        /// <summary>
        /// Validates all pinmaps.
        /// </summary>
        /// <remarks>
        /// This isn't strictly necessary, but does provide useful messages to users.
        /// Specifically, messages about errors that affect footprints not being used by
        /// Boundary Scan Explorer.  These messages only get displayed for the footprint that
        /// is selected.
        /// </remarks>
        private void ValidateAllPinMaps()
        {
            foreach (PinMapping mapping in Data.PinMaps)
            {
                ValidatePinMap(mapping);
            }
        }

        /// <summary>
        /// Validates the pinmap.
        /// </summary>
        /// <param name="mapping">The mapping to be validated.</param>
        private void ValidatePinMap(PinMapping mapping)
        {
            var pinsUsed = new HashSet<string>();
            // Every port name starts as unused; names that the pinmap uses are removed, and
            // whatever is left is reported as unused.
            var portsLeft = Data.Ports.AllByName.ToDictionary(p => p.Name);

            foreach (PortMap map in mapping.PortMaps)
            {
                PortBase? portBase = Data.Ports.GetPortByName(map.PortName);

                if (portBase == null)
                {
                    if (Strict)
                    {
                        Errors.AddError(map.LineNo, "Port " + map.PortName + " not found in the port list.", "1149.1-2001 B.8.7.3f");
                    }
                }
                else
                {
                    // Every pinmap writes back Port here, not only the selected one.
                    map.Port = portBase;
                    _ = portsLeft.Remove(portBase.Name);
                    if (Strict)
                    {
                        ValidateMapping(map, portBase);
                    }
                    // Duplicate pins are checked in non-strict mode too.
                    AssertEachPinUsedOnce(pinsUsed, map);
                }
            }

            AssertAllPortsUsed(mapping, portsLeft.Values.SelectMany(p => p.Ports));
        }

        /// <summary>
        /// Validates this pinmap.
        /// </summary>
        /// <param name="map">The PortMap object generated by the BSDL.</param>
        /// <param name="portBase">The PortBase object from the port list with the same name.</param>
        private void ValidateMapping(PortMap map, PortBase portBase)
        {
            ValidateVectorEquivalence(map, portBase);
            ValidateUnconnectedPinUsage(map);
        }

        private void ValidateVectorEquivalence(PortMap map, PortBase portBase)
        {
            if (map.IsVector && portBase is not PortVector)
            {
                Errors.AddWarning(map.LineNo, "Single bit port " + map.PortName + " cannot be assigned to a list of pins.", "1149.1-2001 B.8.7.3d");
            }
            else if (!map.IsVector && portBase is PortVector)
            {
                Errors.AddWarning(map.LineNo, "Port " + map.PortName + " defined as a bit_vector cannot be assigned to a single pin.", "1149.1-2001 B.8.7.3d");
            }
            else if (map.IsVector && portBase is PortVector portVec && map.Pins.Count != portVec.Count)
            {
                Errors.AddWarning(map.LineNo, $"Number of pins in the pin list ({map.Pins.Count}) does not match the vector size ({portVec.Count}) in the port description for port {map.PortName}.", "1149.1-2001 B.8.7.3c");
            }
        }

        private void ValidateUnconnectedPinUsage(PortMap map)
        {
            if (map.Pins.Any(p => p.Type != PinDescType.Pin) && !Data.Spec.Is2013OrLater())
            {
                IEnumerable<PinDescType> notUsed = map.Pins.Select(p => p.Type).Where(t => t != PinDescType.Pin).Distinct();
                foreach (PinDescType type in notUsed)
                {
                    Errors.AddError(map.LineNo, "A pin assignment to " + type.GetOutputFormat() + " is not valid in the " + Data.Spec.GetOutputFormat() + " standard and earlier.", "1149.2001 B.8.7.1");
                }
            }
        }

        /// <summary>
        /// Asserts that each pin is only used once in the given pin mapping.
        /// </summary>
        /// <param name="pinsUsed">A set of pins that is updated each time this function is called.</param>
        /// <param name="map">The port map to investigate.</param>
        private void AssertEachPinUsedOnce(HashSet<string> pinsUsed, PortMap map)
        {
            // Only real pins are counted; assignments of other pin types may repeat without a
            // warning.
            IEnumerable<string> pinIds = map.Pins.Where(p => p.Type == PinDescType.Pin).Select(p => p.PinId);
            foreach (string pinId in pinIds)
            {
                if (pinsUsed.Contains(pinId))
                {
                    Errors.AddWarning(map.LineNo, "Pin " + pinId + " used more than once in the pinmap.", "1149.1-2001 B.8.7.3a");
                }
                else
                {
                    _ = pinsUsed.Add(pinId);
                }
            }
        }

        private void AssertAllPortsUsed(PinMapping mapping, IEnumerable<Port> portsLeft)
        {
            string specRef;
            if (Data.Spec.Is2013OrLater())
            {
                specRef = "1149.1-2013 B.8.7.1b";
            }
            else
            {
                // Before 2013, unused linkage ports are not reported.
                portsLeft = portsLeft.Where(p => !p.Spec.Type.IsLinkage());
                specRef = "1149.1-2001 B.8.7.3b";
            }

            foreach (Port port in portsLeft)
            {
                // An unused TAP port is always an error; other unused ports are only warned about,
                // and only in strict mode.
                if (Data.TapPorts.Select(p => p.Item2.Id).Contains(port.Id))
                {
                    Errors.AddError($"Port {port.Id} not used in pinmapping {mapping.Name}.", specRef);
                }
                else if (Strict)
                {
                    Errors.AddWarning($"Port {port.Id} not used in pinmapping {mapping.Name}.", specRef);
                }
            }
        }
    }
}
