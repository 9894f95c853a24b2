/*
 * Decides whether an object from one schematic matches an object from another schematic. The
 * caller first passes both schematics to SetSchematics and the first object to SetObject, then
 * calls Visit with the second object. Each Visit casts the stored object to the visited type, runs
 * a Compare overload that first calls the base-type check (PartBase, Connection or
 * DirectiveObject), and stores the outcome in EqualsObjects. Comparing connection links records
 * which link of the first schematic matched which link of the second. Later id-list checks
 * translate ids through that record, so results depend on which links this instance has already
 * compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Design;

namespace Melnotro.Sch.Core.DesignUtils
{
    /// <summary>
    /// Holds state that persists between Visit calls: the two schematics, the current object and
    /// the link id map. Reusing an instance carries earlier link matches into later comparisons.
    /// </summary>
    public class CompareVisitor : ISchObjectVisitor
    {
        /// <summary>
        /// May be null. Segment differences are then not reported anywhere, because every call on
        /// it uses the null-conditional operator.
        /// </summary>
        private readonly SchematicDataComparator schematicDataComparator;
        /// <summary>
        /// Maps a ConnectionLink id in schematic1 to the id of the link it was compared with in
        /// schematic2. Entries are added by Compare(ConnectionLink, ConnectionLink) and are never
        /// removed. A later comparison with the same key overwrites the earlier entry.
        /// </summary>
        private readonly Dictionary<Layer2Id, Layer2Id> connectionLinksIdsMapper = new Dictionary<Layer2Id, Layer2Id>();
        /// <summary>
        /// Object from the first schematic, read by every Visit; SetObject must run before each
        /// Visit.
        /// </summary>
        private SchematicObject schematicObject;
        /// <summary>
        /// Used to resolve connection ids of the first object. It must be set before any Visit that
        /// reaches a connection or connection-id check, because those dereference it.
        /// </summary>
        private SchematicData schematic1;
        private SchematicData schematic2;

        public CompareVisitor(SchematicDataComparator schematicDataComparator = null)
        {
            this.schematicDataComparator = schematicDataComparator;
        }

        /// <summary>
        /// Result of the most recent Visit; it is false until a Visit sets it.
        /// </summary>
        public bool EqualsObjects { get; private set; }
        /// <summary>
        /// Copies of the connection ids of the last pair of links compared. They stay null until
        /// Compare(ConnectionLink, ConnectionLink) first runs. They are set before any check, so
        /// they are filled even when that comparison fails.
        /// </summary>
        public List<Layer2Id> ProcessedConnectionsIds1 { get; private set; }
        public List<Layer2Id> ProcessedConnectionsIds2 { get; private set; }

        /// <summary>
        /// Treats both inputs as multisets: sorts each and compares element by element, so repeats
        /// must match in number. {a,a,b} against {b,a,a} is true; {a,a,b} against {a,b,b} is false.
        /// </summary>
        public static bool CompareIdsSequence(IEnumerable<Layer2Id> ids1, IEnumerable<Layer2Id> ids2)
        {
            return ids1.OrderBy(x => x).SequenceEqual(ids2.OrderBy(x => x));
        }

        /// <summary>
        /// Pairs each non-empty segment of the first list with a distinct, not yet used segment of
        /// the second list that has the same endpoints in either direction; order in the lists does
        /// not matter. Example: [(0,0)-(5,0)] against [empty, (5,0)-(0,0)] gives true, because the
        /// empty segment is pre-marked and the reversed segment matches.
        /// </summary>
        public static bool CompareSegmentsList(IReadOnlyList<Segment> segments1, IReadOnlyList<Segment> segments2)
        {
            // One flag per segment of the second list, marking it as already used (or empty) so it
            // cannot match twice.
            var matchedMap = new bool[segments2.Count];
            for (var i = 0; i < segments2.Count; i++)
            {
                matchedMap[i] = segments2[i].IsEmpty(); // to ignore empty segments
            }

            foreach (var segment1 in segments1)
            {
                if (segment1.IsEmpty()) // to ignore empty segments
                {
                    continue;
                }

                var matchFound = false;
                for (var i = 0; i < segments2.Count; i++)
                {
                    // Skipping used entries makes the matching one-to-one. Two equal segments in
                    // the first list need two equal segments in the second.
                    if (matchedMap[i])
                    {
                        continue;
                    }

                    var segment2 = segments2[i];
                    var matched = false;
                    // Same segment when the endpoints agree directly or swapped, so (0,0)-(5,0)
                    // equals (5,0)-(0,0).
                    if (segment1.GetPoint1().Equals(segment2.GetPoint1()) && segment1.GetPoint2().Equals(segment2.GetPoint2()) ||
                        segment1.GetPoint1().Equals(segment2.GetPoint2()) && segment1.GetPoint2().Equals(segment2.GetPoint1()))
                    {
                        matched = true;
                        matchedMap[i] = true;
                        matchFound = true;
                    }

                    // Stop at the first match; since matches are exact endpoint equality, which
                    // candidate is taken does not change the result.
                    if (matched)
                    {
                        break;
                    }
                }

                // A non-empty segment with no partner in the second list ends the comparison
                // early.
                if (!matchFound)
                {
                    return false;
                }
            }

            // Catches non-empty segments in the second list that nothing in the first list
            // matched. For example, an extra segment on the second side leaves its flag false.
            return matchedMap.All(matched => matched);
        }

        /// <summary>
        /// Must be called with the first schematic's object before each Visit.
        /// </summary>
        public void SetObject(SchematicObject schObject)
        {
            schematicObject = schObject;
        }

        /// <summary>
        /// Both schematics are used to look up connection links by id; the first one resolves ids
        /// of the stored object, the second those of the visited object.
        /// </summary>
        public void SetSchematics(SchematicData schematic1, SchematicData schematic2)
        {
            this.schematic1 = schematic1;
            this.schematic2 = schematic2;
        }

        public void Visit(Blanket blanket)
        {
            var blanket1 = (schematicObject as Blanket);
            // The null check makes a stored object of another type yield false instead of reaching
            // Compare.
            EqualsObjects = blanket1 != null && Compare(blanket1, blanket);
        }

        /// <summary>
        /// Blankets match when their directive object ids match as multisets, their connection ids
        /// map onto each other through the link map, and their sections match regardless of order
        /// and direction.
        /// </summary>
        private bool Compare(Blanket blanket1, Blanket blanket2)
        {
            if (!CompareIdsSequence(blanket1.GetDirectiveObjectsIds(), blanket2.GetDirectiveObjectsIds()) ||
                !CompareConnectionsIdsLists(blanket1.GetConnectionsIds(), blanket2.GetConnectionsIds()))
            {
                return false;
            }

            var iSectionsComparer = GetISectionsComparer();
            if (!CompareTwoListsIgnoringOrder(blanket1.GetSections(), blanket2.GetSections(), iSectionsComparer))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A bus is compared only as a connection: connection type plus its connection link.
        /// </summary>
        public void Visit(Bus bus)
        {
            EqualsObjects = Compare(schematicObject as Bus, bus);
        }

        private bool Compare(Bus bus1, Bus bus2)
        {
            if (!Compare((Connection)bus1, (Connection)bus2))
            {
                return false;
            }

            return true;
        }

        public void Visit(BusEmpty busEmpty)
        {
            EqualsObjects = Compare(schematicObject as BusEmpty, busEmpty);
        }

        /// <summary>
        /// Goes through the Bus comparison and then the Connection comparison; no extra fields are
        /// checked.
        /// </summary>
        private bool Compare(BusEmpty busEmpty1, BusEmpty busEmpty2)
        {
            if (!Compare((Bus)busEmpty1, (Bus)busEmpty2))
            {
                return false;
            }

            return true;
        }

        public void Visit(BusEntry busEntry)
        {
            EqualsObjects = Compare(schematicObject as BusEntry, busEntry);
        }

        private bool Compare(BusEntry busEntry1, BusEntry busEntry2)
        {
            if (!Compare((PartBase)busEntry1, (PartBase)busEntry2))
            {
                return false;
            }

            if (busEntry1.AutoGenerated != busEntry2.AutoGenerated ||
                !CompareConnectionsIdsLists(busEntry1.GetEndpoint1().GetBusesIds(), busEntry2.GetEndpoint1().GetBusesIds()) ||
                !CompareConnectionsIdsLists(busEntry1.GetEndpoint2().GetBusesIds(), busEntry2.GetEndpoint2().GetBusesIds()))
            {
                return false;
            }

            return true;
        }

        public void Visit(CompileMask compileMask)
        {
            var compileMask1 = (schematicObject as CompileMask);
            EqualsObjects = compileMask1 != null && Compare(compileMask1, compileMask);
        }

        /// <summary>
        /// Compile masks are compared only by bounding box; location and other fields play no part.
        /// </summary>
        private bool Compare(CompileMask compileMask1, CompileMask compileMask2)
        {
            if (!compileMask1.BoundingBox().Equals(compileMask2.BoundingBox()))
            {
                return false;
            }

            return true;
        }
        
        public void Visit(CrossSheetConnector crossSheet)
        {
            EqualsObjects = Compare(schematicObject as CrossSheetConnector, crossSheet);
        }

        /// <summary>
        /// Only the PartBase check applies: location plus pins paired by id.
        /// </summary>
        private bool Compare(CrossSheetConnector crossSheet1, CrossSheetConnector crossSheet2)
        {
            if (!Compare((PartBase)crossSheet1, (PartBase)crossSheet2))
            {
                return false;
            }

            return true;
        }

        public void Visit(DifferentialPair diffPair)
        {
            EqualsObjects = Compare(schematicObject as DifferentialPair, diffPair);
        }

        /// <summary>
        /// Runs the ParameterSet check (directive base, rules, net classes) and then compares the
        /// pair's own net classes as parameters, ignoring order.
        /// </summary>
        private bool Compare(DifferentialPair diffPair1, DifferentialPair diffPair2)
        {
            if (!Compare((ParameterSet)diffPair1, (ParameterSet)diffPair2))
            {
                return false;
            }

            var parametersComparer = GetParametersComparer();
            if (!CompareTwoListsIgnoringOrder(diffPair1.GetDifferentialPairNetClasses(), diffPair2.GetDifferentialPairNetClasses(), parametersComparer))
            {
                return false;
            }

            return true;
        }

        public void Visit(HarnessConnector harnessConnector)
        {
            EqualsObjects = Compare(schematicObject as HarnessConnector, harnessConnector);
        }

        private bool Compare(HarnessConnector harnessConnector1, HarnessConnector harnessConnector2)
        {
            if (!Compare((PartBase)harnessConnector1, (PartBase)harnessConnector2))
            {
                return false;
            }

            // Harness type is the only field beyond the PartBase check.
            if (harnessConnector1.GetHarnessType() != harnessConnector2.GetHarnessType())
            {
                return false;
            }

            return true;
        }

        public void Visit(ManualJunction manualJunction)
        {
            EqualsObjects = Compare(schematicObject as ManualJunction, manualJunction);
        }

        /// <summary>
        /// Goes through the Net comparison and then the Connection comparison; no junction-specific
        /// fields are checked.
        /// </summary>
        private bool Compare(ManualJunction manualJunction1, ManualJunction manualJunction2)
        {
            if (!Compare((Net)manualJunction1, (Net)manualJunction2))
            {
                return false;
            }

            return true;
        }

        public void Visit(Net net)
        {
            EqualsObjects = Compare(schematicObject as Net, net);
        }

        private bool Compare(Net net1, Net net2)
        {
            if (!Compare((Connection)net1, (Connection)net2))
            {
                return false;
            }

            return true;
        }

        public void Visit(NetEmpty netEmpty)
        {
            EqualsObjects = Compare(schematicObject as NetEmpty, netEmpty);
        }

        private bool Compare(NetEmpty netEmpty1, NetEmpty netEmpty2)
        {
            if (!Compare((Net)netEmpty1, (Net)netEmpty2))
            {
                return false;
            }

            return true;
        }

        public void Visit(NetLabel netLabel)
        {
            EqualsObjects = Compare(schematicObject as NetLabel, netLabel);
        }

        private bool Compare(NetLabel netLabel1, NetLabel netLabel2)
        {
            // Text is compared with string ==, which is ordinal and case-sensitive.
            if (netLabel1.Location != netLabel2.Location || netLabel1.Text != netLabel2.Text)
            {
                return false;
            }

            // Connection ids of the first label are translated through the link map before
            // comparing.
            if (!CompareConnectionsIdsLists(netLabel1.GetConnectionsIds(), netLabel2.GetConnectionsIds()))
            {
                return false;
            }

            return true;
        }

        public void Visit(NoErc noErc)
        {
            EqualsObjects = Compare(schematicObject as NoErc, noErc);
        }

        private bool Compare(NoErc noErc1, NoErc noErc2)
        {
            if (!Compare((DirectiveObject)noErc1, (DirectiveObject)noErc2))
            {
                return false;
            }

            // The set of suppressed error kinds is compared sorted, so order does not matter but
            // repeats do.
            if (noErc1.GetConnectionPairsToSuppress() != noErc2.GetConnectionPairsToSuppress() ||
                noErc1.GetSuppressAll() != noErc2.GetSuppressAll() ||
                !noErc1.GetErrorKindSetToSuppress().OrderBy(x => x).SequenceEqual(noErc2.GetErrorKindSetToSuppress().OrderBy(x => x)))
            {
                return false;
            }

            return true;
        }

        public void Visit(ParameterSet parameterSet)
        {
            EqualsObjects = Compare(schematicObject as ParameterSet, parameterSet);
        }

        /// <summary>
        /// Rules and net classes must each have equal counts, and every parameter of the first list
        /// must have an equal in the second (same name, value and description).
        /// </summary>
        private bool Compare(ParameterSet parameterSet1, ParameterSet parameterSet2)
        {
            if (!Compare((DirectiveObject)parameterSet1, (DirectiveObject)parameterSet2))
            {
                return false;
            }

            var parametersComparer = GetParametersComparer();
            if (!CompareTwoListsIgnoringOrder(parameterSet1.GetRules(), parameterSet2.GetRules(), parametersComparer) ||
                !CompareTwoListsIgnoringOrder(parameterSet1.GetNetClasses(), parameterSet2.GetNetClasses(), parametersComparer))
            {
                return false;
            }

            return true;
        }

        public void Visit(Part part)
        {
            EqualsObjects = Compare(schematicObject as Part, part);
        }

        private bool Compare(Part part1, Part part2)
        {
            if (!Compare((PartBase)part1, (PartBase)part2))
            {
                return false;
            }

            // Checked after pins, so a pin mismatch returns before designator and footprint are
            // looked at.
            if (part1.Designator != part2.Designator || part1.CurrentFootprintName != part2.CurrentFootprintName)
            {
                return false;
            }

            return true;
        }

        public void Visit(Port port)
        {
            EqualsObjects = Compare(schematicObject as Port, port);
        }

        private bool Compare(Port port1, Port port2)
        {
            if (!Compare((PartBase)port1, (PartBase)port2))
            {
                return false;
            }

            if (port1.GetHarnessType() != port2.GetHarnessType())
            {
                return false;
            }

            return true;
        }

        public void Visit(PowerObject powerObject)
        {
            EqualsObjects = Compare(schematicObject as PowerObject, powerObject);
        }

        private bool Compare(PowerObject powerObject1, PowerObject powerObject2)
        {
            if (!Compare((PartBase)powerObject1, (PartBase)powerObject2))
            {
                return false;
            }

            return true;
        }

        public void Visit(Probe probe)
        {
            EqualsObjects = Compare(schematicObject as Probe, probe);
        }

        /// <summary>
        /// Probe parameters are compared with the same name, value and description rule as
        /// parameter sets, ignoring order.
        /// </summary>
        private bool Compare(Probe probe1, Probe probe2)
        {
            if (!Compare((DirectiveObject)probe1, (DirectiveObject)probe2))
            {
                return false;
            }

            var parametersComparer = GetParametersComparer();
            if (!CompareTwoListsIgnoringOrder(probe1.GetParameters(), probe2.GetParameters(), parametersComparer))
            {
                return false;
            }

            return true;
        }

        public void Visit(SheetSymbol sheetSymbol)
        {
            EqualsObjects = Compare(schematicObject as SheetSymbol, sheetSymbol);
        }

        /// <summary>
        /// Pins are checked twice: by the PartBase check (location, designator, connection) and
        /// then, after designator and file name, by harness type only.
        /// </summary>
        private bool Compare(SheetSymbol sheetSymbol1, SheetSymbol sheetSymbol2)
        {
            if (!Compare((PartBase)sheetSymbol1, (PartBase)sheetSymbol2))
            {
                return false;
            }

            if (sheetSymbol1.GetDesignator() != sheetSymbol2.GetDesignator() || sheetSymbol1.GetSymbolSchematicFileNameRaw() != sheetSymbol2.GetSymbolSchematicFileNameRaw())
            {
                return false;
            }

            var sheetEntriesComparer = GetSheetEntriesComparer();
            // Both entry lists are sorted by Id and paired by position. The comparer casts each
            // pin to SheetEntry, so every pin returned here must be a SheetEntry. SequenceEqual
            // also fails when the counts differ.
            if (!sheetSymbol1.GetPinsBase(false).OrderBy(x => x.Id).SequenceEqual(sheetSymbol2.GetPinsBase(false).OrderBy(x => x.Id), sheetEntriesComparer))
            {
                return false;
            }

            return true;
        }
        
        public void Visit(SignalHarness signalHarness)
        {
            EqualsObjects = Compare(schematicObject as SignalHarness, signalHarness);
        }

        private bool Compare(SignalHarness signalHarness1, SignalHarness signalHarness2)
        {
            if (!Compare((Connection)signalHarness1, (Connection)signalHarness2))
            {
                return false;
            }

            return true;
        }

        public void Visit(SignalHarnessEmpty signalHarnessEmpty)
        {
            EqualsObjects = Compare(schematicObject as SignalHarnessEmpty, signalHarnessEmpty);
        }

        /// <summary>
        /// Handled by the generic object check.
        /// </summary>
        public void Visit(BaseObject baseObject)
        {
            Visit((SchematicDataObject)baseObject);
        }

        /// <summary>
        /// Generic check for types without their own rule: exact runtime type, location, mirroring
        /// and orientation. A subclass instance therefore never equals a base-class instance.
        /// </summary>
        public void Visit(SchematicDataObject schematicDataObject)
        {
            EqualsObjects = schematicObject.GetType() == schematicDataObject.GetType() &&
                            schematicObject.Location == schematicDataObject.Location &&
                            schematicObject.IsMirrored == schematicDataObject.IsMirrored &&
                            schematicObject.Orientation == schematicDataObject.Orientation;
        }

        /// <summary>
        /// Polygons and the collapsed or inactive variants below use only the generic check.
        /// </summary>
        public void Visit(Polygon polygon)
        {
            Visit((SchematicDataObject)polygon);
        }

        public void Visit(NoErcInactive noErcInactive)
        {
            Visit((SchematicDataObject)noErcInactive);
        }

        public void Visit(BlanketCollapsed blanketCollapsed)
        {
            Visit((SchematicDataObject)blanketCollapsed);
        }

        public void Visit(CompileMaskCollapsed compileMaskCollapsed)
        {
            Visit((SchematicDataObject)compileMaskCollapsed);
        }

        private bool Compare(SignalHarnessEmpty signalHarnessEmpty1, SignalHarnessEmpty signalHarnessEmpty2)
        {
            if (!Compare((SignalHarness)signalHarnessEmpty1, (SignalHarness)signalHarnessEmpty2))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Connection types must match, and each connection's link is looked up in its own
        /// schematic by the connection's id and then compared.
        /// </summary>
        private bool Compare(Connection connection1, Connection connection2)
        {
            if (connection1.GetConnectionType() != connection2.GetConnectionType() || !Compare(schematic1.GetConnectionLink(connection1.Id), schematic2.GetConnectionLink(connection2.Id)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Records the link pair and the processed ids before any check, so a failing comparison
        /// still leaves its mapping in place for later id-list checks.
        /// </summary>
        public bool Compare(ConnectionLink connectionLink1, ConnectionLink connectionLink2)
        {
            connectionLinksIdsMapper[connectionLink1.Id] = connectionLink2.Id;

            ProcessedConnectionsIds1 = new List<Layer2Id>(connectionLink1.GetConnectionsIds());
            ProcessedConnectionsIds2 = new List<Layer2Id>(connectionLink2.GetConnectionsIds());

            if (connectionLink1.GetConnectionsType() != connectionLink2.GetConnectionsType())
            {
                return false;
            }

            // Because && binds tighter than ||, bus entry endpoints are compared only for bus
            // links; link types are already known to be equal at this point.
            if (!CompareIdsSequence(connectionLink1.GetDirectiveObjectsIds(schematic1, withoutRepetition: true), connectionLink2.GetDirectiveObjectsIds(schematic2, withoutRepetition: true)) ||
                !CompareIdsSequence(connectionLink1.GetBlanketsIds(schematic1, withoutRepetition: true), connectionLink2.GetBlanketsIds(schematic2, withoutRepetition: true)) ||
                !CompareIdsSequence(connectionLink1.GetNetLabelsIds(schematic1, withoutRepetition: true), connectionLink2.GetNetLabelsIds(schematic2, withoutRepetition: true)) ||
                connectionLink1.Is(ConnectionType.eBus) && !CompareIdsSequence(connectionLink1.GetBusEntryEndpointsIds(schematic1, withoutRepetition: true), connectionLink2.GetBusEntryEndpointsIds(schematic2, withoutRepetition: true)))
            {
                return false;
            }

            // Pins connected to each link are compared by id as multisets.
            var connectedPinsIds1 = connectionLink1.GetConnectedPins(schematic1).Select(x => x.Id);
            var connectedPinsIds2 = connectionLink2.GetConnectedPins(schematic2).Select(x => x.Id);
            if (!CompareIdsSequence(connectedPinsIds1, connectedPinsIds2))
            {
                return false;
            }
            
            // Lists are materialised because CompareSegmentsList indexes into them and reads
            // Count.
            var segments1 = connectionLink1.GetSegments(schematic1).ToList();
            var segments2 = connectionLink2.GetSegments(schematic2).ToList();
            if (!CompareSegmentsList(segments1, segments2))
            {
                // Records which kind of connection showed a segment difference on the comparator.
                // Other connection types set nothing but still return false.
                switch (connectionLink1.GetConnectionsType())
                {
                    case ConnectionType.eNet:
                        schematicDataComparator?.SetFoundNetSegmentsDifference(true);
                        break;
                    case ConnectionType.eBus:
                        schematicDataComparator?.SetFoundBusSegmentsDifference(true);
                        break;
                    case ConnectionType.eSignalHarness:
                        schematicDataComparator?.SetFoundSignalHarnessSegmentsDifference(true);
                        break;
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Directive objects match on location, on connection ids translated through the link map,
        /// and on blanket ids as multisets.
        /// </summary>
        private bool Compare(DirectiveObject directiveObject1, DirectiveObject directiveObject2)
        {
            if (directiveObject1.Location != directiveObject2.Location ||
                !CompareConnectionsIdsLists(directiveObject1.GetConnectionsIds(), directiveObject2.GetConnectionsIds()) ||
                !CompareIdsSequence(directiveObject1.GetBlanketsIds(), directiveObject2.GetBlanketsIds()))
            {
                return false;
            }

            return true;
        }

        private bool Compare(PartBase partBase1, PartBase partBase2)
        {
            // Only the first part's flag decides whether locations are ignored, here and in the
            // pin comparer.
            var areAutoGeneratedBusEntries = partBase1 is BusEntry busEntry1 && busEntry1.AutoGenerated;
            if (!areAutoGeneratedBusEntries && partBase1.Location != partBase2.Location)
            {
                return false;
            }

            // Pins are sorted by Id and paired by position; SequenceEqual also fails on differing
            // counts.
            var pinsComparer = GetPinsComparer(areAutoGeneratedBusEntries);
            if (!partBase1.GetPinsBase(false).OrderBy(x => x.Id).SequenceEqual(partBase2.GetPinsBase(false).OrderBy(x => x.Id), pinsComparer))
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Translates first-schematic connection ids into the ids of the second-schematic links
        /// they were matched with, then compares the results as sets. Example: ids [c1, c2] both in
        /// link L1, with L1 mapped to M1, give {M1}; ids [d1] in link M1 give {M1}; the lists are
        /// equal.
        /// </summary>
        private bool CompareConnectionsIdsLists(IReadOnlyList<Layer2Id> connectionsIds1, IReadOnlyList<Layer2Id> connectionsIds2)
        {
            // map ConnectionsIds1 to the connectionSchematicIds list of the second schematic
            var newConnectionsIds1 = new HashSet<Layer2Id>();
            var newConnectionsIds2 = new HashSet<Layer2Id>();

            foreach (var connectionsId1 in connectionsIds1)
            {
                // An id whose link is not found, or whose link has not been compared yet, adds
                // nothing. A link that is not found is looked up as Layer2Id.Empty instead.
                if (connectionLinksIdsMapper.TryGetValue(schematic1.GetConnectionLink(connectionsId1)?.Id ?? Layer2Id.Empty, out var newConnectionLink1Id))
                {
                    newConnectionsIds1.Add(newConnectionLink1Id);
                }
            }

            foreach (var connectionsId2 in connectionsIds2)
            {
                // Second-schematic ids are resolved to their link id directly, with no mapping
                // needed.
                newConnectionsIds2.Add(schematic2.GetConnectionLink(connectionsId2).Id);
            }
            
            // Both inputs are hash sets, so repeated links count once.
            return CompareIdsSequence(newConnectionsIds1, newConnectionsIds2);
        }

        /// <summary>
        /// Needs equal counts and no element of the first list lacking an equal in the second.
        /// Except works on distinct elements and uses the comparer's hash code, so the hash must
        /// agree with the equality rule. Once the counts match, duplicates are not counted
        /// separately.
        /// </summary>
        private bool CompareTwoListsIgnoringOrder<T>(IReadOnlyList<T> list1, IReadOnlyList<T> list2, IEqualityComparer<T> equalityComparer)
        {
            return list1.Count == list2.Count && !list1.Except(list2, equalityComparer).Any();
        }

        public IEqualityComparer<PinBase> GetPinsComparer(bool areAutoGeneratedBusEntries = false)
        {
            return new EqualityComparer<PinBase>(
                equalsFunction: (pin1, pin2) =>
                {
                    if (!areAutoGeneratedBusEntries && pin1.Location != pin2.Location ||
                        pin1.Designator != pin2.Designator)
                    {
                        return false;
                    }

                    // A hidden pin paired with a plain pin, both unconnected, reaches the final
                    // false.
                    if (!pin1.HasConnection() && !pin2.HasConnection())
                    {
                        if (!(pin1 is HiddenPin) && !(pin2 is HiddenPin))
                        {
                            return true;
                        }

                        if (pin1 is HiddenPin pin1Hidden && pin2 is HiddenPin pin2Hidden &&
                            pin1Hidden.GetHiddenNetName().Equals(pin2Hidden.GetHiddenNetName(), StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }

                        return false;
                    }

                    // A connected pin paired with an unconnected one fails here.
                    return pin1.HasConnection() && pin2.HasConnection() && CompareConnectionsIdsLists(new List<Layer2Id>{ pin1.GetConnectionId() }, new List<Layer2Id>{ pin2.GetConnectionId() });
                },
                getHashCodeFunction: pin => pin.Location.GetHashCode());
        }

        /// <summary>
        /// Parameters match only when name, value and description are all equal; the hash combines
        /// all three, so equal parameters hash alike, as Except requires.
        /// </summary>
        public IEqualityComparer<Parameter> GetParametersComparer()
        {
            return new EqualityComparer<Parameter>(
                equalsFunction: (parameter1, parameter2) =>
                {
                    return parameter1.Name == parameter2.Name &&
                           parameter1.Value == parameter2.Value &&
                           parameter1.Description == parameter2.Description;
                },
                getHashCodeFunction: parameter => (31 * ((19 * 31 + parameter.Name.GetHashCode()) * 31 + parameter.Value.GetHashCode())) + parameter.Description.GetHashCode());
        }

        /// <summary>
        /// Sheet entries are equal whenever their harness types are equal, and the hash uses only
        /// harness type, to agree with that rule.
        /// </summary>
        public IEqualityComparer<PinBase> GetSheetEntriesComparer()
        {
            return new EqualityComparer<PinBase>(
                equalsFunction: (sheetEntry1, sheetEntry2) => ((SheetEntry)sheetEntry1).GetHarnessType() == ((SheetEntry)sheetEntry2).GetHarnessType(),
                getHashCodeFunction: sheetEntry => unchecked(19 * 31 + ((SheetEntry)sheetEntry).GetHarnessType().GetHashCode()));
        }

        /// <summary>
        /// Sections are equal regardless of direction. The hash adds the two point hashes, so
        /// swapping the points gives the same value, which keeps it consistent with the equality
        /// rule under Except.
        /// </summary>
        public IEqualityComparer<ISection> GetISectionsComparer()
        {
            return new EqualityComparer<ISection>(
                equalsFunction: (s1, s2) =>
                {
                    if (s1.GetPoint1().Equals(s2.GetPoint1()) && s1.GetPoint2().Equals(s2.GetPoint2()) ||
                        s1.GetPoint1().Equals(s2.GetPoint2()) && s1.GetPoint2().Equals(s2.GetPoint1()))
                    {
                        return true;
                    }

                    return false;
                },
                getHashCodeFunction: s => unchecked(19 * 31 + s.GetPoint1().GetHashCode() + s.GetPoint2().GetHashCode()));
        }

        private class EqualityComparer<T> : IEqualityComparer<T>
        {
            private Func<T, T, bool> EqualsFunction { get; }

            private Func<T, int> GetHashCodeFunction { get; }

            public EqualityComparer(Func<T, T, bool> equalsFunction, Func<T, int> getHashCodeFunction)
            {
                EqualsFunction = equalsFunction;
                GetHashCodeFunction = getHashCodeFunction;
            }

            public bool Equals(T x, T y)
            {
                return EqualsFunction(x, y);
            }

            public int GetHashCode(T obj)
            {
                return GetHashCodeFunction(obj);
            }
        }
    }
}
