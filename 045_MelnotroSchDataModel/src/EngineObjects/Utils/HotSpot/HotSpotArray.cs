using System;
using System.Collections.Generic;
using rt_basic;
using RT_SafeInterfaceList;
using SCHInterfaces;
using Melnotro.Edp.Classes.Utils;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils.HotSpot
{
    /// <summary>
    /// Snap points (locations) and snap lines of schematic objects, each with the objects found
    /// there. Indexes are 1-based, as in StorageData.
    /// </summary>
    public class HotSpotArray : IHotSpotArray
    {
        private readonly StorageData<TLocation> hotSpots = new StorageData<TLocation>();
        private readonly StorageData<List<object>> hotSpotObjects = new StorageData<List<object>>();
        private readonly StorageData<THotSpotLine> lines = new StorageData<THotSpotLine>();
        private readonly StorageData<List<object>> lineObjects = new StorageData<List<object>>();
        private int count;
        private int lineCount;

        public void AddObjectHotSpots(IGraphicalObject obj) => HotSpotsFinder.AddObjectHotSpotsToArray(obj, this);
        public void AddObjectHotSpots_OnlyElectrical(IGraphicalObject obj) => HotSpotsFinder.AddObjectHotSpotsToArray_OnlyElectrical(obj, this);
        public void AddObjectHotSpots_NoBusObject(IGraphicalObject obj) => HotSpotsFinder.AddObjectHotSpotsToArray_NoBusObject(obj, this);
        public void AddObjectHotSpots_OnlyBusObject(IGraphicalObject obj) => HotSpotsFinder.AddObjectHotSpotsToArray_OnlyBusObject(obj, this);
        public void AddObjectHotSpots_OnlyHarnessObject(IGraphicalObject obj) => HotSpotsFinder.AddObjectHotSpotsToArray_OnlyHarnessObject(obj, this);

        public void Reset()
        {
            hotSpots.Clear();
            hotSpotObjects.Clear();
            lines.Clear();
            lineObjects.Clear();
            count = 0;
            lineCount = 0;
        }

        /// <summary>
        /// Adds a location with the object found there; a location already present gets the object
        /// added to its list instead.
        /// </summary>
        public void AddLocation(TLocation location, object obj)
        {
            int index = IndexOf(location);
            if (index == 0)
            {
                count++;
                index = count;
                hotSpots[index] = location;
                hotSpotObjects[index] = new List<object>();
            }
            if (obj != null && !hotSpotObjects[index].Contains(obj))
            {
                hotSpotObjects[index].Add(obj);
            }
        }

        public void AddSingleLocation(TLocation location) => AddLocation(location, null);

        private int IndexOf(TLocation location)
        {
            for (int i = 1; i <= count; i++)
            {
                if (hotSpots[i].X == location.X && hotSpots[i].Y == location.Y)
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Merges locations that occur more than once, keeping the first and joining the objects.
        /// </summary>
        public void RemoveRedundantLocations()
        {
            var keptLocations = new List<TLocation>();
            var keptObjects = new List<List<object>>();
            for (int i = 1; i <= count; i++)
            {
                int found = keptLocations.FindIndex(l => l.X == hotSpots[i].X && l.Y == hotSpots[i].Y);
                if (found < 0)
                {
                    keptLocations.Add(hotSpots[i]);
                    keptObjects.Add(new List<object>(hotSpotObjects[i] ?? new List<object>()));
                }
                else
                {
                    foreach (var obj in hotSpotObjects[i] ?? new List<object>())
                    {
                        if (!keptObjects[found].Contains(obj))
                            keptObjects[found].Add(obj);
                    }
                }
            }
            hotSpots.Clear();
            hotSpotObjects.Clear();
            count = keptLocations.Count;
            for (int i = 0; i < count; i++)
            {
                hotSpots[i + 1] = keptLocations[i];
                hotSpotObjects[i + 1] = keptObjects[i];
            }
        }

        public int GetState_Count() => count;
        public TLocation GetState_HotSpot(int index) => hotSpots[index];
        public void SetState_HotSpot(int index, TLocation value) => hotSpots[index] = value;

        public void AddLine(TLocation l1, TLocation l2, IGraphicalObject graphicalObject)
        {
            lineCount++;
            lines[lineCount] = new THotSpotLine { Location1 = l1, Location2 = l2 };
            lineObjects[lineCount] = graphicalObject == null ? new List<object>() : new List<object> { graphicalObject };
        }

        public int GetState_LineCount() => lineCount;
        public THotSpotLine GetState_HotSpotLine(int index) => lines[index];

        public void AddObjectsAtHotSpot(int index, ISafeInterfaceList objectsList) => AddTo(hotSpotObjects[index], objectsList);
        public void AddObjectsAtHotSpotLine(int index, ISafeInterfaceList objectsList) => AddTo(lineObjects[index], objectsList);
        public ISafeInterfaceList GetState_HotSpotObjects(int index) => new SafeInterfaceList(new List<object>(hotSpotObjects[index] ?? new List<object>()));
        public ISafeInterfaceList GetState_HotSpotLineObjects(int index) => new SafeInterfaceList(new List<object>(lineObjects[index] ?? new List<object>()));

        private static void AddTo(List<object> objects, ISafeInterfaceList list)
        {
            if (objects == null)
                return;
            foreach (var obj in objects)
            {
                list.Add_ISafeInterfaceList(obj);
            }
        }

        /// <summary>
        /// The hot spot nearest to the source location (straight-line distance); false when empty.
        /// </summary>
        public bool GetState_ClosestHotSpotToLocation(TLocation sourceLocation, ref TLocation targetLocation)
        {
            double best = double.MaxValue;
            bool found = false;
            for (int i = 1; i <= count; i++)
            {
                double dx = (double)hotSpots[i].X - sourceLocation.X;
                double dy = (double)hotSpots[i].Y - sourceLocation.Y;
                double distance = dx * dx + dy * dy;
                if (distance < best)
                {
                    best = distance;
                    targetLocation = hotSpots[i];
                    found = true;
                }
            }
            return found;
        }

        /// <summary>
        /// The nearest hot spot that lies on the grid; false when none does.
        /// </summary>
        public bool GetState_ClosestGriddedHotSpot(TLocation sourceLocation, int gridSize, ref TLocation targetLocation)
        {
            double best = double.MaxValue;
            bool found = false;
            for (int i = 1; i <= count; i++)
            {
                var location = hotSpots[i];
                if (gridSize > 0 && (location.X % gridSize != 0 || location.Y % gridSize != 0))
                    continue;
                double dx = (double)location.X - sourceLocation.X;
                double dy = (double)location.Y - sourceLocation.Y;
                double distance = dx * dx + dy * dy;
                if (distance < best)
                {
                    best = distance;
                    targetLocation = location;
                    found = true;
                }
            }
            return found;
        }

        public void MoveBy(int x, int y)
        {
            for (int i = 1; i <= count; i++)
            {
                var location = hotSpots[i];
                hotSpots[i] = new TLocation { X = location.X + x, Y = location.Y + y };
            }
            for (int i = 1; i <= lineCount; i++)
            {
                var line = lines[i];
                lines[i] = new THotSpotLine
                {
                    Location1 = new TLocation { X = line.Location1.X + x, Y = line.Location1.Y + y },
                    Location2 = new TLocation { X = line.Location2.X + x, Y = line.Location2.Y + y }
                };
            }
        }
    }
}
