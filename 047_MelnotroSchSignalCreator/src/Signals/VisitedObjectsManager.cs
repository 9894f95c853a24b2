using System.Collections.Generic;
using Melnotro.Sch.SignalCreator.Model;
using Rt_Schematic;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.Core.Model;

namespace Melnotro.Sch.SignalCreator.Signals
{
    /// <summary>
    /// Tracks objects visited in the current trace and makes sure equal objects share one instance
    /// across all traces; only the per-trace set is reset by Clear, the two global maps persist for
    /// the life of this manager.
    /// </summary>
    public class VisitedObjectsManager
    {
        // --------------------------------------------------------
        // Local Fields
        // --------------------------------------------------------
        private readonly Dictionary<ObjectInfo, ObjectInfo> globalVisitedObjectsMap = new Dictionary<ObjectInfo, ObjectInfo>();
        private readonly Dictionary<Layer3Id, ObjectInfo> globalUpdatedObjectsMap = new Dictionary<Layer3Id, ObjectInfo>();
        // ReSharper disable once RedundantDefaultMemberInitializer
        private HashSet<ObjectInfo> visitedObjects = new HashSet<ObjectInfo>();

        // --------------------------------------------------------
        // Public API
        // --------------------------------------------------------
        public void Clear()
        {
            // Hacky memory usage optimization that improves performance by eliminating the need for resizing (otherwise it would be exponential)
            // When a HashSet is created it starts with size 20 by default but resizing is needed whenever a new object is added and
            // the count is greater than 2 * maxSize.
            // Therefore if initially we have an object info set with a size smaller than 16 yet we clear it when its size is greater (lets say 20) then
            // afterwards resizing is triggered during initial element insertion.
            // Thereby we create completely new HashSet to get the default size for the set without resizing
            if (visitedObjects.Count > 16)
            {
                // A fresh set starts at the default capacity, so a set that grew large is dropped
                // rather than kept with its enlarged buckets.
                visitedObjects = new HashSet<ObjectInfo>();
            }
            else
            {
                visitedObjects.Clear();
            }
        }

        public bool Visit(ObjectInfo objectToVisit)
        {
            return VisitInternal(objectToVisit);
        }

        public bool Visit(TObjectId type, CoreObject value, HierarchyPath hierarchyPath, int? busSignalIndex = default, HarnessEntriesPath harnessEntriesPath = default,
                          int? repeatValue = default)
        {
            return VisitInternal(
                new ObjectInfo(Layer3Id.Create(), type, value, hierarchyPath,
                               busSignalIndex, harnessEntriesPath, repeatValue ));
        }

        private bool VisitInternal(ObjectInfo objectToVisit)
        {
            // Add returns false for an object already visited in this trace, so the canonical
            // lookup below runs at most once per equal object per trace.
            if (visitedObjects.Add(objectToVisit))
            {
                // Make sure that equal objects have only one representation instance 
                if (globalVisitedObjectsMap.TryGetValue(objectToVisit, out ObjectInfo currentObject))
                {
                    // Replace with already added object
                    visitedObjects.Remove(objectToVisit);
                    // The set now holds the first instance ever seen for this value, so later
                    // updates to that instance are seen by every trace that visited an equal
                    // object.
                    visitedObjects.Add(currentObject);
                }              
                else
                {
                    // The first instance of a value becomes the canonical one for all later
                    // traces.
                    globalVisitedObjectsMap.Add(objectToVisit, objectToVisit);
                }

                return true;
            }

            return false;
        }

        public void UpdateIfNeeded(ObjectInfo objectToUse)
        {
            switch (objectToUse)
            {
                // Only applies when the incoming port carries a sheet entry link but the canonical
                // port stored earlier does not; the canonical port is then given the link.
                case PortInfo portInfo when portInfo.LinkSheetEntry != null && globalVisitedObjectsMap.TryGetValue(portInfo, out ObjectInfo oi) 
                                         && oi is PortInfo {LinkSheetEntry: null} pi:
                {
                    // Add throws on a duplicate key, so a port id can be recorded only once; the
                    // pattern guard usually stops a second call because the canonical port is
                    // linked after the first.
                    globalUpdatedObjectsMap.Add(portInfo.Id, pi);

                    // Prefer the canonical entry already substituted for the linked entry's id so
                    // both sides end up pointing at shared instances.
                    if (globalUpdatedObjectsMap.TryGetValue(portInfo.LinkSheetEntry.Id, out var result)
                        && result is SheetEntryInfo entryInfo)
                    {
                        pi.SetLinkSheetEntry(entryInfo);
                    }
                    else
                    {
                        pi.SetLinkSheetEntry(portInfo.LinkSheetEntry);

                    }

                    // The entry's back link still targets the incoming port instance; it is
                    // repointed to the canonical port so the pair refers to each other.
                    if (pi.LinkSheetEntry.LinkPort.Id.Equals(portInfo.Id))
                    {
                        // Fix linked objects to make the state consistent
                        pi.LinkSheetEntry.SetLinkPort(pi);
                    }

                    break;
                }
                // Mirror of the port case for sheet entries whose canonical instance has no linked
                // port yet.
                case SheetEntryInfo entryInfo when entryInfo.LinkPort != null && globalVisitedObjectsMap.TryGetValue(entryInfo, out ObjectInfo oi)
                                             && oi is SheetEntryInfo { LinkPort: null } si:
                {
                    globalUpdatedObjectsMap.Add(entryInfo.Id, si);

                    if (globalUpdatedObjectsMap.TryGetValue(entryInfo.LinkPort.Id, out var result)
                        && result is PortInfo portInfo)
                    {
                        si.SetLinkPort(portInfo);
                    }
                    else
                    {
                        si.SetLinkPort(entryInfo.LinkPort);
                    }

                    // Same back link repair as for ports, in the opposite direction.
                    if (si.LinkPort.LinkSheetEntry.Id.Equals(entryInfo.Id))
                    {
                        // Fix linked objects to make the state consistent
                        si.LinkPort.SetLinkSheetEntry(si);
                    }

                    break;
                }
            }
        }

        public bool Contains(ObjectInfo objectToCheck)
        {
            return visitedObjects.Contains(objectToCheck);
        }

        public IEnumerable<ObjectInfo> GetVisitedObjects()
        {
            // Returns the live set, not a copy; a later Clear replaces or empties it.
            return visitedObjects;
        }
    }
}
