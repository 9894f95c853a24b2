/*
 * Compares two schematic data sets and collects readable difference messages, treating schematic1
 * as "SCH (org)" and schematic2 as "SCH (new)". Compare first pairs connections by id. An empty
 * connection whose id is missing from schematic1 may instead pair with a same-type empty
 * connection found by position within the connectivity tolerance. Each pair is checked by a
 * CompareVisitor, and the ids it reports as processed are removed from two pending sets, so
 * whatever remains is reported once per connection link. Non-connection objects are then matched
 * by exact id, and compile masks and blankets are compared as sets. The result is true only when
 * no message was added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Debug;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Utils;

namespace Melnotro.Sch.Core.DesignUtils
{
    public class SchematicDataComparator
    {
        private readonly SchematicData schematic1;
        private readonly SchematicData schematic2;
        /// <summary>
        /// When true and debug adapter access is available, each differing pair gets a full
        /// model-snapshot dump framed by 120-dash separators; otherwise it gets a single summary
        /// line.
        /// </summary>
        private readonly bool saveComparisonDetails;

        /// <summary>
        /// Stays null until Compare runs; each Compare call replaces it with a fresh list, so
        /// GetDifferencesList returns null before the first call.
        /// </summary>
        private List<string> differencesList;
        /// <summary>
        /// Compare never assigns these three flags; they change only through their public setters
        /// and keep their values across Compare calls.
        /// </summary>
        private bool foundNetSegmentsDifference;
        private bool foundBusSegmentsDifference;
        private bool foundSignalHarnessSegmentsDifference;

        public SchematicDataComparator(SchematicData schematic1, SchematicData schematic2, bool saveComparisonDetails)
        {
            this.schematic1 = schematic1;
            this.schematic2 = schematic2;
            this.saveComparisonDetails = saveComparisonDetails;
        }
        
        public List<string> GetDifferencesList()
        {
            return differencesList;
        }

        public bool GetFoundNetSegmentsDifference()
        {
            return foundNetSegmentsDifference;
        }

        public void SetFoundNetSegmentsDifference(bool foundNetSegmentsDifference)
        {
            this.foundNetSegmentsDifference = foundNetSegmentsDifference;
        }

        public bool GetFoundBusSegmentsDifference()
        {
            return foundBusSegmentsDifference;
        }

        public void SetFoundBusSegmentsDifference(bool foundBusSegmentsDifference)
        {
            this.foundBusSegmentsDifference = foundBusSegmentsDifference;
        }

        public bool GetFoundSignalHarnessSegmentsDifference()
        {
            return foundSignalHarnessSegmentsDifference;
        }

        public void SetFoundSignalHarnessSegmentsDifference(bool foundSignalHarnessSegmentsDifference)
        {
            this.foundSignalHarnessSegmentsDifference = foundSignalHarnessSegmentsDifference;
        }

        /// <summary>
        /// The order matters: connections are matched before other objects, and the mask and
        /// blanket checks run last, all appending to the same list that decides the result.
        /// </summary>
        public bool Compare()
        {
            differencesList = new List<string>();
            var compareVisitor = new CompareVisitor(this);
            compareVisitor.SetSchematics(schematic1, schematic2);

            // Materialised once so the same sequence feeds both the pending id set and the main
            // loop.
            var connections2 = schematic2.GetCoreObjectsByType<Connection>().ToList();
            // Both sets act as pending lists: ids are removed once the visitor has processed them,
            // so ids still present after the loop are unmatched.
            var connectionsIds1 = new HashSet<Layer2Id>(schematic1.GetCoreObjectsByType<Connection>().Select(obj => obj.Id));
            var connectionsIds2 = new HashSet<Layer2Id>(connections2.Select(obj => obj.Id));

            // The tolerance comes from schematic1 only and applies to the positional fallback for
            // empty connections.
            int connectivityTolerance = schematic1.GetConnectivityTolerance();

            foreach (var connection2 in connections2)
            {
                var id = connection2.Id;
                if (!connectionsIds1.Contains(id))
                {
                    // Only empty connections get a positional fallback; other unmatched ones are
                    // skipped and stay in connectionsIds2 to be reported as extra.
                    if (!(connection2 is IConnectionEmpty))
                    {
                        continue;
                    }

                    // The first junction's location is the anchor, so an empty connection must
                    // have at least one junction or First throws.
                    var connection2Point = connection2.GetJunctions().First().Location;
                    // Only schematic1 ids not yet consumed by an earlier comparison remain
                    // candidates, because processed ids are removed from this set at the end of
                    // each iteration.
                    foreach (var connectionId1 in connectionsIds1)
                    {
                        var connection1 = schematic1.GetObject<Connection>(connectionId1);

                        if (!(connection1 is IConnectionEmpty))
                        {
                            continue;
                        }

                        if (connection1.GetConnectionType() != connection2.GetConnectionType())
                        {
                            continue;
                        }

                        // With tolerance 20000, anchors (0,0) and (15000,-5000) match; with
                        // tolerance 0 they must be equal.
                        if (SchematicUtils.AreConnected(connection1.GetJunctions().First().Location, connection2Point, connectivityTolerance))
                        {
                            id = connectionId1;
                            break;
                        }
                    }

                    // An unchanged id means no positional partner was found, so the connection
                    // stays pending and is later reported as extra in the new schematic.
                    if (id == connection2.Id)
                    {
                        continue;
                    }
                }

                // The visitor holds the schematic1 object, and connection2 accepting it produces
                // EqualsObjects for this pair.
                compareVisitor.SetObject(schematic1.GetObject(id));
                connection2.Accept(compareVisitor);

                if (!compareVisitor.EqualsObjects)
                {
                    // Differences are reported per connection link: cm1 is looked up by the
                    // possibly remapped id and cm2 by connection2's own id, so the message can
                    // show both.
                    var cm1 = schematic1.GetConnectionLink(id);
                    var cm2 = schematic2.GetConnectionLink(connection2.Id);
                    if (saveComparisonDetails && DebugAdapter.Instance.Access != null)
                    {
                        differencesList.Add(new string('-', 120));
                        differencesList.Add(string.Format("ConnectionLink ({0}) with ID = {1} ({2} in SCH (new)) has differences between SCH (org) & SCH (new)", cm1.GetConnectionsType(), cm1.Id, cm2.Id));
                        differencesList.Add(new string('-', 120));
                        var exporter1 = DebugAdapter.Instance.Access?.CreateModelExporter(schematic1.GetCoreObject);
                        differencesList.Add(string.Format("ConnectionLink (ID:{0}) in SCH (org):", cm1.Id));
                        // Every connection of the link is exported in ascending id order, so the
                        // old and new snapshots line up for reading.
                        foreach (var connectionId in cm1.GetConnectionsIds().OrderBy(x => x))
                        {
                            schematic1.GetObject(connectionId)?.Accept(exporter1);
                        }

                        differencesList.AddRange(exporter1.GetModelSnapshot());

                        differencesList.Add(new string('-', 120));
                        var exporter2 = DebugAdapter.Instance.Access?.CreateModelExporter(schematic2.GetCoreObject);
                        differencesList.Add(string.Format("ConnectionLink (ID:{0}) in SCH (new):", cm2.Id));
                        foreach (var connectionId in cm2.GetConnectionsIds().OrderBy(x => x))
                        {
                            schematic2.GetObject(connectionId)?.Accept(exporter2);
                        }

                        differencesList.AddRange(exporter2.GetModelSnapshot());
                    }
                    else
                    {
                        differencesList.Add(string.Format("ConnectionLink ({0}) with ID = {1} ({2} in SCH (new)) has differences between SCH (org) & SCH (new)", cm1.GetConnectionsType(), cm1.Id, cm2.Id));
                    }
                }

                // Removing processed ids keeps them out of the leftover reports and out of later
                // positional candidate searches.
                foreach (var id1 in compareVisitor.ProcessedConnectionsIds1)
                {
                    connectionsIds1.Remove(id1);
                }

                foreach (var id2 in compareVisitor.ProcessedConnectionsIds2)
                {
                    connectionsIds2.Remove(id2);
                }
            }

            // Leftovers are grouped by connection link; for example, three unmatched connections
            // sharing one link produce a single message.
            var checkedCMIds1 = new HashSet<Layer2Id>();
            foreach (var connectionId in connectionsIds1)
            {
                var cmId = schematic1.GetConnectionLink(connectionId).Id;
                if (checkedCMIds1.Add(cmId))
                {
                    differencesList.Add(string.Format("SCH (org) has ConnectionLink ({0}) that doesn't occur in SCH (new) ({1})", (schematic1.GetObject(connectionId) as Connection)?.GetConnectionType(), cmId));
                }
            }

            var checkedCMIds2 = new HashSet<Layer2Id>();
            foreach (var connectionId in connectionsIds2)
            {
                var cmId = schematic2.GetConnectionLink(connectionId).Id;
                if (checkedCMIds2.Add(cmId))
                {
                    differencesList.Add(string.Format("SCH (new) has ConnectionLink ({0}) that doesn't occur in SCH (org) ({1})", (schematic2.GetObject(connectionId) as Connection)?.GetConnectionType(), cmId));
                }
            }
            
            // Non-connection objects match by exact id only. Remove both tests membership and
            // consumes the id, so the ids left in this set are objects missing from the new
            // schematic.
            var objectsIds1 = new HashSet<Layer2Id>(schematic1.GetObjects().Where(obj => !(obj is Connection)).Select(obj => obj.Id));
            foreach (var obj2 in schematic2.GetObjects().Where(obj => !(obj is Connection)))
            {
                if (!objectsIds1.Remove(obj2.Id))
                {
                    differencesList.Add(string.Format("SCH (new) has object ({0}) with ID that doesn't occur in SCH (org) ({1})", obj2.GetType().Name, obj2.Id));
                    continue;
                }

                compareVisitor.SetObject(schematic1.GetObject(obj2.Id));
                obj2.Accept(compareVisitor);

                if (!compareVisitor.EqualsObjects)
                {
                    var obj1 = schematic1.GetObject(obj2.Id);
                    if (saveComparisonDetails && DebugAdapter.Instance.Access != null)
                    {
                        differencesList.Add(new string('-', 120));
                        differencesList.Add(string.Format("Object ({0}) with ID = {1} has differences between SCH (org) & SCH (new)", obj1.GetType().Name, obj1.Id));
                        differencesList.Add(new string('-', 120));
                        var exporter1 = DebugAdapter.Instance.Access?.CreateModelExporter(schematic1.GetCoreObject);
                        obj1.Accept(exporter1);
                        differencesList.Add(string.Format("{0} (ID:{1}) in SCH (org):", obj1.GetType().Name, obj1.Id));
                        differencesList.AddRange(exporter1.GetModelSnapshot());
                        
                        differencesList.Add(new string('-', 120));

                        var exporter2 = DebugAdapter.Instance.Access?.CreateModelExporter(schematic2.GetCoreObject);
                        obj2.Accept(exporter2);
                        differencesList.Add(string.Format("{0} (ID:{1}) in SCH (new):", obj2.GetType().Name, obj2.Id));
                        differencesList.AddRange(exporter2.GetModelSnapshot());
                    }
                    else
                    {
                        differencesList.Add(string.Format("Object ({0}) with ID = {1} has differences between SCH (org) & SCH (new)", obj1.GetType().Name, obj1.Id));
                    }
                }
            }

            foreach (var objId1 in objectsIds1)
            {
                differencesList.Add(string.Format("SCH (org) has object ({0}) with ID that doesn't occur in SCH (new) ({1})", schematic1.GetObject(objId1).GetType().Name, objId1));
            }

            CheckCompileMasksList();

            CheckBlanketsList();

            return differencesList.Count == 0;
        }

        /// <summary>
        /// Masks are compared by Box2 value. Because set1 collapses duplicates, mask A appearing
        /// twice in schematic2 and once in schematic1 reports the second A as extra, while the
        /// reverse case reports nothing.
        /// </summary>
        private void CheckCompileMasksList()
        {
            var compileMasksSet1 = new HashSet<Model.Box2>(schematic1.GetCompileMasksCollector().GetCompileMasks());
            foreach (var cm in from cm in schematic2.GetCompileMasksCollector().GetCompileMasks() where !compileMasksSet1.Remove(cm) select cm)
            {
                differencesList.Add(string.Format("SCH (new) has extra compile mask on compile masks list that doesn't occur in SCH (org) ({0}, {1})", cm.Min, cm.Max));
            }

            foreach (var compileMask in compileMasksSet1)
            {
                differencesList.Add(string.Format("SCH (org) has extra compile mask on compile masks list that doesn't occur in SCH (new) ({0}, {1})", compileMask.Min, compileMask.Max));
            }
        }

        private void CheckBlanketsList()
        {
            // Blankets are compared by id only, using the same consume-then-report-leftovers
            // pattern as the compile masks; their contents are not examined.
            var blanketIds = new HashSet<Layer2Id>(from b in schematic1.GetBlankets() select b.Id);

            foreach (var blanket in from blanket in schematic2.GetBlankets() where !blanketIds.Remove(blanket.Id) select blanket)
            {
                differencesList.Add(string.Format("SCH (new) has extra blanket on blankets list with ID that doesn't occur in SCH (org) ({0})", blanket.Id));
            }

            foreach (var blanketId in blanketIds)
            {
                differencesList.Add(string.Format("SCH (org) has extra blanket on blankets list with ID that doesn't occur in SCH (new) ({0})", blanketId));
            }
        }
    }
}
